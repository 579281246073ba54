using System;
using System.Drawing;
using System.Windows.Forms;
using dradevex.music;

namespace dradevex.gui
{
	/// <summary>
	/// Vertical list of pattern lanes beside GuiTrackInstrumentsContainer, its mirror. A track's
	/// index is its position in Controls, so every child must be a GuiTrackPattern.
	/// </summary>
	public class GuiTrackPatternContainer : Panel
	{
		public GuiTrackPatternContainer()
		{
			Paint += new PaintEventHandler(Panel_Paint);
		}
		private void Panel_Paint(object sender, PaintEventArgs e) {
			DrawHelper.bgFromObject(this, e.Graphics);
		}
		public void addTrack(GuiTrackPattern track_pattern)
		{
			Controls.Add(track_pattern);
			// The container only grows to fit the new lane; it never shrinks here.
			int width = Math.Max(Size.Width, track_pattern.Right);
			int height = Math.Max(Size.Height, track_pattern.Bottom);
			Size = new Size(width, height);
		}
		public GuiTrackPattern getTrack(int idx)
		{
			return (GuiTrackPattern)Controls[idx];
		}
		public int getTrackIdx(GuiTrackPattern track)
		{
			return Controls.IndexOf(track);
		}
		public void selectTrack(int idx_selected)
		{
			for (int i = 0; i < Controls.Count; i++) {
				getTrack(i).setSelection(i == idx_selected);
			}
		}
		public void addPatternToSelectedTrack(NoteProvider prov)
		{
			foreach (GuiTrackPattern track in Controls) {
				if (track.isSelected()) {
					CGuiCommandStack.me().execute(new CCmdInsertPattern(track.getParent().getMusicEngineTrack(), prov, null));
				}
			}
		}
		public void deleteAllPatternsInTrack(int idx)
		{
			getTrack(idx).deleteAllPatterns();
		}
		/// <summary>
		/// After a zoom: new grid tiles for the lanes' backgrounds, and blocks at the new width.
		/// </summary>
		public void resizeAll()
		{
			GuiStyleManager.mePattern().recreateTrackGridImages();
			foreach (GuiTrackPattern track in Controls) {
				track.setSelection(track.isSelected());
				track.resizeAll();
			}
		}
		public void removeElement(int idx)
		{
			GuiTrackPattern track = getTrack(idx);
			Controls.Remove(track);
			track.Dispose();
		}
		public void destroyAll()
		{
			// Disposing a child removes it from Controls, so index 0 is always the next lane.
			while (Controls.Count > 0) {
				Controls[0].Dispose();
			}
		}
	}
}
