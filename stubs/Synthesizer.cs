// Stand-in for the engine's native synthesizer: every note sounds as a plain sine tone at its
// pitch, with short fades so notes do not click.
using System;

namespace dradevex.music
{
	public class Synthesizer
	{
		/// <summary>
		/// Adds a tone of the MIDI pitch to mix from sample start on, for length samples.
		/// </summary>
		public static void addTone(float[] mix, int sample_rate, int start, int length, int pitch, float gain)
		{
			double frequency = 440.0 * Math.Pow(2.0, (pitch - 69) / 12.0);
			int fade = Math.Min(length / 2, sample_rate / 200);
			for (int i = 0; i < length && start + i < mix.Length; i++)
			{
				float envelope = Math.Min(1f, Math.Min(i, length - i) / (float)Math.Max(1, fade));
				mix[start + i] += 0.25f * gain * envelope * (float)Math.Sin(2.0 * Math.PI * frequency * i / sample_rate);
			}
		}
	}
}
