/*
 * Shows a track's patterns as a row of GuiPattern controls laid end to end by length, and gives
 * feedback while a pattern is dragged over the row. The row is rebuilt by calling addPatternBegin,
 * then addPattern for each note provider in order, then addPatternEnd. This reuses existing
 * controls first, creates new ones as needed and drops any left over. During a drag, a bar marker
 * follows the pointer. In PAUSE mode it shifts the dragged pattern's pre-offset and takes the same
 * amount from the provider behind the pointer. In MOVE mode it snaps to a pattern boundary and
 * records the provider behind that boundary for the drop event.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using dradevex.music;

namespace dradevex.gui
{
	public class GuiTrackPattern : Panel
	{
		GuiTrack           mParent;
		/// <summary>
		/// Read once at construction, so later grid changes do not reach showBarPosition.
		/// </summary>
		float              mGridsPerBar = GuiSettings.me().getGridsPerBar();
		bool               mSelected = false;

		System.Windows.Forms.PictureBox mBarMove = new PictureBox();
        ArrayList          mPatternTable = new ArrayList();
        public bool isEmpty() { return mPatternTable.Count == 0; }
		GuiPattern.MoveType_t mMoveState = GuiPattern.MoveType_t.UNKNOWN;
		NoteProvider mNoteProvBehind = null;
		GuiPattern mDragPattern = null;
		float mLastPreOffset = 0;

		public GuiTrackPattern(GuiTrack parent) {
			InitializeComponent();
			mParent = parent;

			BackgroundImage = null;
			BackColor = GuiSettings.me().getColTrackNormal();

			DragDrop += new DragEventHandler(OnDragDrop);
			DragOver += new DragEventHandler(OnDragOver);
			DragEnter += new DragEventHandler(OnDragEnter);
			DragLeave += new EventHandler(OnDragLeave);
			AllowDrop = true;

			mBarMove.Image = dradevex.util.ImageManager.me().GetImage("bar.tif");
			mBarMove.Size = new Size(GuiSettings.me().getGridSpaceWidth(), GuiSettings.me().getGridHeight());
            mBarMove.Location = new Point(0, 0);
			mBarMove.SizeMode = PictureBoxSizeMode.StretchImage;
			mBarMove.Hide();
			this.Controls.Add(mBarMove);
		}

		private void InitializeComponent()
		{
			Click += new EventHandler(onClick);
		}

		/// <summary>
		/// -1 outside an add sequence; inside one, the next table slot to fill.
		/// </summary>
		int mReuseStartIdx = -1;
		/// <summary>
		/// Number of controls that existed when the sequence began; only these are reused.
		/// </summary>
		int mTableCount = 0;

		public void addPatternBegin() {
			mReuseStartIdx = 0;
            mOffset = 0;
		    mTableCount = mPatternTable.Count;
		}
		GuiPattern createPattern(NoteProvider prov) {
			GuiPattern gpattern;
			// Example: 5 existing controls and 3 providers reuse slots 0 to 2, and addPatternEnd
			// then removes slots 3 and 4.
			if (mReuseStartIdx < mTableCount) {
				gpattern = (GuiPattern)mPatternTable[mReuseStartIdx];
				gpattern.setNoteProvider(prov);
			} else {
				gpattern = new GuiPattern(prov);
				this.Controls.Add(gpattern);
				mPatternTable.Add(gpattern);
				// Subscribed once per control, so a reused control keeps a single set of handlers.
				gpattern.DragDrop += new DragEventHandler(OnDragDrop);
				gpattern.DragOver += new DragEventHandler(OnDragOver);
				gpattern.DragEnter += new DragEventHandler(OnDragEnter);
				gpattern.DragLeave += new EventHandler(OnDragLeave);
			}
			mReuseStartIdx++;
			return gpattern;
		}
		float mOffset = 0;
		public void addPattern(NoteProvider prov) {
			if (mReuseStartIdx < 0) throw new Exception("Error: addPatternBegin() missing!");
			GuiPattern gpattern = createPattern(prov);
			// Each pattern starts where the previous ones end: lengths 4 and 2 give offsets 0 and
			// 4.
			gpattern.setOffsLength(mOffset);
			mOffset += prov.getLength();
 			gpattern.resize();
		}
		public void addPatternEnd() {
			// Remove left-over controls from our last position to the end of the table.
			for (int i=mReuseStartIdx; i<mPatternTable.Count; ) {
				// The index stays the same because RemoveAt shifts the next entry into it.
				Control c = (Control) mPatternTable[i];
				this.Controls.Remove(c);
				mPatternTable.RemoveAt(i);
			}
			// Resetting to -1 makes addPattern throw until the next addPatternBegin.
			mReuseStartIdx = -1;
			mOffset = 0;
		}
		public void deleteAllPatterns()
		{
			for (int i = 0; i < mPatternTable.Count; i++) {
				GuiPattern gpattern = (GuiPattern)mPatternTable[i];
				Controls.Remove(gpattern);
				gpattern.Dispose();
			}
			mPatternTable.Clear();
			mSelected = false;
		}
		public GuiTrack getParent() { return mParent; }
		public void setSelection(bool selected) {
			mSelected = selected;			
			if (mSelected == true) {
				BackgroundImage = GuiStyleManager.mePattern().getTrackGridImage(true);
 			}
			else {
				BackgroundImage = GuiStyleManager.mePattern().getTrackGridImage(false);
			}
		}
		public void select() { new GuiEventSelectTrack( this ).Send(); }
		public bool isSelected() { return mSelected; }

		public void dragdropPatternBegin(GuiPattern pattern) {
		}

		public void resizeAll() {
			for (int i = 0; i < mPatternTable.Count; i++) {
				GuiPattern gpattern = (GuiPattern)mPatternTable[i];
				gpattern.renew();
				gpattern.resize();
			}
		}
		public void setBackImage(Image img)
		{
            BackgroundImage = img;
        }
		public NoteProvider getNoteProvBehind() { return mNoteProvBehind; }
		public void setMoveState(GuiPattern.MoveType_t move_type, GuiPattern drag_pattern) {
			mMoveState = move_type;
			mDragPattern = drag_pattern;
			if (drag_pattern != null) {
				// Baseline for showBarPosition, which applies only the difference between each new
				// pre-offset and the last one applied.
				mLastPreOffset = mDragPattern.getNoteProvider().getPreOffset();
			}
		}
		private void showBarPosition(int mousex) {
			// Get beat under mouse.
			float beat = GuiSettings.me().calcPixelToBeat(mousex);
 			int newbar_x = 0;
			Track metrack = mParent.getMusicEngineTrack();
			// Returns NULL for end-possition of the track.
			NoteProvider provaftermouse = metrack.getNoteProviderFromPos(beat);
			NoteProvider provbehindmouse = null;
			// Get pattern BEHIND this position.
			if (provaftermouse != null) {
				metrack.moveToNoteProvider(provaftermouse);
				provbehindmouse = metrack.getNextNoteProvider();
			}
			// Set pattern position depending on move-state (MOVE or PAUSE).
			if (GuiPattern.MoveType_t.PAUSE == mMoveState) {
				// We need to limit to the grid size we have.
				float valuerounding = 0.5F / mGridsPerBar;
				// Calculate beats per logical gridsteps.
				int stepbeat = (int)((beat + valuerounding) * mGridsPerBar);
				// Example: 4 grids per bar and beat 1.3 give a rounding of 0.125, (1.425 * 4) =
				// 5.7 truncated to 5, and 5 * 0.125 * 2 = 1.25.
				beat = (stepbeat * valuerounding) * 2.0f;
				// Calculate the start position dependent of the pattern position.
				NoteProvider moveprov = mDragPattern.getNoteProvider();
				int patternidx = getGuiPatternIdxFromMETrack(moveprov);
				float posbeat = getOffset(patternidx);
				// The pattern can only be delayed; it is never pulled before the slot given by the
				// lengths of the patterns ahead of it, so the pre-offset stays at or above 0.
				if (beat < posbeat) beat = posbeat;
				newbar_x = GuiSettings.me().calcBeatToPixel(beat) - GuiSettings.me().getGridSpaceWidth();
				// Change the pattern's preoffset.
				float origpreoffs = beat - posbeat;
				if (mLastPreOffset != origpreoffs) {
					float preoffsdelta = 0;
					preoffsdelta = origpreoffs - mLastPreOffset;
					// Adapt the prov behind the moved pattern.
					if (provbehindmouse != null) {
						float behindpreoffs = provbehindmouse.getPreOffset();
						// Example: a pre-offset growing from 0 to 0.5 takes 0.5 from a following
						// pre-offset of 1, leaving 0.5; results below 0 are clamped to 0.
						behindpreoffs -= preoffsdelta;
						if (behindpreoffs < 0) behindpreoffs = 0;
						provbehindmouse.setPreOffset(behindpreoffs);
					}
					moveprov.setPreOffset(origpreoffs);
                    // The engine is updated only when the pre-offset actually changed, not on
                    // every drag-over.
                    MusicEngineAccess.me().update();
					mLastPreOffset = origpreoffs;
				}
			}
			if (GuiPattern.MoveType_t.MOVE == mMoveState) {
				// A null provider, past the track's end, maps to the last pattern index.
				int patternidx = getGuiPatternIdxFromMETrack(provaftermouse);
				// If the mouse pointer is after the middle of the prov then take the next one as reference.
				float getposmiddle = getOffset(patternidx) + (getLength(patternidx) + getPreOffset(patternidx))/2F;
				// Example: two patterns of length 4 with no pre-offset and the mouse at beat 3:
				// the middle of pattern 0 is 2, so index 1 is chosen and the bar goes to beat 4.
				if (beat > getposmiddle)  patternidx++;
				newbar_x = GuiSettings.me().calcBeatToPixel(getOffset(patternidx)) - GuiSettings.me().getGridSpaceWidth();
				if (newbar_x < 0) newbar_x = 0;
				// Find out the new stepbehind value.
				float stepbehindbeat = getOffset(patternidx+1);
				// getOffset returns -1 only for an index beyond the pattern count; in that case no
				// provider is behind.
				if (stepbehindbeat>=0) {
					mNoteProvBehind = metrack.getNoteProviderFromPos(stepbehindbeat);
				}
				else {
					mNoteProvBehind = null;
				}
			}
			// Set the bar.
            mBarMove.Location = new System.Drawing.Point(newbar_x, 0);
		}
		private int getGuiPatternIdxFromMETrack(NoteProvider prov) {
			if (prov != null) {
				for (int i=0; i<mPatternTable.Count; i++) {
					GuiPattern gpattern = (GuiPattern)mPatternTable[i];
					// Matches by provider id; a null or unmatched provider gives the last index,
					// which is -1 for an empty table.
					if (gpattern.getNoteProvider().getId() == prov.getId()) {
						return i;
					}
				}
			}
			return mPatternTable.Count-1;
		}
		private float getPreOffset(int idx) {
			if (idx>=0 && idx<=mPatternTable.Count) {
				GuiPattern gpattern = (GuiPattern)mPatternTable[idx];
				return gpattern.getPreOffset();
			} else {
				return 0;
			}
		}
		private float getLength(int idx) {
			if (idx>=0 && idx<=mPatternTable.Count) {
				GuiPattern gpattern = (GuiPattern)mPatternTable[idx];
				return gpattern.getLength();
			} else {
				return 0;
			}
		}
		/// <summary>
		/// Sums the lengths of all patterns before idx; idx equal to the count gives the total
		/// length, and idx beyond it gives -1.
		/// </summary>
		private float getOffset(int idx) {
			if (idx>mPatternTable.Count) {
				return -1;
			} else {
				float offset = 0;
				for (int i=0; i<idx; i++) {
					GuiPattern gpattern = (GuiPattern)mPatternTable[i];
					offset += gpattern.getLength();
				}
				return offset;
			}
		}
		private void onClick(object sender, EventArgs e) {
			new GuiEventSelectTrack( this  ).Send();
		}
		private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
		}
		private void OnDragLeave(object sender, System.EventArgs e) {
            mBarMove.Hide();
        }
		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
            mBarMove.Hide();
			// The drop reports the provider recorded by the most recent MOVE positioning, which
			// may be null.
			new GuiEventDragDropPattern(sender, GuiEventDragDropPattern.Type_t.END, getNoteProvBehind(), GuiPattern.MoveType_t.UNKNOWN).Send();
		}
		private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			if (e.Data.GetDataPresent(typeof(GuiPattern))  || e.Data.GetDataPresent(typeof(GuiPatternSelectPanel)) ) {
				// In PAUSE mode this returns early unless the dragged pattern's getParent() is
				// this panel.
				if (GuiPattern.MoveType_t.PAUSE == mMoveState && mDragPattern.getParent()!=this) return;
				e.Effect = DragDropEffects.Move;
				mBarMove.Show();
				// Child patterns send their drag events here too, and drag coordinates are in
				// screen space, so converting to this panel's client space works whichever control
				// raised the event.
				Point windowpoint = PointToClient(new Point(e.X,e.Y));
				showBarPosition(windowpoint.X);
			}
			else {
				e.Effect = DragDropEffects.None;
			}
		}
	}
}
