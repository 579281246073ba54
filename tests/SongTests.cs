/*
 * Exercises editing through the same commands, events and views the program uses, then checks the
 * engine's tracks and what the views show. Expected layouts list each block as its pattern name
 * and start beat. A block moves when something before it changes length, and keeps its place when
 * a pause in front of it can absorb the change. Undo and redo go through the shared
 * CGuiCommandStack.
 */
using System.IO;
using dradevex.gui;
using dradevex.music;
using Xunit;

namespace dradevex.Tests
{
	/// <summary>
	/// The editing jobs, each through the commands and views the program uses for it.
	/// </summary>
	public class SongTests
	{
		[Fact]
		public void StartShowsTheProjectsBlocksAtTheirPlaces()
		{
			Song song = new Song();
			Assert.Equal(120, song.Engine.getBpm());
			Assert.Equal("Bass Walk@0 Bass Walk@1 Bass Root@3", song.Layout(0));
			Assert.Equal("Chord C@0 Chord Am@1.5 Chord C@2", song.Layout(1));
			Assert.Equal("Melody A@1 Beat 1@3", song.Layout(2));
			for (int i = 0; i < 3; i++)
				Assert.Equal(song.Layout(i), song.ViewLayout(i));
		}

		[Fact]
		public void SavedProjectOpensToTheSameSong()
		{
			Song song = new Song();
			song.Engine.setBpm(95);
			song.Track(1).getInstrumentVoice().setPropertyS("Mute", "1");
			song.Track(1).getInstrumentVoice().setPropertyS("Volume", "33");
			song.Track(2).getElement(1).setPropertyS("speed", "0.5");
			string file = Path.Combine(Path.GetTempPath(), "dradevex-saved.xml");
			song.Engine.saveProject(file);

			// The saved project is loaded into a fresh song, so everything asserted below must
			// come from the file.
			Song opened = new Song();
			opened.Engine.loadProject(file);
			Assert.Equal(95, opened.Engine.getBpm());
			Assert.Equal(3, opened.Engine.getTracks().getElementCount());
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(song.Track(i).getName(), opened.Track(i).getName());
				Assert.Equal(song.Layout(i), opened.Layout(i));
				Assert.Equal(song.Track(i).getInstrumentMoniker().getName(), opened.Track(i).getInstrumentMoniker().getName());
				foreach (string name in new string[] { "Volume", "Mute" })
					Assert.Equal(song.Track(i).getInstrumentVoice().getPropertyS(name), opened.Track(i).getInstrumentVoice().getPropertyS(name));
			}
			Assert.Equal("0.5", opened.Track(2).getElement(1).getPropertyS("speed"));
		}

		[Fact]
		public void AddedTrackIsEmptyAndPlaysTheFirstInstrument()
		{
			Song song = new Song();
			Track added = song.Engine.getTracks().addElement();
			song.Tracks.add(added);
			Assert.Equal(0, added.getElementCount());
			Assert.Equal("Grand Piano", added.getInstrumentMoniker().getName());
			Assert.Equal(3, song.Tracks.getIdxSelected());
			Assert.True(song.Tracks.getTrackPatternContainer().getTrack(3).isEmpty());
		}

		[Fact]
		public void DeletedTrackLeavesTheOthersInTheirViews()
		{
			Song song = new Song();
			song.Tracks.destroyAll();
			// Deleting the selected track while all views are destroyed must leave the engine's
			// three tracks.
			GuiComposer.deleteTrackSelected();
			Assert.Equal(3, song.Engine.getTracks().getElementCount());
			song.Engine.getTracks().removeElement(0);
			// Removing an engine track and calling update rebuilds the views, so the chords and
			// melody lanes move up to indexes 0 and 1.
			MusicEngineAccess.me().update();
			Assert.Equal(2, song.Tracks.getTrackCount());
			Assert.Equal("Chord C@0 Chord Am@1.5 Chord C@2", song.ViewLayout(0));
			Assert.Equal("Melody A@1 Beat 1@3", song.ViewLayout(1));

			song = new Song();
			song.Tracks.getTrack(2).getTrackPattern().select();
			// The selection follows its track: with lane 2 selected, removing lane 0 leaves index
			// 1 selected on the same engine track.
			song.Tracks.removeElement(0);
			Assert.Equal(2, song.Tracks.getTrackCount());
			Assert.Equal(1, song.Tracks.getIdxSelected());
			Assert.Same(song.Track(2), song.Tracks.getSelectedMETrack());
		}

