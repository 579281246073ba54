/*
 * Draws one track's instrument header as a rounded light panel with a gray strip on the right. The
 * instrument name is right-aligned against that strip, and a GuiInstrVolumeBox is sized to the
 * panel's height. The header links the GUI track and its engine track: changing the instrument
 * updates both, and the standard operations delete, properties and paste act through the engine
 * track. A click selects the track through the parent container, a mouse press opens a context
 * menu, and dropping an instrument selection panel onto it sends a drop-end event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using dradevex.music;
using dradevex.util;

namespace dradevex.gui
{
	public class GuiTrackInstrument : Panel, IStandardOperations
	{
		private GuiTrack         mParent;
		private GuiInstrVolumeBox mVolumeBox = null;
		private bool             mSelected = false;
		private InstrumentMoniker mInstrument = null;
        private Pen              mOutlinePen = new Pen(Color.Gray, 1);
        private Brush            mBrush = new SolidBrush(Color.FromArgb(240, 240, 240));
        private Brush            mBrushRight = Brushes.LightGray; 
        private Brush            mTextBrush = new SolidBrush(Color.FromArgb(40, 40, 40));
        private Font             mTextFont = new Font("Arial", 8);

        public GuiTrackInstrument(GuiTrack parent, InstrumentMoniker instrument)
		{
			mParent = parent;
			Paint += new PaintEventHandler(Instrument_Paint);
			mInstrument = instrument;
			InitializeComponent();
			// Must follow the assignment of mParent, because the volume box's constructor already
			// reaches the engine track through getGuiTrack().
			mVolumeBox = new GuiInstrVolumeBox(this);
			Controls.Add(mVolumeBox);
			DragDrop += new DragEventHandler(OnDragDrop);
			DragOver += new DragEventHandler(OnDragOver);
			DragEnter += new DragEventHandler(OnDragEnter);
			DragLeave += new EventHandler(OnDragLeave);
			AllowDrop = true;
			alignElements();
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.BackColor = Color.FromArgb(0, 0, 0, 0);
			Click += new EventHandler(onClick);
			this.ResumeLayout(false);
		}
		private void Instrument_Paint(object sender, PaintEventArgs e)
		{
			Graphics dc = e.Graphics;
			if (sender is Control) {
				Control c = (Control)sender;
				// Reduce aliasing.
				SmoothingMode oldsmoothmode = e.Graphics.SmoothingMode;
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                GraphicsEx.fillRoundedRectangle(dc, mBrush, c.ClientRectangle, 7);
				// Fill right part gray.
                GraphicsEx.fillRoundedRectangle(dc, mBrushRight, new Rectangle(ClientRectangle.X + ClientRectangle.Width - 33, ClientRectangle.Y, 33, ClientRectangle.Height), 7);
				// Square off the left edge of the gray part.
                dc.FillRectangle(mBrushRight, new Rectangle(ClientRectangle.X + ClientRectangle.Width - 33, ClientRectangle.Y+1, 15, ClientRectangle.Height-2));
                GraphicsEx.drawRoundedRectangle(dc, mOutlinePen, c.ClientRectangle, 7);
                // Example: a width of 200 and a text width of 60 put the text at x = 200 - 60 - 33
                // = 107, so it ends at the strip's left edge.
                SizeF textsize = dc.MeasureString(mInstrument.getName(), mTextFont );
				int y = (int)((ClientRectangle.Height - textsize.Height)/2);
				int x = (int)(ClientRectangle.Width - textsize.Width) - 33;
                dc.DrawString(mInstrument.getName(), mTextFont, mTextBrush, new PointF(x, y));
				// Restores the previous smoothing mode so later painting with the same Graphics is
				// unaffected.
				e.Graphics.SmoothingMode = oldsmoothmode;
			}
		}
		protected override void Dispose(bool disposing)
		{
			// mBrushRight is a system brush and is not disposed.
			if (disposing) {
				mOutlinePen.Dispose();
				mBrush.Dispose();
				mTextBrush.Dispose();
				mTextFont.Dispose();
			}
			base.Dispose(disposing);
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Layout is skipped while hidden; the constructor calls alignElements once on its own.
			if ( Visible) {
				alignElements();
			}
		}
		public void alignElements()
		{
			int clientw = ClientRectangle.Width;
			int clienth = ClientRectangle.Height;
			int gridsize_x = GuiSettings.me().getGridSpaceWidth();
			int gridsize_y = GuiSettings.me().getGridSpaceHeight();

			// Volume image
			int volimg_size = clientw / 8;
			if (volimg_size<0) volimg_size = 1;
			int volimg_x = clientw - volimg_size - gridsize_x/2;
			int volimg_y = gridsize_y/2;
			mVolumeBox.Size = new System.Drawing.Size(volimg_size, volimg_size);
			mVolumeBox.Location = new System.Drawing.Point(volimg_x, volimg_y);
            // The final size and location are taken from the height and replace the width-based
            // values set just above: a height of 40 gives a 28 by 28 box at (width - 34, 6).
            int vol_distance = 6;
            int vol_img_size = ClientRectangle.Height - vol_distance * 2;
			mVolumeBox.Size = new System.Drawing.Size(vol_img_size, vol_img_size);
            mVolumeBox.Location = new System.Drawing.Point(ClientRectangle.Width - vol_img_size - vol_distance, vol_distance);
        }
		
		/// <summary>
		/// Any mouse button opens the context menu at the pointer position.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			(new GuiContextMenu(this)).Show(this, new Point(e.X, e.Y));
		}
		public void setInstrument(InstrumentMoniker instrument)
		{
			mInstrument = instrument;
			Track metrack = mParent.getMusicEngineTrack();
			// The instrument reaches the engine track only when one exists, but the stored moniker
			// and the repaint happen in either case.
			if (metrack != null) {
				metrack.setInstrument(instrument);
			}
			Invalidate();
		}
		public void setSelection(bool selected)
		{
			mSelected = selected;
		}

		/// <summary>
		/// Sets the selection flags within the container directly, while onClick goes up by index
		/// to GuiTrackContainer.
		/// </summary>
		public void select() { getParent().selectTrack(this); }
		public bool isSelected() { return mSelected; }
		public GuiTrack getGuiTrack() { return mParent; }

		private GuiTrackInstrumentsContainer getParent() {
			// The cast assumes this panel sits directly inside a GuiTrackInstrumentsContainer.
			return (GuiTrackInstrumentsContainer)Parent;
		}
		private void onClick(object sender, EventArgs e) {
			getParent().selectTrackUp(this);
		}
		private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
		}
		private void OnDragLeave(object sender, System.EventArgs e) {
		}

		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			// Every drop sends the end event with no payload; OnDragOver decides which data is
			// accepted.
			new GuiEventDragDropInstr(this, GuiEventDragDropInstr.Type_t.END, null).Send();
		}
		private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			// Only data that carries a GuiInstrSelectPanel is accepted, as a move.
			if (e.Data.GetDataPresent(typeof(GuiInstrSelectPanel))) {
				e.Effect = DragDropEffects.Move;
			}
			else {
				e.Effect = DragDropEffects.None;
			}
		}
		// Commands for IStandardOperation
		public void delete() {
			// Selects this track first so deleteTrackSelected acts on it.
			getParent().selectTrackUp(this);
			GuiComposer.deleteTrackSelected();
		}
		public void properties() {
			// Assumes the engine track exists; tracks are numbered from 1 in the title, so mIdx 0
			// shows as "Track 1".
			Track metrack = mParent.getMusicEngineTrack();
			ObjectTitlePair_t[] list = new ObjectTitlePair_t[2];
			list[0] = new ObjectTitlePair_t(metrack.getInstrumentVoice(), "Instrument: {refname}");
			list[1] = new ObjectTitlePair_t(metrack, "Track " + Convert.ToString(mParent.mIdx + 1));
			GuiPropertyPanel.Show(list);
		}
		public void copy() {
		}
		public void paste() {
			CGuiCommandStack.me().execute(new CCmdPasteNoteProvider(mParent.getMusicEngineTrack(), null));
		}
		public void cut() {
		}
	}
}
