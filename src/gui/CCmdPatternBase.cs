using dradevex.music;
using dradevex.util;

namespace dradevex.gui
{
	/// <summary>
	/// Allgemeines Kommando für Auswahl eines Patterns in einem Track.
	/// </summary>
	public abstract class CCmdPatternBase: CGuiCommand
	{
		protected Track mTrack;
		protected NoteProvider mPattern;
		/// <summary>
		/// Base for commands that act on one pattern within one track.
		/// </summary>
		public CCmdPatternBase(Track track, NoteProvider pattern) {
			mTrack=track;
			mPattern=pattern;
		}
		public override abstract void execute();
		
	}
}
