// Stand-in for NAudio's AudioFileReader (umbrella package NAudio, not served for net48):
// reads a WAV file through NAudio.Core's WaveFileReader and gives its samples as floats.
namespace NAudio.Wave;

internal sealed class AudioFileReader : ISampleProvider, IDisposable
{
	private readonly WaveFileReader _reader;
	private readonly ISampleProvider _samples;

	public AudioFileReader(string fileName)
	{
		_reader = new WaveFileReader(fileName);
		// WAVE_FORMAT_EXTENSIBLE (sox writes it for 32-bit files): its sub-format, whose first two
		// bytes are the real format tag (PCM or float), starts at byte 6 of the extra data.
		IWaveProvider source = _reader;
		if (_reader.WaveFormat is WaveFormatExtraData { Encoding: WaveFormatEncoding.Extensible } ext)
			source = new RawSourceWaveStream(_reader, WaveFormat.CreateCustomFormat(
				(WaveFormatEncoding)BitConverter.ToUInt16(ext.ExtraData, 6), ext.SampleRate, ext.Channels,
				ext.AverageBytesPerSecond, ext.BlockAlign, ext.BitsPerSample));
		_samples = source.ToSampleProvider();
	}

	/// <summary>IEEE float, with the file's sample rate and channels.</summary>
	public WaveFormat WaveFormat => _samples.WaveFormat;

	public int Read(float[] buffer, int offset, int count) => _samples.Read(buffer, offset, count);

	public int Read(float[] buffer) => Read(buffer, 0, buffer.Length);

	public void Dispose() => _reader.Dispose();
}
