/*
 * Moves a pattern from one track to another and records the reverse move as its undo. Pause
 * lengths are adjusted in both tracks before the lists change, and the engine is refreshed last.
 */
using dradevex.music;
using dradevex.util;

namespace dradevex.gui
{
	/// <summary>
	/// Kommando zum Verschieben eines Patterns in einen anderen Track.
	/// </summary>
	public class CCmdMovePattern: CGuiCommand
	{
		private Track mSrcTrack;
		private NoteProvider mSrcProvider;
		private Track mDstTrack;
		private NoteProvider mDstProvider;
		
		public CCmdMovePattern(Track src_track, NoteProvider src_prov, Track dst_track, NoteProvider dst_prov) {
			mSrcTrack=src_track;
			mSrcProvider=src_prov;
			mDstTrack=dst_track;
			mDstProvider=dst_prov;
		}
	  public override void execute()
	  {
	  	// The pattern that follows the moved one in the source track is remembered so the inverse
	  	// command can put it back at that spot. It stays null if the pattern is not found or is
	  	// the last one.
	  	NoteProvider nextprov=null;
	  	if(mSrcTrack.moveToNoteProvider(mSrcProvider))
	  		nextprov = mSrcTrack.getNextNoteProvider();
			// Both pause adjustments run while the pattern is still in the source track, because
			// they locate their neighbours by moving the track's cursor.
			CAdaptPause.adaptPauseDelete(mSrcTrack, mSrcProvider, mSrcProvider);
			CAdaptPause.adaptPauseInsert(mDstTrack, mDstProvider, mSrcProvider);
			mSrcTrack.deleteNoteProvider(mSrcProvider);
			mDstTrack.insertNoteProvider(mSrcProvider, mDstProvider);
			// The inverse swaps source and destination, so running it moves the pattern back in
			// front of its former successor.
			mInverseCommand = new CCmdMovePattern(mDstTrack, mSrcProvider, mSrcTrack, nextprov);
			MusicEngineAccess.me().update();
	  }
	  public override string getDescription() {
	    return Properties.inst().getLocalString("move") + " \"" + mSrcProvider.getName() + "\" from \"" + mSrcTrack.getName() + "\" to " + mDstTrack.getName();
	  }
	}
}
