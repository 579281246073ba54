using dradevex.music;
using dradevex.util;

namespace dradevex.gui
{
	/// <summary>
	/// Kommando zum Einfügen eines Patterns aus dem Patterncontainer am gewünschten Ort.
	/// </summary>
	public class CCmdInsertPattern: CCmdPatternBase
	{
		private NoteProvider mPos;
		public CCmdInsertPattern(Track track, NoteProvider pattern, NoteProvider insert_pos): base(track, pattern) {
			mPos=insert_pos;
		}
		public override void execute()
		{
			// The pause must be shortened before insertion, while mPos still points at the old
			// neighbours.
			CAdaptPause.adaptPauseInsert(mTrack, mPos, mPattern); //additional length computed by time of mPattern
			mTrack.insertNoteProvider(mPattern, mPos);
			// Undo deletes the same pattern instance again.
			mInverseCommand = new CCmdDeletePattern(mTrack, mPattern);
			MusicEngineAccess.me().update();
		}

		public override string getDescription() {
			return Properties.inst().getLocalString("insert") + " \"" + mPattern.getName()+'"';
		}
		
	}
}
