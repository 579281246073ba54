/*
 * Holds the song model and moves it to and from disk. The constructor fills the instrument and
 * pattern collections from library.xml, and loadProject and saveProject turn tracks and their
 * blocks into XML and back. render mixes every track into 16-bit samples, which saveAudio writes
 * as wav or mp3. Projects refer to instruments and patterns by name, so a loaded project depends
 * on the library it was saved with.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using dradevex.net;

namespace dradevex.music
{
	/// <summary>
	/// The engine's model: the pattern and instrument library read from library.xml in the engine's
	/// folder, the tracks of the loaded project and its tempo.
	/// </summary>
	public partial class MusicEngine
	{
		private int mBpm = 120;

		public MusicEngine(string path)
		{
			mPatternCollection    = new PatternCollection();
			mInstrumentCollection = new InstrumentCollection();
			mTrackCollection      = new TrackCollection(this);
			Player                = new AudioPlayer(this);
			PreviewPlayer         = new AudioPlayer(this);

			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(path, "library.xml"));
			foreach (XmlElement xi in doc.DocumentElement.SelectNodes("instrument"))
				mInstrumentCollection.addElement(new InstrumentMoniker(xi.GetAttribute("name"), xi.GetAttribute("category")));

			foreach (XmlElement xp in doc.DocumentElement.SelectNodes("pattern"))
			{
				Pattern pattern = new Pattern(xp.GetAttribute("name"), xp.GetAttribute("category"), toFloat(xp.GetAttribute("length")));
				foreach (XmlElement xn in xp.SelectNodes("note"))
					pattern.addNote(toFloat(xn.GetAttribute("pos")), toFloat(xn.GetAttribute("length")), Convert.ToInt32(xn.GetAttribute("pitch")));
				mPatternCollection.addElement(pattern);
			}
		}

		private static float toFloat(string value)
		{
			return (float)ConvertEx.ToDouble(value);
		}

		private static string toString(float value)
		{
			// The invariant culture keeps the decimal point in files: a pause of 1.5 is written as
			// 1.5 even under de-DE, where the current culture would give 1,5.
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public int getBpm()
		{
			return mBpm;
		}

		public void setBpm(int bpm)
		{
			mBpm = bpm;
		}

		/// <summary>
		/// Replaces tempo and tracks with those of the project file.
		/// </summary>
		public void loadProject(string file_name)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file_name);
			// The tempo is parsed before the tracks are cleared. A file whose bpm attribute does
			// not parse throws here and leaves the current tracks in place.
			mBpm = Convert.ToInt32(doc.DocumentElement.GetAttribute("bpm"));
			mTrackCollection.clear();

			foreach (XmlElement xt in doc.DocumentElement.SelectNodes("track"))
			{
				Track track = new Track(xt.GetAttribute("name"), mInstrumentCollection.find(xt.GetAttribute("instrument")));
				// Volume and Mute are kept as the voice's property strings, the same form
				// saveProject writes back.
				track.getInstrumentVoice().setPropertyS("Volume", xt.GetAttribute("volume"));
				track.getInstrumentVoice().setPropertyS("Mute", xt.GetAttribute("mute"));
				foreach (XmlElement xb in xt.SelectNodes("block"))
				{
					Pattern pattern = mPatternCollection.find(xb.GetAttribute("pattern"));
					track.insertNoteProvider(new NoteProvider(pattern, xb.GetAttribute("speed"), toFloat(xb.GetAttribute("pause"))), null);
				}
				mTrackCollection.addElement(track);
			}
		}

		public void saveProject(string file_name)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("project");
			root.SetAttribute("bpm", Convert.ToString(mBpm));
			doc.AppendChild(root);

			for (int i = 0; i < mTrackCollection.getElementCount(); i++)
			{
				Track track = mTrackCollection.getElement(i);
				XmlElement xt = doc.CreateElement("track");
				xt.SetAttribute("name", track.getName());
				xt.SetAttribute("instrument", track.getInstrumentMoniker().getName());
				xt.SetAttribute("volume", track.getInstrumentVoice().getPropertyS("Volume"));
				xt.SetAttribute("mute", track.getInstrumentVoice().getPropertyS("Mute"));
				for (int k = 0; k < track.getElementCount(); k++)
				{
					NoteProvider block = track.getElement(k);
					XmlElement xb = doc.CreateElement("block");
					xb.SetAttribute("pattern", block.getName());
					xb.SetAttribute("pause", toString(block.getPreOffset()));
					// Speed is kept as its property string, such as "0.5", and is handed back
					// unchanged to the NoteProvider constructor on load.
					xb.SetAttribute("speed", block.getPropertyS("speed"));
					xt.AppendChild(xb);
				}
				root.AppendChild(xt);
			}
			doc.Save(file_name);
		}

		public void setPreviewPattern(Pattern pattern)
		{
			PreviewPlayer.setSource(pattern);
		}

		public void setPreviewInstrument(InstrumentMoniker instrument)
		{
			PreviewPlayer.setSource(instrument);
		}

		/// <summary>
		/// The song's length in beats: its longest track.
		/// </summary>
		public float getLength()
		{
			float length = 0;
			for (int i = 0; i < mTrackCollection.getElementCount(); i++)
				length = Math.Max(length, mTrackCollection.getElement(i).getLength());
			return length;
		}

		/// <summary>
		/// Mixes the song as the players would: each note of each block at its time (pauses, speed
		/// and tempo respected), Volume scaling its track, muted tracks silent.
		/// </summary>
		public short[] render(int sample_rate)
		{
			// 240000 ms / bpm per beat, unrounded: the integer getBeatDuration() would shorten the song.
			double samples_per_beat = 240.0 * sample_rate / mBpm;
			// At 120 bpm and 44100 Hz a beat is 240 * 44100 / 120 = 88200 samples, so a 4-beat
			// song needs 352800.
			float[] mix = new float[(int)(getLength() * samples_per_beat)];
			int count = mTrackCollection.getElementCount();

			for (int i = 0; i < count; i++)
			{
				reportProgress(NotifySubReasons_t.PROGRESS_CHANGE, i, count);
				Track track = mTrackCollection.getElement(i);
				Object voice = track.getInstrumentVoice();
				// Mute is compared with the string "1"; any other value leaves the track audible.
				if (voice.getPropertyS("Mute") == "1")
					continue;
				// Volume is a percentage: "30" gives a gain of 0.3 on every tone of the track.
				float gain = Convert.ToInt32(voice.getPropertyS("Volume")) / 100f;

				// start is the beat where the previous block ended. Each block first waits out its
				// pause, then its notes sound, and start moves on by the block's whole getLength.
				float start = 0;
				for (int k = 0; k < track.getElementCount(); k++)
				{
					NoteProvider block = track.getElement(k);
					float speed = block.getSpeed();
					float begin = start + block.getPreOffset();
					foreach (Pattern.Note note in block.getPattern().getNotes())
						Synthesizer.addTone(mix, sample_rate, (int)((begin + note.Pos / speed) * samples_per_beat), (int)(note.Length / speed * samples_per_beat), note.Pitch, gain);
					start += block.getLength();
				}
			}

			short[] samples = new short[mix.Length];
			for (int i = 0; i < mix.Length; i++)
				samples[i] = (short)(Math.Max(-1f, Math.Min(1f, mix[i])) * short.MaxValue);
			return samples;
		}

		/// <summary>
		/// Writes the rendered song as PCM .wav, or as .mp3 when the name asks for it, reporting
		/// progress to the dialog registered with ProgressDlgManager.
		/// </summary>
		public void saveAudio(string file_name)
		{
			const int sample_rate = 44100;
			// With three tracks the dialog sees show and 0/1 here, then 0/3, 1/3 and 2/3 from
			// render, then 1/1 and hide at the end.
			reportProgress(NotifySubReasons_t.PROGRESS_START, 0, 1);
			short[] samples = render(sample_rate);
			// The extension is compared in lower case, so .MP3 also selects mp3; every other name
			// gets a wave file.
			if (Path.GetExtension(file_name).ToLower() == ".mp3")
				AudioFile.writeMp3(file_name, samples, sample_rate);
			else
				AudioFile.writeWav(file_name, samples, sample_rate);
			reportProgress(NotifySubReasons_t.PROGRESS_END, 1, 1);
		}

		private void reportProgress(NotifySubReasons_t step, int value, int max_value)
		{
			MessageManagerBase.me().AddMessage(new NotifyMessage(NotifyReasons_t.PROGRESS, step));

			ProgressDlgManager manager = ProgressDlgManager.me();
			IProgressDlg dlg = manager.mProgressDlg;
			if (dlg == null)
				return;
			SendOrPostCallback report = delegate
			{
				if (step == NotifySubReasons_t.PROGRESS_START)
				{
					dlg.setTitel("Save Audio");
					dlg.setText1("Rendering the song...");
					dlg.show();
				}
				dlg.setProgress(value, max_value);
				if (step == NotifySubReasons_t.PROGRESS_END)
					dlg.hide();
			};
			// Send runs the update on the context's thread and waits for it, so the dialog is
			// touched only there and the steps arrive in order.
			if (manager.mContext != null)
				manager.mContext.Send(report, null);
			else
				report(null);
		}
	}
}
