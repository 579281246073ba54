using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using dradevex.util;
using dradevex.gui;
using dradevex.music;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dradevex.Tests
{
	/// <summary>
	/// The engine with the shipped library and music.xml, joined to a track view as GuiComposer joins
	/// them.
	/// </summary>
	public class Song
	{
		public static string Folder = AppDomain.CurrentDomain.BaseDirectory;

		/// <summary>
		/// The program finds images/ beside the running executable, which under a test host is the
		/// host's; the images beside the tests are handed to its image cache instead.
		/// </summary>
		static Song()
		{
			Hashtable images = (Hashtable)typeof(ImageManager).GetField("mImageTable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ImageManager.me());
			foreach (string file in Directory.GetFiles(Path.Combine(Folder, "images")))
				images[Path.GetFileName(file)] = Image.FromFile(file);
		}

		public MusicEngine Engine;
		public GuiTrackContainer Tracks;

		public Song()
		{
			Engine = new MusicEngine(Folder);
			Tracks = new GuiTrackContainer();
			MusicEngineAccess.init(Engine, Tracks);
			CGuiCommandStack.me().clear();
			Engine.loadProject(Path.Combine(Folder, "music.xml"));
			MusicEngineAccess.me().update();
		}

		public Track Track(int idx) { return Engine.getTracks().getElement(idx); }

		/// <summary>
		/// Each block of the track as "name@start", start being where its sound begins in beats.
		/// </summary>
		public string Layout(int idx)
		{
			Track track = Track(idx);
			string layout = "";
			float offset = 0;
			for (int k = 0; k < track.getElementCount(); k++)
			{
				NoteProvider block = track.getElement(k);
				layout += (k > 0 ? " " : "") + block.getName() + "@" + (offset + block.getPreOffset());
				offset += block.getLength();
			}
			return layout;
		}

		/// <summary>
		/// The same read off the lane's block views, from their pixel offsets.
		/// </summary>
		public string ViewLayout(int idx)
		{
			GuiTrackPattern lane = Tracks.getTrack(idx).getTrackPattern();
			string layout = "";
			foreach (System.Windows.Forms.Control c in lane.Controls)
			{
				GuiPattern view = c as GuiPattern;
				if (view == null) continue;
				layout += (layout.Length > 0 ? " " : "") + view.getName() + "@" + GuiSettings.me().calcPixelToBeat(view.Location.X);
			}
			return layout;
		}
	}
}
