// Stand-in for Windows audio (WASAPI), which is a device here:
// - NAudio.CoreAudioApi: MMDeviceEnumerator, MMDevice, DataFlow, DeviceState. One render device exists,
//   the stand-in output.
// - NAudio.Wave: WasapiPlayerBuilder and WasapiPlayer (NAudio 3). The player pulls its wave provider in
//   real time on its own thread, in blocks of the latency, and writes what it plays to
//   <temp folder>/<device id>.wav, rewritten at each Play.
// - NAudio.Wave: WasapiLoopbackCapture. The capture plays the WAV file named by the environment variable
//   DRUMS4ME_CAPTURE_WAV in real time into DataAvailable (as IEEE float); without it, it hears silence.
using System.Diagnostics;
using System.Runtime.InteropServices;
using NAudio.CoreAudioApi;

namespace NAudio.CoreAudioApi
{
	internal enum DataFlow { Render }

	[Flags]
	internal enum DeviceState { Active = 1 }

	internal sealed class MMDevice : IDisposable
	{
		/// <summary>Die einzige Ausgabe dieses Rechners.</summary>
		internal static readonly MMDevice Output = new("drums4me-standin-output", "Stand-in Output");

		private MMDevice(string id, string friendlyName)
		{
			ID = id;
			FriendlyName = friendlyName;
		}

		public string ID { get; }
		public string FriendlyName { get; }
		public DeviceState State => DeviceState.Active;

		internal MMDevice Open() => new(ID, FriendlyName);

		// Holds no handle.
		public void Dispose() { }
	}

	internal sealed class MMDeviceEnumerator : IDisposable
	{
		public IEnumerable<MMDevice> EnumerateAudioEndPoints(DataFlow dataFlow, DeviceState stateMask)
		{
			if (dataFlow == DataFlow.Render && (stateMask & MMDevice.Output.State) != 0)
				yield return MMDevice.Output.Open();
		}

		public MMDevice GetDevice(string id)
		{
			if (id != MMDevice.Output.ID)
				throw new COMException("Element not found.", unchecked((int)0x80070490));
			return MMDevice.Output.Open();
		}

		public void Dispose() { }
	}
}

namespace NAudio.Wave
{
	internal sealed class WasapiPlayerBuilder
	{
		private MMDevice? _device;
		private int _latencyMs = 100;
		private bool _mmcss;

		public WasapiPlayerBuilder WithDevice(MMDevice device)
		{
			_device = device;
			return this;
		}

		// Shared mode and event sync are how the stand-in works anyway.
		public WasapiPlayerBuilder WithSharedMode() => this;
		public WasapiPlayerBuilder WithEventSync() => this;

		public WasapiPlayerBuilder WithLatency(int milliseconds)
		{
			_latencyMs = milliseconds;
			return this;
		}

		/// <summary>MMCSS hebt den Audio-Thread an; hier die höchste Thread-Priorität.</summary>
		public WasapiPlayerBuilder WithMmcssThreadPriority(string taskName)
		{
			_mmcss = true;
			return this;
		}

		public WasapiPlayer Build() => new(_device ?? MMDevice.Output, _latencyMs, _mmcss);
	}

	internal sealed class WasapiPlayer : IDisposable
	{
		private readonly string _path;
		private readonly int _latencyMs;
		private readonly bool _highPriority;
		private readonly SynchronizationContext? _context = SynchronizationContext.Current;
		private readonly ManualResetEvent _stop = new(false);
		private IWaveProvider? _source;
		private Thread? _thread;
		private Stopwatch _clock = new();
		private long _written;

		internal WasapiPlayer(MMDevice device, int latencyMs, bool highPriority)
		{
			_path = Path.Combine(Path.GetTempPath(), device.ID + ".wav");
			_latencyMs = latencyMs;
			_highPriority = highPriority;
		}

		public event EventHandler<StoppedEventArgs>? PlaybackStopped;

		public WaveFormat? OutputWaveFormat { get; private set; }

		public void Init(IWaveProvider waveProvider)
		{
			_source = waveProvider;
			OutputWaveFormat = waveProvider.WaveFormat;
		}

		public void Play()
		{
			var writer = new WaveFileWriter(_path, OutputWaveFormat);
			_written = 0;
			_stop.Reset();
			_clock = Stopwatch.StartNew();
			_thread = new Thread(() => Run(writer)) { IsBackground = true, Name = "WasapiPlayer" };
			if (_highPriority) _thread.Priority = ThreadPriority.Highest;
			_thread.Start();
		}

		/// <summary>Bytes, die das Gerät bis jetzt hörbar gemacht hat.</summary>
		public long GetPosition()
		{
			var format = OutputWaveFormat;
			return format == null ? 0 : Math.Min(Heard(format), Interlocked.Read(ref _written));
		}