		[Fact]
		public void InsertedPatternGoesToTheTrackEndAndUndoTakesItOut()
		{
			Song song = new Song();
			Pattern pattern = song.Engine.getPatterns().getElement(2);
			CGuiCommandStack.me().execute(new CCmdInsertPattern(song.Track(2), pattern.create(), null));
			// Track 2 ends at beat 4, after Beat 1 at 3, so the appended Chord C starts there.
			Assert.Equal("Melody A@1 Beat 1@3 Chord C@4", song.ViewLayout(2));
			Assert.Equal("Insert \"Chord C\"", CGuiCommandStack.me().getUndoDescription());
			CGuiCommandStack.me().undo();
			Assert.Equal("Melody A@1 Beat 1@3", song.ViewLayout(2));
		}

		/// <summary>
		/// Drags a block view as the program does: BEGIN on the dragged view with MOVE, then END on
		/// the target lane. END names the block to drop in front of, or null for the lane's end.
		/// </summary>
		private static void drag(GuiPattern view, GuiTrackPattern lane, NoteProvider behind)
		{
			new GuiEventDragDropPattern(view, GuiEventDragDropPattern.Type_t.BEGIN, null, GuiPattern.MoveType_t.MOVE).Send();
			new GuiEventDragDropPattern(lane, GuiEventDragDropPattern.Type_t.END, behind, GuiPattern.MoveType_t.UNKNOWN).Send();
		}

		[Fact]
		public void DraggedBlockMovesToTheDropBarAndLaterBlocksKeepTheirPlace()
		{
			Song song = new Song();
			GuiPattern view = (GuiPattern)song.Tracks.getTrack(0).getTrackPattern().Controls[2];
			// The second Bass Walk is dropped in front of Beat 1. It takes beat 3 on track 2 and
			// Beat 1 moves to 4, while Bass Root keeps beat 3 on the bass track.
			drag(view, song.Tracks.getTrack(2).getTrackPattern(), song.Track(2).getElement(1));
			Assert.Equal("Bass Walk@0 Bass Root@3", song.ViewLayout(0));
			Assert.Equal("Melody A@1 Bass Walk@3 Beat 1@4", song.ViewLayout(2));
			// Undo returns the Bass Walk to its old place; the expected layout of track 2 keeps
			// Beat 1 at beat 4.
			CGuiCommandStack.me().undo();
			Assert.Equal("Bass Walk@0 Bass Walk@1 Bass Root@3", song.Layout(0));
			Assert.Equal("Melody A@1 Beat 1@4", song.Layout(2));
		}

		/// <summary>
		/// Stands in as the parent of the track views and counts the END drag events that reach it.
		/// </summary>
		private class DropCount : System.Windows.Forms.Panel, IGuiEventHandler
		{
			public int Ends;
			public void OnGuiEvent(GuiEvent gui_event)
			{
				if (gui_event is GuiEventDragDropPattern && ((GuiEventDragDropPattern)gui_event).mType == GuiEventDragDropPattern.Type_t.END) Ends++;
			}
		}

