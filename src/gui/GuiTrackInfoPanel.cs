/*
 * Shows a begin marker and an end marker above the track area and turns their beat positions into
 * start and end offsets for the engine's player. Mouse and drag events from the panel and from
 * both markers go to the same handlers. A left press toggles whether the range is used; moving
 * while pressed puts the begin marker at the pointer and starts a drag; dragging over moves the
 * end marker; the drop sends the range to the player. While the range is off, both markers show
 * gray images and both player offsets are 0.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class GuiTrackInfoPanel : Panel
	{
		private GuiTrackInfoBar mBarBegin = new GuiTrackInfoBar();
		private GuiTrackInfoBar mBarEnd = new GuiTrackInfoBar();
		private const int INFOPANEL_SIZE = 64;
		private Image           mImgBegin;
		private Image			mImgBeginGray;
		private Image           mImgEnd;
		private Image			mImgEndGray;
		private bool            mEnabledPlayOffset = true;
		private bool			mDragDropPossible = false;
		private MouseEventArgs  mLastMouseDownArgs = null;

		public GuiTrackInfoPanel()
		{
			mImgBegin = dradevex.util.ImageManager.me().GetImage("bar_begin.png");
			mImgEnd = dradevex.util.ImageManager.me().GetImage("bar_end.png");
			mImgBeginGray = dradevex.util.ImageManager.me().getGrayImage(mImgBegin);
			mImgEndGray = dradevex.util.ImageManager.me().getGrayImage(mImgEnd);
			mBarBegin.Image = mImgBegin;
			mBarEnd.Image = mImgEnd;
			mBarBegin.Size = new Size(mBarBegin.Image.Width, mBarBegin.Image.Height);
			mBarEnd.Size = new Size(mBarEnd.Image.Width, mBarEnd.Image.Height);
			MouseDown += new MouseEventHandler(OnMouseDown);
			MouseUp += new MouseEventHandler(OnMouseUp);
			MouseMove += new MouseEventHandler(OnMouseMove);
			DragDrop += new DragEventHandler(OnDragDrop);
			DragOver += new DragEventHandler(OnDragOver);
			mBarBegin.MouseDown += new MouseEventHandler(OnMouseDown);
			mBarBegin.MouseMove += new MouseEventHandler(OnMouseMove);
			mBarBegin.MouseUp += new MouseEventHandler(OnMouseUp);
 			mBarBegin.DragDrop += new DragEventHandler(OnDragDrop);
			mBarBegin.DragOver += new DragEventHandler(OnDragOver);
			mBarEnd.MouseDown += new MouseEventHandler(OnMouseDown);
			mBarEnd.MouseMove += new MouseEventHandler(OnMouseMove);
			mBarEnd.MouseUp += new MouseEventHandler(OnMouseUp);
 			mBarEnd.DragDrop += new DragEventHandler(OnDragDrop);
			mBarEnd.DragOver += new DragEventHandler(OnDragOver);
			Controls.Add(mBarBegin);
			Controls.Add(mBarEnd);
			// End is placed before begin because each call clamps against the other marker's
			// current beats; with end already at 4, begin at 0 stays below it.
			setBarPos(mBarEnd, 4);
			setBarPos(mBarBegin, 0);
			AllowDrop = true;
			// Starts with the range off, so the markers are grayed and the player offsets are
			// zero.
			setEnableOffset(false);
		}
		public void updateLocations()
		{
			int pix_pos = GuiSettings.me().calcBeatToPixel(mBarBegin.getBeats());
			mBarBegin.Location = new System.Drawing.Point(pix_pos - 16 + GuiSettings.me().getGridSpaceWidth()/2, 0);
			pix_pos = GuiSettings.me().calcBeatToPixel(mBarEnd.getBeats());
			mBarEnd.Location = new System.Drawing.Point(pix_pos - 16 + GuiSettings.me().getGridSpaceWidth()/2, 0);
		}
		private void setBarPos(GuiTrackInfoBar infobar, float beats)
		{
			// Take into account gridsize.
			int grid_steps = (int)((beats+0.125F) * 4);
			// Example: beats 1.3 gives (1.3 + 0.125) * 4 = 5.7, truncated to 5 steps; with 4 grids
			// per bar the value becomes 1.25.
			float grids_per_bar = GuiSettings.me().getGridsPerBar();
			float wert = grid_steps/grids_per_bar;
			// Keeps begin at least a quarter below end, and end at least a quarter above begin, so
			// the range cannot collapse or invert.
			if (infobar == mBarBegin) {
				if (wert>=mBarEnd.getBeats()) wert = mBarEnd.getBeats() - 1/4F;
			} else {
				if (wert<=mBarBegin.getBeats()) wert = mBarBegin.getBeats() + 1/4F;
			}
			infobar.setBeats(wert);
			int pos_x = GuiSettings.me().calcBeatToPixel(wert);
			infobar.Location = new System.Drawing.Point(pos_x - 16 + GuiSettings.me().getGridSpaceWidth()/2, 0);
		}
		private uint getPlayerOffset(float beats)
		{
			float bpm = MusicEngineAccess.me().engine().getBpm();
			// Example: 2 beats at 120 bpm gives 240000 * 2 / 120 = 4000.
			uint playeroffset = (uint)((240000*beats)/bpm);
			return playeroffset;
		}
		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			mDragDropPossible = false;
			setPlayerOffsets();
		}
		private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			e.Effect = DragDropEffects.Move;
			setEnableOffset(true);
			// Drag coordinates are in screen space, so they are converted to this panel's client
			// space whichever control raised the event.
			Point pt = PointToClient(new Point(e.X,e.Y));
			float mousex = GuiSettings.me().calcPixelToBeat(pt.X);
			setBarPos(mBarEnd, mousex);
		}
		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				// A plain click only toggles the range; a move that follows turns it on again
				// before dragging.
				setEnableOffset(!mEnabledPlayOffset);
				// Store mouse down data for mouse-move check...
				mDragDropPossible = true;
				mLastMouseDownArgs = e;
			}
		}
		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (mLastMouseDownArgs!=null) {
				// When the mouse hasn't moved then return...
				if(mLastMouseDownArgs.X==e.X && mLastMouseDownArgs.Y==e.Y) return;
			}
			if (mDragDropPossible) {
				setEnableOffset(true);
				// Set begin of range on current mouse position, taken in this panel's coordinates
				// when the move comes from a marker.
				float mousex = GuiSettings.me().calcPixelToBeat(PointToClient(((Control)sender).PointToScreen(e.Location)).X);
				setBarPos(mBarBegin, mousex);
				// Cleared before the drag starts so later moves cannot reposition the begin
				// marker; DoDragDrop returns only when the drag ends.
				mDragDropPossible = false;
				DoDragDrop(this, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Scroll);
			}
		}
		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				mDragDropPossible = false;
			}
		}
		private void setEnableOffset(bool enable) {
			// The images change only when the state actually changes, but the player offsets are
			// rewritten on every call.
			if (enable != mEnabledPlayOffset) {
				if (enable == true) {
					mBarBegin.Image = mImgBegin;
					mBarEnd.Image = mImgEnd;
				}
				else {
					mBarBegin.Image = mImgBeginGray;
					mBarEnd.Image = mImgEndGray;
				}
			}
			mEnabledPlayOffset = enable;
			setPlayerOffsets();
		}
		public void setPlayerOffsets() {
			// Does nothing while no engine access instance exists.
			if (MusicEngineAccess.me() != null) {
				if (mEnabledPlayOffset == true) {
					float begin = mBarBegin.getBeats();
					float end = mBarEnd.getBeats();
					MusicEngineAccess.me().engine().Player.setPlayStartoffset(getPlayerOffset(begin));
					MusicEngineAccess.me().engine().Player.setPlayEndoffset(getPlayerOffset(end));
				}
				else {
					MusicEngineAccess.me().engine().Player.setPlayStartoffset(0);
					MusicEngineAccess.me().engine().Player.setPlayEndoffset(0);
				}
			}
		}
	}
}
