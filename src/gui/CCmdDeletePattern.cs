/*
 * Deletes a pattern from its track as an undoable command. Before removing it, execute records the
 * pattern that follows it, so the inverse insert command can put it back in the same place.
 */
namespace dradevex.gui
{
	/// <summary>
	/// deletes mPattern in traget mTrack
	/// </summary>
	public class CCmdDeletePattern : CCmdPatternBase
	{
		public CCmdDeletePattern(dradevex.music.Track track, dradevex.music.NoteProvider pattern) : base(track, pattern)
		{

		}


		public override void execute()
		{
            dradevex.music.NoteProvider npAfter      = null;
            if (mTrack.moveToNoteProvider(mPattern))
                npAfter             = mTrack.getNextNoteProvider();
            
            // The successor is looked up before deleteNoteProvider runs, because afterwards the
            // pattern can no longer be found in the track. npAfter stays null when the pattern is
            // not found.
            mInverseCommand   = new CCmdInsertPattern(mTrack, mPattern, npAfter);			
			
            CAdaptPause.adaptPauseDelete(mTrack, mPattern, mPattern);
            mTrack.deleteNoteProvider(mPattern);

			MusicEngineAccess.me().update();
		}
        public override string getDescription()
        {
            return Properties.inst().getLocalString("delete") + " \"" + mPattern.getName() + "\"";
        }

	}
}
