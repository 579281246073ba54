/*
 * Pastes copied notes into a track by cloning the NoteProvider held by the copy command on the
 * shared command stack, inserting the clone at the stored position and keeping a delete command
 * for that clone as the inverse.
 */
namespace dradevex.gui
{
    public class CCmdPasteNoteProvider : CCmdPatternBase
    {
        public CCmdPasteNoteProvider(dradevex.music.Track track, 
                                dradevex.music.NoteProvider pos)
            : base(track, pos)
        {
        }

        public override void execute()
        {
            // Nothing happens, and no inverse is set, unless the stack's context is a copy command
            // holding a NoteProvider.
            if (!(CGuiCommandStack.me().mContext is dradevex.gui.CCmdCopy))
                return;
            CCmdCopy copy = (dradevex.gui.CCmdCopy)CGuiCommandStack.me().mContext;
            if (!(copy.Context is dradevex.music.NoteProvider))
                return;

            dradevex.music.NoteProvider pattern = (dradevex.music.NoteProvider)copy.Context;

            dradevex.music.NoteProvider new_pattern = pattern.clone();
            mTrack.insertNoteProvider(new_pattern, mPattern);
            // The inverse targets the inserted clone, not the copied source.
            mInverseCommand = new CCmdDeletePattern(mTrack, new_pattern);

            // Refreshes the engine after the track changes.
            MusicEngineAccess.me().update();
            return;
        }

        public override string getDescription()
        {
            return dradevex.Properties.inst().getLocalString("paste");
        }
    }
}
