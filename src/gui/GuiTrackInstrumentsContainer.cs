/*
 * Holds the instrument headers of all tracks as child controls, so a track's index is its position
 * in Controls. It grows to fit each added track and keeps at most one child selected. Click
 * selection is handed up, by index, to the parent GuiTrackContainer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class GuiTrackInstrumentsContainer : Panel
	{
		private void InitializeComponent()
		{
			this.BackColor = Color.FromArgb(80, 80, 80);
			Paint += new PaintEventHandler(Panel_Paint);
		}
		private void Panel_Paint(object sender, PaintEventArgs e) {
			DrawHelper.bgFromObject(this, e.Graphics);
		}
		public GuiTrackInstrumentsContainer()
		{
			InitializeComponent();
		}
		public void addTrack(GuiTrackInstrument track_instrument)
		{
			Controls.Add(track_instrument);
			// Extend the client size to at least show everything.
			Point pos_data = track_instrument.Location;
			Size size_data = track_instrument.Size;
			int end_x = pos_data.X + size_data.Width;
			int end_y = pos_data.Y + size_data.Height;
			// Size only grows: at 100 by 50, a track ending at (120, 40) gives a size of 120 by
			// 50.
			if (Size.Width >= end_x && Size.Height >= end_y) {
				return;
			}
			int width = System.Math.Max(Size.Width, end_x);
			int height = System.Math.Max(Size.Height, end_y);
			Size = new Size(width, height);
		}

		public int getNumTracks()
		{
			return Controls.Count;
		}

		public void selectTrackUp(GuiTrackInstrument track) {
			getParent().selectTrack(getTrackIdx(track));
		}
		public void selectTrack(int idx_selected)
		{
			// An index outside Controls throws from the collection's indexer.
			GuiTrackInstrument track = (GuiTrackInstrument)Controls[idx_selected];
			// Every child is cast to GuiTrackInstrument, so no other kind of control may be added
			// here.
			foreach (GuiTrackInstrument ctrl in Controls) {
				if (ctrl == track) {
					ctrl.setSelection(true);
				} else {
					ctrl.setSelection(false);
				}
			}
		}
		public void selectTrack(GuiTrackInstrument track) {
			foreach (GuiTrackInstrument ctrl in Controls) {
				if (ctrl == track) {
					ctrl.setSelection(true);
				} else {
					ctrl.setSelection(false);
				}
			}
		}

		public int getSelectedTrackIdx() {
			foreach (GuiTrackInstrument ctrl in Controls) {
				if (ctrl.isSelected()) {
					return Controls.IndexOf(ctrl);
				}
			}
			// Returns -1 when nothing is selected; otherwise the first selected child wins.
			return -1;
		}
		public int getTrackIdx(GuiTrackInstrument track) {
			foreach (GuiTrackInstrument ctrl in Controls) {
				if (ctrl==track) {
					return Controls.IndexOf(ctrl);
				}
			}
			return -1;
		}
		public GuiTrackInstrument getSelectedTrack() {
			int selected_idx = getSelectedTrackIdx();
			if (selected_idx != -1) {
				return (GuiTrackInstrument)Controls[selected_idx];
			}
			return null;
		}
		public void removeElement(int idx)
		{
			GuiTrackInstrument trackinstr = (GuiTrackInstrument)Controls[idx];
			Controls.Remove(trackinstr);
			trackinstr.Dispose();
		}
		public void destroyAll()
		{
			int numtracks = getNumTracks();
			for (int i=0; i<numtracks; i++) {
				// Always takes index 0, because disposing a child removes it from Controls and
				// moves the next child to the front.
				GuiTrackInstrument t = (GuiTrackInstrument)Controls[0];
				t.Dispose();
			}
		}
		private GuiTrackContainer getParent() {
			return (GuiTrackContainer)Parent;
		}
	}
}
