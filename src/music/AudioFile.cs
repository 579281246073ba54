/*
 * Turns a mono array of 16-bit samples into a file. writeWav lays out a 44-byte RIFF header
 * followed by the raw little-endian samples. writeMp3 hands the whole array to LAME in one call,
 * in a fixed order: settings, lame_init_params, encoding, flush, then lame_close.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace dradevex.music
{
	/// <summary>
	/// Writes mono 16-bit samples as a PCM wave file, or as mp3 through the LAME encoder library.
	/// </summary>
	public class AudioFile
	{
		public static void writeWav(string file_name, short[] samples, int sample_rate)
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(file_name)))
			{
				int data_size = samples.Length * 2;
				w.Write(Encoding.ASCII.GetBytes("RIFF"));
				// The RIFF size counts everything after this field: 36 header bytes plus the data.
				// So 1000 samples give 2036 here and a 2044-byte file.
				w.Write(36 + data_size);
				w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				// The six fmt fields that follow take these 16 bytes.
				w.Write(16);
				w.Write((short)1);			// PCM
				w.Write((short)1);			// mono
				w.Write(sample_rate);
				w.Write(sample_rate * 2);	// bytes per second
				w.Write((short)2);			// bytes per sample
				w.Write((short)16);			// bits per sample
				w.Write(Encoding.ASCII.GetBytes("data"));
				w.Write(data_size);
				foreach (short s in samples)
					w.Write(s);
			}
		}

		[DllImport("libmp3lame.so.0")] static extern IntPtr lame_init();
		[DllImport("libmp3lame.so.0")] static extern int lame_set_in_samplerate(IntPtr gfp, int rate);
		[DllImport("libmp3lame.so.0")] static extern int lame_set_num_channels(IntPtr gfp, int channels);
		[DllImport("libmp3lame.so.0")] static extern int lame_set_mode(IntPtr gfp, int mode);
		[DllImport("libmp3lame.so.0")] static extern int lame_set_bWriteVbrTag(IntPtr gfp, int write);
		[DllImport("libmp3lame.so.0")] static extern int lame_init_params(IntPtr gfp);
		[DllImport("libmp3lame.so.0")] static extern int lame_encode_buffer(IntPtr gfp, short[] left, short[] right, int samples, byte[] mp3buf, int mp3buf_size);
		[DllImport("libmp3lame.so.0")] static extern int lame_encode_flush(IntPtr gfp, byte[] mp3buf, int mp3buf_size);
		[DllImport("libmp3lame.so.0")] static extern int lame_close(IntPtr gfp);

		public static void writeMp3(string file_name, short[] samples, int sample_rate)
		{
			const int MONO = 3;
			IntPtr gfp = lame_init();
			lame_set_in_samplerate(gfp, sample_rate);
			lame_set_num_channels(gfp, 1);
			lame_set_mode(gfp, MONO);
			lame_set_bWriteVbrTag(gfp, 0);
			lame_init_params(gfp);

			// The size LAME asks for: 1.25 times the samples plus 7200 bytes.
			byte[] buffer = new byte[samples.Length * 5 / 4 + 7200];
			using (FileStream file = File.Create(file_name))
			{
				// The same array goes in as left and right, with one channel set. LAME returns the
				// number of bytes it wrote into buffer.
				int size = lame_encode_buffer(gfp, samples, samples, samples.Length, buffer, buffer.Length);
				file.Write(buffer, 0, size);
				// Flush writes out the frames still held inside the encoder; without it the end of
				// the song would be missing.
				size = lame_encode_flush(gfp, buffer, buffer.Length);
				file.Write(buffer, 0, size);
			}
			lame_close(gfp);
		}
	}
}
