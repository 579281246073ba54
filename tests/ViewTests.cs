/*
 * Checks what the views derive from the engine and the settings. This covers which lane and label
 * count as selected, and label and block sizes after resizing or zooming. It also covers block
 * lengths when the speed is parsed under another culture, the track's block cursor and position
 * lookup, and the defaults of the properties file.
 */
using System.Drawing;
using System.Globalization;
using System.Threading;
using dradevex.gui;
using dradevex.music;
using Xunit;

namespace dradevex.Tests
{
	/// <summary>
	/// Selection, zoom and the rules of the engine's model that the views rest on.
	/// </summary>
	public class ViewTests
	{
		[Fact]
		public void ClickedLaneSelectsItsTrack()
		{
			Song song = new Song();
			song.Tracks.getTrack(0).getTrackPattern().select();
			Assert.Equal(0, song.Tracks.getIdxSelected());
			Assert.Same(song.Track(0), song.Tracks.getSelectedMETrack());
			// Only the selected lane uses the grid image built with true.
			Assert.Same(GuiStyleManager.mePattern().getTrackGridImage(true), song.Tracks.getTrack(0).getTrackPattern().BackgroundImage);
			Assert.Same(GuiStyleManager.mePattern().getTrackGridImage(false), song.Tracks.getTrack(2).getTrackPattern().BackgroundImage);
			Assert.Same(song.Tracks.getTrack(0).getTrackInstrument(), song.Tracks.getTrackInstrContainer().getSelectedTrack());

			new GuiEventSelectTrack(song.Tracks.getTrack(1).getTrackInstrument()).Send();
			Assert.Equal(1, song.Tracks.getIdxSelected());
		}

		[Fact]
		public void TrackLabelFollowsTheColumnWidthAndPaintsInsideItsArea()
		{
			Song song = new Song();
			GuiTrackInstrument label = song.Tracks.getTrack(0).getTrackInstrument();
			song.Tracks.getTrackInstrContainer().Width += 40;
			song.Tracks.resizeAll();
			Assert.Equal(song.Tracks.getTrackInstrContainer().Width, label.Width);

			Rectangle gray_part = new Rectangle(label.Width - 33, 0, 33, label.Height);
			RectangleF outline = GraphicsEx.getRoundedRectanglePath(gray_part, 7, 0).GetBounds();
			Assert.InRange(outline.Left, gray_part.Left, gray_part.Right);
		}

		[Fact]
		public void ZoomResizesGridAndBlocks()
		{
			Song song = new Song();
			int width = GuiSettings.me().getGridWidth();
			try
			{
				GuiSettings.me().setGridWidthHeight(width + 10, GuiSettings.me().getGridHeight());
				// The pool is dropped so grid images are rebuilt at the new width; finally does
				// the same to restore them for other tests.
				GuiStyleManager.mePattern().destroyPool();
				song.Tracks.resizeAll();

				// One beat is a bar's grids with their spacing, so Chord Am at beat 1.5 starts at
				// beat * 3 / 2.
				int beat = (width + 10 + GuiSettings.me().getGridSpaceWidth()) * GuiSettings.me().getGridsPerBar();
				GuiTrackPattern lane = song.Tracks.getTrack(1).getTrackPattern();
				Assert.Equal(beat, lane.BackgroundImage.Width);
				Assert.Equal(beat, song.Tracks.getInfoBar().BackgroundImage.Width);
				GuiPattern chord_am = (GuiPattern)lane.Controls[2];
				Assert.Equal(GuiSettings.me().getPatternSize(0.5f), chord_am.Width);
				Assert.Equal(GuiSettings.me().getPatternSize(0.5f), chord_am.Image.Width);
				Assert.Equal(beat * 3 / 2, chord_am.Left);
			}
			finally
			{
				GuiSettings.me().setGridWidthHeight(width, GuiSettings.me().getGridHeight());
				GuiStyleManager.mePattern().destroyPool();
				song.Tracks.resizeAll();
			}
		}

		[Fact]
		public void SpeedSetsTheBlocksLengthAndWidthInEveryCulture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				Song song = new Song();
				NoteProvider chord_am = song.Track(1).getElement(1);
				Assert.Equal(1.0f, chord_am.getLength());
				// Under de-DE the text 0.5 must still mean one half. At speed 2 the block lasted
				// 1.0: a 0.5 pause plus a 1-beat pattern halved. At half speed that becomes 0.5 +
				// 2 = 2.5, and track 1 ends at 4.5.
				chord_am.setPropertyS("speed", "0.5");
				MusicEngineAccess.me().update();
				Assert.Equal(2.5f, chord_am.getLength());
				Assert.Equal(4.5f, song.Track(1).getLength());
				GuiTrackPattern lane = song.Tracks.getTrack(1).getTrackPattern();
				Assert.Equal(GuiSettings.me().getPatternSize(2), lane.Controls[2].Width);
				// The following Chord C starts where Chord Am now ends: 1 + 2.5 = 3.5.
				Assert.Equal(3.5f, GuiSettings.me().calcPixelToBeat(lane.Controls[3].Left));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void TrackCursorAndPositionLookupKeepToTheirBounds()
		{
			Song song = new Song();
			Track bass = song.Track(0);
			// A block of another track is not found, so the cursor does not move.
			Assert.False(bass.moveToNoteProvider(song.Track(1).getElement(0)));
			Assert.True(bass.moveToNoteProvider(bass.getElement(1)));
			Assert.Same(bass.getElement(2), bass.getNextNoteProvider());
			// Past the last block the cursor keeps returning null.
			Assert.Null(bass.getNextNoteProvider());
			Assert.Null(bass.getNextNoteProvider());

			Assert.Same(bass.getElement(0), bass.getNoteProviderFromPos(0));
			// At position 1 the first Bass Walk ends and the second begins, yet the lookup still
			// returns the first.
			Assert.Same(bass.getElement(0), bass.getNoteProviderFromPos(1));
			// 2.5 lies in the pause before Bass Root, which counts as part of that block; 4.5 is
			// past the track's end at 4.
			Assert.Same(bass.getElement(2), bass.getNoteProviderFromPos(2.5f));
			Assert.Null(bass.getNoteProviderFromPos(4.5f));
		}

		[Fact]
		public void SettingsMissingFromThePropertiesFileKeepTheirDefaults()
		{
			// Neither setting comes from the properties file, so these are the built-in defaults.
			Assert.Equal(4, GuiProperties.me().TrackPanelGrid.GridsPerBar);
			Assert.Equal(Color.FromArgb(255, 224, 224, 224), GuiProperties.me().TrackPanelGrid.GridColor);
		}
	}
}
