namespace Drums4me.Classes;

/// <summary>Rechnet Samples von einer Abtastrate auf eine andere um.</summary>
internal static class Resampler
{
	/// <summary>
	/// Linear interpolation between neighbouring samples. The length scales with toRate / fromRate:
	/// 22,050 Hz to 44,100 Hz doubles it, 88,200 Hz to 44,100 Hz halves it.
	/// </summary>
	public static float[] Convert(float[] samples, double fromRate, int toRate)
	{
		if (fromRate == toRate || samples.Length == 0)
			return samples;

		double step = fromRate / toRate;
		var result = new float[(int)Math.Round(samples.Length / step)];
		for (int i = 0; i < result.Length; i++)
		{
			double position = i * step;
			int index = (int)position;
			if (index >= samples.Length - 1)
			{
				result[i] = samples[^1];
				continue;
			}
			float fraction = (float)(position - index);
			result[i] = samples[index] + (samples[index + 1] - samples[index]) * fraction;
		}
		return result;
	}
}