		// Keeps between one and two blocks of the latency ahead of the clock, as a device buffer does.
		private void Run(WaveFileWriter writer)
		{
			Exception? error = null;
			bool ended = false;
			try
			{
				var format = _source!.WaveFormat;
				int block = Math.Max(1, format.SampleRate * _latencyMs / 1000) * format.BlockAlign;
				var buffer = new byte[block];
				while (!_stop.WaitOne(0))
				{
					long ahead = Interlocked.Read(ref _written) - Heard(format);
					if (ahead < block)
					{
						int read = _source.Read(buffer, 0, block);
						if (read == 0) { ended = true; break; }
						writer.Write(buffer, 0, read);
						Interlocked.Add(ref _written, read);
						continue;
					}
					_stop.WaitOne(Math.Max(1, (int)((ahead - block) * 1000 / format.AverageBytesPerSecond)));
				}
				// At the end of the stream, the buffered rest still plays out.
				if (ended)
				{
					long rest = Interlocked.Read(ref _written) - Heard(format);
					if (rest > 0) _stop.WaitOne((int)(rest * 1000 / format.AverageBytesPerSecond));
				}
			}
			catch (Exception exc)
			{
				error = exc;
			}
			finally
			{
				writer.Dispose();
			}
			if (ended || error != null) Raise(new StoppedEventArgs(error));
		}

		private long Heard(WaveFormat format) =>
			(long)(_clock.Elapsed.TotalSeconds * format.SampleRate) * format.BlockAlign;

		private void Raise(StoppedEventArgs args)
		{
			if (_context == null) PlaybackStopped?.Invoke(this, args);
			else _context.Post(_ => PlaybackStopped?.Invoke(this, args), null);
		}

		/// <summary>Hält an, ohne PlaybackStopped auszulösen, und schließt die WAV-Datei.</summary>
		public void Dispose()
		{
			_stop.Set();
			if (_thread != null && _thread != Thread.CurrentThread) _thread.Join();
			_thread = null;
		}
	}

	internal sealed class WasapiLoopbackCapture : IDisposable
	{
		public const string FileVariable = "DRUMS4ME_CAPTURE_WAV";

		// Block length of one delivery.
		private const int PeriodMs = 10;

		private readonly AudioFileReader? _file;
		private readonly SynchronizationContext? _context = SynchronizationContext.Current;
		private readonly ManualResetEvent _stop = new(false);
		private Thread? _thread;

		public WasapiLoopbackCapture()
		{
			var path = Environment.GetEnvironmentVariable(FileVariable);
			if (!string.IsNullOrEmpty(path)) _file = new AudioFileReader(path);
			// Without a file, the usual Windows mix format.
			WaveFormat = _file?.WaveFormat ?? WaveFormat.CreateIeeeFloatWaveFormat(48000, 2);
		}

		public WaveFormat WaveFormat { get; }

		public event EventHandler<WaveInEventArgs>? DataAvailable;
		public event EventHandler<StoppedEventArgs>? RecordingStopped;

		public void StartRecording()
		{
			if (_thread != null) throw new InvalidOperationException("Previous recording still in progress");
			_stop.Reset();
			_thread = new Thread(Run) { IsBackground = true, Name = "WasapiLoopbackCapture" };
			_thread.Start();
		}

		public void StopRecording()
		{
			if (!Halt()) return;
			Raise(new StoppedEventArgs());
		}

		private void Run()
		{
			try
			{
				int channels = WaveFormat.Channels;
				var samples = new float[WaveFormat.SampleRate * PeriodMs / 1000 * channels * 4];
				var bytes = new byte[samples.Length * sizeof(float)];
				var clock = Stopwatch.StartNew();
				long delivered = 0;
				while (!_stop.WaitOne(PeriodMs))
				{
					long due = (long)(clock.Elapsed.TotalSeconds * WaveFormat.SampleRate) - delivered;
					while (due > 0)
					{
						int frames = (int)Math.Min(due, samples.Length / channels);
						int count = frames * channels;
						int read = _file?.Read(samples, 0, count) ?? 0;
						// After the end of the file, the device hears silence.
						Array.Clear(samples, read, count - read);
						Buffer.BlockCopy(samples, 0, bytes, 0, count * sizeof(float));
						DataAvailable?.Invoke(this, new WaveInEventArgs(bytes, count * sizeof(float)));
						delivered += frames;
						due -= frames;
					}
				}
			}
			catch (Exception exc)
			{
				_thread = null;
				Raise(new StoppedEventArgs(exc));
			}
		}

		private bool Halt()
		{
			var thread = _thread;
			if (thread == null) return false;
			_stop.Set();
			if (thread != Thread.CurrentThread) thread.Join();
			_thread = null;
			return true;
		}

		private void Raise(StoppedEventArgs args)
		{
			if (_context == null) RecordingStopped?.Invoke(this, args);
			else _context.Post(_ => RecordingStopped?.Invoke(this, args), null);
		}

		public void Dispose()
		{
			Halt();
			_file?.Dispose();
		}
	}
}
