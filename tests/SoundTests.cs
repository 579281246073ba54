/*
 * Checks three things. saveAudio writes files whose length matches the song's beats at its tempo,
 * and drives a progress dialog in a fixed order. render honours Mute and Volume. Queued messages
 * reach only the callbacks whose reason and sub-reason match, until the manager stops.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using dradevex.music;
using dradevex.net;
using Xunit;

namespace dradevex.Tests
{
	/// <summary>
	/// Save Audio with its progress dialog, and the message queue.
	/// </summary>
	public class SoundTests
	{
		/// <summary>
		/// Records show, hide and each progress pair as text, so the order of calls can be compared
		/// as one string.
		/// </summary>
		private class ProgressLog : IProgressDlg
		{
			public ArrayList Calls = new ArrayList();
			public void show() { Calls.Add("show"); }
			public void hide() { Calls.Add("hide"); }
			public void setTitel(string str) { }
			public void setText1(string str) { }
			public void setProgress(int progress_value, int max_progress_value) { Calls.Add(progress_value + "/" + max_progress_value); }
		}

		[Fact]
		public void SavedWaveLastsTheSongAtItsTempoAndReportsProgress()
		{
			Song song = new Song();
			song.Engine.setBpm(70);
			ProgressLog log = new ProgressLog();
			ProgressDlgManager.me().setCallback(log);
			string file = Path.Combine(Path.GetTempPath(), "dradevex-song.wav");
			try
			{
				song.Engine.saveAudio(file);
			}
			finally
			{
				// Unregisters the log even when saving throws.
				ProgressDlgManager.me().setCallback(null);
			}
			// 4 beats at 70 bpm: 4 * 240 / 70 s of 16-bit mono samples at 44100 Hz after a 44-byte header.
			Assert.Equal(44 + 4 * 240 * 44100 / 70 * 2, new FileInfo(file).Length);
			// START's show and 0/1, one step per track for 0 to 2 of 3, then END's 1/1 and hide.
			Assert.Equal("show 0/1 0/3 1/3 2/3 1/1 hide", string.Join(" ", (string[])log.Calls.ToArray(typeof(string))));
		}

		[Fact]
		public void SavedMp3LastsTheSongAtItsTempo()
		{
			Song song = new Song();
			string file = Path.Combine(Path.GetTempPath(), "dradevex-song.mp3");
			song.Engine.saveAudio(file);
			byte[] mp3 = File.ReadAllBytes(file);
			// MPEG-1 layer III frames at 44100 Hz: 1152 samples each, 144 * bitrate / 44100 bytes.
			Assert.Equal(0xFF, mp3[0]);
			Assert.Equal(0xFA, mp3[1] & 0xFE);
			int[] kbps = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
			double seconds = mp3.Length / (144.0 * kbps[mp3[2] >> 4] * 1000 / 44100) * 1152 / 44100;
			// 4 beats at 120 bpm are 4 * 240 / 120 = 8 seconds; the range allows a little more
			// than that in frames.
			Assert.InRange(seconds, 8.0, 8.2);
		}

		[Fact]
		public void MutedTracksAddNoSoundAndVolumeScalesATrack()
		{
			Song song = new Song();
			for (int i = 0; i < 3; i++)
				song.Track(i).getInstrumentVoice().setPropertyS("Mute", i == 1 ? "0" : "1");
			short[] chords = song.Engine.render(8000);
			// At 8000 Hz and 120 bpm a beat is 16000 samples, so 4 beats give 64000.
			Assert.Equal(4 * 2 * 8000, chords.Length);

			song.Track(1).getInstrumentVoice().setPropertyS("Volume", "30");
			short[] quieter = song.Engine.render(8000);
			Assert.Contains(chords, s => s > 1000);
			for (int i = 0; i < chords.Length; i++)
				Assert.InRange(quieter[i] - chords[i] / 2, -1, 1);

			song.Track(1).getInstrumentVoice().setPropertyS("Mute", "1");
			Assert.All(song.Engine.render(8000), s => Assert.Equal(0, s));
		}

		[Fact]
		public void MessagesReachTheCallbacksWhoseFilterMatchesUntilStop()
		{
			// Empties the queue left by earlier tests; the loop ends once GetMsg(false) returns
			// null.
			while (MessageManagerBase.me().GetMsg(false) != null) { }
			ArrayList progress_ends = new ArrayList();
			ArrayList all = new ArrayList();
			ManualResetEvent done = new ManualResetEvent(false);
			MessageManager.me().registerCb(msg => all.Add(msg.getSubReason()));
			MessageManager.me().registerCb(NotifyReasons_t.PROGRESS, NotifySubReasons_t.PROGRESS_END, msg => progress_ends.Add(msg));
			MessageManager.me().registerCb(NotifyReasons_t.AUDIOPLAYER, NotifySubReasons_t.SUB_REASON_ANY, msg => done.Set());

			MessageManagerBase.me().AddMessage(new NotifyMessage(NotifyReasons_t.PROGRESS, NotifySubReasons_t.PROGRESS_START));
			MessageManagerBase.me().AddMessage(new NotifyMessage(NotifyReasons_t.PROGRESS, NotifySubReasons_t.PROGRESS_END));
			MessageManagerBase.me().AddMessage(new NotifyMessage(NotifyReasons_t.AUDIOPLAYER, NotifySubReasons_t.AUDIOPLAYER_POS_CHANGED));
			// The AUDIOPLAYER message was added last, so once its callback fires the two PROGRESS
			// messages have been delivered too.
			Assert.True(done.WaitOne(5000));

			Assert.Single(progress_ends);
			Assert.Equal(new object[] { NotifySubReasons_t.PROGRESS_START, NotifySubReasons_t.PROGRESS_END, NotifySubReasons_t.AUDIOPLAYER_POS_CHANGED }, all.ToArray());
			MessageManager.me().stop();
			MessageManagerBase.me().AddMessage(new NotifyMessage(NotifyReasons_t.PROGRESS, NotifySubReasons_t.PROGRESS_END));
			Thread.Sleep(200);
			// After stop, a new PROGRESS_END reaches no callback within 200 ms.
			Assert.Single(progress_ends);
		}
	}
}
