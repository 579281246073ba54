/*
 * Control that shows one note provider on a track as an image, sized and placed from its beat
 * length, pre-offset and offset through the grid settings. setNoteProvider caches the name, length
 * and pre-offset and redraws, but size and location change only when resize is called. A left
 * press arms a drag, and the next mouse move sends a drag-begin event and starts DoDragDrop with
 * the control itself as data. Delete, copy and paste go through the command stack, and delete and
 * paste reach the owning track two parent levels up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using dradevex.music;
using dradevex.util;

namespace dradevex.gui
{
	public class GuiPattern : PictureBox, IStandardOperations
	{
		public enum MoveType_t { UNKNOWN = 0, MOVE, PAUSE, SPEED};

		private NoteProvider mNoteProvider;
		private string       mStrName;
		private float        mLength;
		private float        mPreOffset;
		private float        mOffset;
		/// <summary>
		/// Read once when the control is built, so later changes to the setting do not affect
		/// existing patterns.
		/// </summary>
		private float        mGridsPerBar = GuiSettings.me().getGridsPerBar();
		private MoveType_t   mMoveState;
		private bool         mDragDropPossible = false;
		/// <summary>
		/// Kept across resetImage() calls so a plain redraw keeps the current highlight state.
		/// </summary>
		private bool         mHighLight = false;

		public GuiPattern(NoteProvider prov)
		{
			InitializeComponent();
			AllowDrop    = true;
			ContextMenu  = new GuiPatternContextMenu(this);
			BorderStyle  = BorderStyle.None;
			SizeMode     = PictureBoxSizeMode.Normal;

			setNoteProvider(prov);
		}

		public string getName() 
		{
			return mStrName; 
		}

		public void setNoteProvider(NoteProvider prov)
		{
			mNoteProvider = prov;
			
			mStrName = prov.getName();
			new ToolTipSpicy(this, mStrName);

			mLength    = prov.getLength();
			mPreOffset = prov.getPreOffset();

			// The offset goes back to zero on every provider change; setOffsLength must be called
			// again before resize to restore placement.
			mOffset    = 0;

			resetImage();
		}

		protected override void OnMouseDown(MouseEventArgs e) 
		{
			if (e.Button == MouseButtons.Right && this.ContextMenu != null)
				this.ContextMenu.Show(this, new Point(e.X, e.Y));

			base.OnMouseDown(e);
		}

		public void delete() 
		{
			// getParent() returns null unless the control sits in a GuiTrackPattern, so delete and
			// paste need that placement to reach the track.
			GuiTrack track = this.getParent().getParent();
			CGuiCommandStack.me().execute(new CCmdDeletePattern(track.getMusicEngineTrack(), mNoteProvider));
		}

		public void properties() 
		{
			GuiPropertyPanel.Show(mNoteProvider);
		}

		public void copy() 
		{
			CGuiCommandStack.me().execute(new CCmdCopy(getNoteProvider()));
		}

		public void paste() 
		{
			GuiTrack track = this.getParent().getParent();
			CGuiCommandStack.me().execute(new CCmdPasteNoteProvider(track.getMusicEngineTrack(), null));
		}

		public void cut() 
		{
			// Copy runs first so the copy command captures the provider before the delete command
			// removes it from the track.
			copy();
			delete();
		}

		private void InitializeComponent()
		{
			this.DragEnter += new DragEventHandler(this.OnDragEnter);
			this.DragLeave += new EventHandler(this.OnDragLeave);
			this.DragDrop  += new DragEventHandler(this.OnDragDrop);
			this.DragOver  += new DragEventHandler(this.OnDragOver);
			this.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.MouseUp   += new MouseEventHandler(this.OnMouseUp);
			this.MouseMove += new MouseEventHandler(this.OnMouseMove);
			this.Click     += new EventHandler (this.OnMouseClick);
		}

		public GuiTrackPattern getParent()
		{
			if (this.Parent is GuiTrackPattern)
				return (GuiTrackPattern) this.Parent;

			return null;
		}

		public Image getImage()
		{
			return this.Image;
		}

		public float getLength()
		{
			return mLength;
		}

		public float getPreOffset()
		{
			return mPreOffset;
		}

		public void setOffsLength(float offs_beats)
		{
			mOffset = offs_beats;
		}
		
		public int getNumPixelSize()
		{
			// Width covers only the visible part, length minus pre-offset; for length 4 and
			// pre-offset 1 the size is asked for 3.
			return GuiSettings.me().getPatternSize(mLength - mPreOffset);
		}

		public int getNumPixelOffs()
		{
			int gridWidth   = GuiSettings.me().getGridWidth();
			int gridSpace   = GuiSettings.me().getGridSpaceWidth();

			// With grid width 30, spacing 3, 4 grids per bar, offset 2 and pre-offset 0.5: 33 ×
			// 2.5 × 4 = 330 pixels; the cast drops any fraction.
			float numPxOffs = (gridWidth + gridSpace) * (mOffset + mPreOffset) * mGridsPerBar;

			return (int) numPxOffs;
		}

		public NoteProvider getNoteProvider()
		{
			return mNoteProvider;
		}

		public void resize()
		{
			int gridHeight  = GuiSettings.me().getGridHeight();
			// Height is one grid row; x comes from the offset and y stays 0 inside the parent.
			this.Size       = new Size (getNumPixelSize(), gridHeight);
			this.Location   = new Point(getNumPixelOffs(), 0);
		}

		public void renew() 
		{
			// A renew always clears the highlight, unlike highlight(true).
			resetImage(false);
		}

		public void highlight(bool high) 
		{
			resetImage(high); 
		}

		private void resetImage(bool highlight)
		{
			mHighLight = highlight;
			resetImage();
		}

		private void resetImage()
		{
			float realLength = mLength - mPreOffset;

			this.Image = GuiStyleManager.mePattern().getPatternImage(mStrName, realLength, mHighLight);
		}

		private void calcMoveState(MouseEventArgs e)
		{
			// Pointer positions right of mPreOffset plus the pre-selection offset select MOVE with
			// the default cursor; others select PAUSE with a split cursor. The state travels with
			// the drag-begin event.
			if (e.X > mPreOffset + GuiSettings.me().getPreSelOffset())
			{
				mMoveState = MoveType_t.MOVE;
				this.Cursor = Cursors.Default;
			}
			else 
			{
				mMoveState = MoveType_t.PAUSE;
				this.Cursor = Cursors.VSplit;
			}
		}

		///////////////////////////////////////////////////////////////////
		// Event-Handler //////////////////////////////////////////////////
		///////////////////////////////////////////////////////////////////

		private void OnDragDrop(object sender, DragEventArgs e)
		{
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
		}

		private void OnDragLeave(object sender, System.EventArgs e)
		{
			(new GuiEventSelectTrack(this)).Send();
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			// Move is offered only for data holding a GuiPattern or a GuiPatternSelectPanel, the
			// two objects that the DoDragDrop calls in these controls pass.
			if (e.Data.GetDataPresent(typeof(GuiPattern)) ||
				e.Data.GetDataPresent(typeof(GuiPatternSelectPanel)))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				mDragDropPossible = true;
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			calcMoveState(e);

			if (mDragDropPossible)
			{
				// The flag is cleared before DoDragDrop, which runs until the drop ends, so one
				// press starts at most one drag.
				mDragDropPossible = false;

				this.highlight(true);
				(new GuiEventDragDropPattern(this, GuiEventDragDropPattern.Type_t.BEGIN, null, mMoveState)).Send();

				this.DoDragDrop(this, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll);
			}	
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			(new GuiEventSelectTrack(this)).Send();
			// Release disarms the drag, so moves without a fresh left press start nothing.
			mDragDropPossible = false;
		}

		private void OnMouseClick(object sender, EventArgs e)
		{
			// Each click flips the highlight and redraws the image.
			highlight(!mHighLight);
		}
	}
}