		[Fact]
		public void DropOnARebuiltBlockIsSentOnce()
		{
			Song song = new Song();
			DropCount count = new DropCount();
			count.Controls.Add(song.Tracks);
			MusicEngineAccess.me().update();
			GuiPattern view = (GuiPattern)song.Tracks.getTrack(0).getTrackPattern().Controls[1];
			// OnDragDrop is protected on Control, so reflection raises the drop on the view
			// directly.
			typeof(System.Windows.Forms.Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(view, new object[] { new System.Windows.Forms.DragEventArgs(null, 0, 0, 0, System.Windows.Forms.DragDropEffects.Move, System.Windows.Forms.DragDropEffects.Move) });
			Assert.Equal(1, count.Ends);
		}

		[Fact]
		public void DropInFrontOfItselfOrItsSuccessorChangesNothing()
		{
			Song song = new Song();
			GuiTrackPattern lane = song.Tracks.getTrack(0).getTrackPattern();
			GuiPattern view = (GuiPattern)lane.Controls[2];
			// Dropping a block in front of itself or of the block right after it, or the last
			// block at the lane's end, must record no command.
			drag(view, lane, song.Track(0).getElement(1));
			drag(view, lane, song.Track(0).getElement(2));
			Assert.False(CGuiCommandStack.me().canUndo());
			drag((GuiPattern)lane.Controls[3], lane, null);
			Assert.False(CGuiCommandStack.me().canUndo());
			Assert.Equal("Bass Walk@0 Bass Walk@1 Bass Root@3", song.Layout(0));

			// The next drag, from the library, inserts.
			new GuiEventDragDropPattern(new GuiPatternSelectPanel(), GuiEventDragDropPattern.Type_t.BEGIN, song.Engine.getPatterns().getElement(2).create(), GuiPattern.MoveType_t.MOVE).Send(song.Tracks);
			new GuiEventDragDropPattern(lane, GuiEventDragDropPattern.Type_t.END, null, GuiPattern.MoveType_t.UNKNOWN).Send();
			// Bass Root, at 3, ends at 4, so the library's Chord C starts there.
			Assert.Equal("Bass Walk@0 Bass Walk@1 Bass Root@3 Chord C@4", song.ViewLayout(0));
		}

		[Fact]
		public void InsertBeforeABlockShortensTheNextPauseButNotBelowZero()
		{
			Song song = new Song();
			Track bass = song.Track(0);
			CGuiCommandStack.me().execute(new CCmdInsertPattern(bass, song.Engine.getPatterns().getElement(2).create(), bass.getElement(2)));
			// Chord C fills beats 2 to 3. The pause before Bass Root shrinks from 1 to 0, so Bass
			// Root keeps beat 3.
			Assert.Equal("Bass Walk@0 Bass Walk@1 Chord C@2 Bass Root@3", song.Layout(0));

			song = new Song();
			bass = song.Track(0);
			CGuiCommandStack.me().execute(new CCmdInsertPattern(bass, song.Engine.getPatterns().getElement(4).create(), bass.getElement(1)));
			// Melody A needs beats 1 to 3, but the following Bass Walk has no pause to give up. It
			// moves to 3 and Bass Root to 4.
			Assert.Equal("Bass Walk@0 Melody A@1 Bass Walk@3 Bass Root@4", song.Layout(0));
		}

		[Fact]
		public void CopiedBlockIsPastedAtTheTrackEndAsANewBlock()
		{
			Song song = new Song();
			NoteProvider block = song.Track(1).getElement(1);
			CGuiCommandStack.me().execute(new CCmdCopy(block));
			CGuiCommandStack.me().execute(new CCmdPasteNoteProvider(song.Track(0), null));
			NoteProvider pasted = song.Track(0).getElement(3);
			Assert.NotEqual(block.getId(), pasted.getId());
			// The pasted block keeps Chord Am's speed and its half-beat pause. Track 0 ends at 4,
			// so the block starts at 4.5.
			Assert.Equal("2.0", pasted.getPropertyS("speed"));
			Assert.Equal("Bass Walk@0 Bass Walk@1 Bass Root@3 Chord Am@4.5", song.ViewLayout(0));
			CGuiCommandStack.me().undo();
			Assert.Equal(3, song.Track(0).getElementCount());
		}

		[Fact]
		public void DeletedBlockLeavesLaterBlocksInPlaceAndComesBackOnUndo()
		{
			Song song = new Song();
			NoteProvider block = song.Track(0).getElement(1);
			CGuiCommandStack.me().execute(new CCmdDeletePattern(song.Track(0), block));
			Assert.Equal("Bass Walk@0 Bass Root@3", song.ViewLayout(0));
			CGuiCommandStack.me().undo();
			Assert.Equal("Bass Walk@0 Bass Walk@1 Bass Root@3", song.ViewLayout(0));
			CGuiCommandStack.me().redo();
			Assert.Equal("Bass Walk@0 Bass Root@3", song.ViewLayout(0));
		}

		[Fact]
		public void PropertyChangedInTheDialogIsRestoredOnCancel()
		{
			Song song = new Song();
			NoteProvider block = song.Track(0).getElement(0);
			System.ComponentModel.PropertyDescriptor speed = new PropertyDescriptorAdapterCombo(block, block.getPropertyList().findPropertyDescriptor("speed"));
			Assert.Equal(new string[] { "0.5", "1.0", "2.0" }, speed.Converter.GetStandardValues());

			CGuiCommandStack.me().beginTransaction();
			// Inside a transaction the change applies at once. Bass Walk at speed 2 lasts half a
			// beat, so the next Bass Walk starts at 0.5 and Bass Root, keeping its 1-beat pause,
			// at 2.5.
			speed.SetValue(null, "2.0");
			Assert.Equal("Bass Walk@0 Bass Walk@0.5 Bass Root@2.5", song.ViewLayout(0));
			Assert.Equal("Change speed of \"Bass Walk\" to 2.0", CGuiCommandStack.me().getUndoDescription());
			// Cancelling undoes the change and leaves it on the redo side, with speed back at 1.0
			// and the old layout.
			CGuiCommandStack.me().cancelTransaction();
			Assert.Equal("Change speed of \"Bass Walk\" to 2.0", CGuiCommandStack.me().getRedoDescription());
			Assert.Equal("1.0", block.getPropertyS("speed"));
			Assert.Equal("Bass Walk@0 Bass Walk@1 Bass Root@3", song.ViewLayout(0));
		}

		[Fact]
		public void PlainPropertyIsTypedInTheDialog()
		{
			Song song = new Song();
			Track track = song.Track(1);
			System.ComponentModel.PropertyDescriptor name = new PropertyDescriptorAdapterCombo(track, track.getPropertyList().findPropertyDescriptor("name"));
			name.SetValue(null, name.Converter.ConvertFromString("Keys"));
			Assert.Equal("Keys", track.getName());
		}

		[Fact]
		public void CutBlockLeavesLaterBlocksInPlaceAndPastesOnAnotherTrack()
		{
			Song song = new Song();
			((GuiPattern)song.Tracks.getTrack(1).getTrackPattern().Controls[2]).cut();
			// Chord Am is cut, and the second Chord C stays at beat 2.
			Assert.Equal("Chord C@0 Chord C@2", song.ViewLayout(1));
			((GuiPattern)song.Tracks.getTrack(0).getTrackPattern().Controls[1]).paste();
			// Pasting on a block view also appends at the track end, keeping the half-beat pause:
			// 4 + 0.5.
			Assert.Equal("Bass Walk@0 Bass Walk@1 Bass Root@3 Chord Am@4.5", song.ViewLayout(0));
		}

		[Fact]
		public void TrackLabelPastesAtItsTrackEndAndDeletesItsTrack()
		{
			Song song = new Song();
			((GuiPattern)song.Tracks.getTrack(1).getTrackPattern().Controls[2]).copy();
			song.Tracks.getTrack(2).getTrackInstrument().paste();
			// Pasting on track 2's label appends after Beat 1, which ends at 4, so Chord Am starts
			// at 4.5.
			Assert.Equal("Melody A@1 Beat 1@3 Chord Am@4.5", song.ViewLayout(2));

			song.Tracks.add(song.Engine.getTracks().addElement());
			Track last = song.Engine.getTracks().addElement();
			song.Tracks.add(last);
			// Deleting from the fourth label removes its track, and the track added last moves to
			// index 3.
			song.Tracks.getTrack(3).getTrackInstrument().delete();
			Assert.Equal(4, song.Tracks.getTrackCount());
			Assert.Same(last, song.Track(3));
		}

		[Fact]
		public void InstrumentDroppedOnATrackLabelPlaysThere()
		{
			Song song = new Song();
			InstrumentMoniker drums = song.Engine.getInstruments().getElement(4);
			GuiTrackInstrument label = song.Tracks.getTrack(1).getTrackInstrument();
			// BEGIN goes to the track panel with the moniker, and END goes to the chords label.
			// That track then takes the instrument and its Drum Kit voice.
			new GuiEventDragDropInstr(song, GuiEventDragDropInstr.Type_t.BEGIN, drums).Send(song.Tracks);
			new GuiEventDragDropInstr(label, GuiEventDragDropInstr.Type_t.END, null).Send();
			Assert.Same(drums, song.Track(1).getInstrumentMoniker());
			Assert.Equal("Drum Kit", song.Track(1).getInstrumentVoice().getName());
		}
	}
}
