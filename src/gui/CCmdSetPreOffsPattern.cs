/*
 * Undoable command that sets a note provider's pre-offset. execute first stores a new command
 * holding the current offset as its inverse, then applies the new offset and asks the music engine
 * to update so the merged notes reflect it.
 */
using System.Windows.Forms;
using dradevex.music;
using dradevex.util;

namespace dradevex.gui
{
	public class CCmdSetPreOffsPattern : CGuiCommand
	{
		private NoteProvider mProvider;
		private float        mPreOffset;

		// constructor
		public CCmdSetPreOffsPattern(NoteProvider prov, float offset) 
		{
			mProvider  = prov;
			mPreOffset = offset;
		}


		// execute the command
		public override void execute()
		{
			// set Inverse Command
			mInverseCommand = new CCmdSetPreOffsPattern(mProvider,
				mProvider.getPreOffset());

			// set offset
			mProvider.setPreOffset(mPreOffset);

			// new merged notes available -> update music engine
			MusicEngineAccess.me().update();
		}

		public override string getDescription()
		{
			// Example: for a provider named "A" and offset 1.5, the text ends in "A" offset "1.5"
			// after the localized label.
			return Properties.inst().getLocalString("move pause") + " \"" 
				+ mProvider.getName() + "\""
				+ " offset \"" 
				+ mPreOffset + "\"";
		}
	}
}
