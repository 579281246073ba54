/*
 * A tree view that paints through two off-screen bitmaps. On WM_PAINT the control's own rendering
 * goes into the first bitmap through WM_PRINTCLIENT. Paint handlers draw on the second bitmap,
 * which was cleared to white. The first bitmap is then laid over the second with pure white made
 * transparent, and the result is copied to the window. OnResize reallocates both bitmaps to the
 * control's size, and WM_PAINT calls it first when none exist yet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	[System.ComponentModel.DesignerAttribute("System.Windows.Forms.Design.TreeViewDesigner, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[System.ComponentModel.DefaultPropertyAttribute("Nodes")]
	[System.ComponentModel.DefaultEventAttribute("AfterSelect")]
	public class TreeViewWithPaint : TreeViewNoScrollbar
	{
		/// <summary>
		/// Redeclares the inherited Paint event so the designer lists it, and forwards handlers to
		/// the base event.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
		new public event System.Windows.Forms.PaintEventHandler Paint
		{
			add	{base.Paint+=value;}
			remove	{base.Paint-=value;}
		}

		/// <summary>
		/// Receives the tree view's own drawing.
		/// </summary>
		private Bitmap	mInternalBitmap = null;
		private Graphics mInternalGraphics = null;

		/// <summary>
		/// Composition target: handler output, then the tree's drawing on top, copied to the
		/// screen.
		/// </summary>
		private Bitmap	mInternalBitmap2 = null;
		private Graphics mInternalGraphics2 = null;

		void DisposeInternal()
		{
			if (mInternalGraphics != null) mInternalGraphics.Dispose();
			if (mInternalBitmap != null) mInternalBitmap.Dispose();
			if (mInternalGraphics2 != null) mInternalGraphics2.Dispose();
			if (mInternalBitmap2 != null) mInternalBitmap2.Dispose();
		}

		protected override void Dispose(bool disposing) 
		{ 
			if (disposing)
				DisposeInternal();
		
			base.Dispose(disposing);
		}

		protected override void OnResize(EventArgs e)
		{
			// Reallocates only when there is no bitmap yet or the size changed, and skips zero
			// width or height, which Bitmap does not accept.
			if (mInternalBitmap == null || mInternalBitmap.Width != Width || mInternalBitmap.Height != Height)
			{
				if (Width != 0 && Height != 0)
				{
					DisposeInternal();

					mInternalBitmap = new Bitmap(Width, Height);
					mInternalGraphics = Graphics.FromImage(mInternalBitmap);

					// White fill lets empty areas become transparent under the color key.
					mInternalGraphics.FillRectangle(Brushes.White, 0, 0, Width, Height);

					mInternalBitmap2 = new Bitmap(Width, Height);
					mInternalGraphics2 = Graphics.FromImage(mInternalBitmap2);

					mInternalGraphics2.FillRectangle(Brushes.White, 0, 0, Width, Height);
				}
			}
		}

		protected override void WndProc(ref Message message)
		{
			switch(message.Msg) 
			{	
				case (int) Win32.Msgs.WM_ERASEBKGND:
				{
					// Background erasing is swallowed so the window is not cleared before the
					// buffered image covers it.
					return;
				}
				case (int) Win32.Msgs.WM_PAINT:
				{
					if (mInternalGraphics == null)
						OnResize(EventArgs.Empty);
				
					Win32.RECT rc = new Win32.RECT();
					// With no update region, painting is skipped and base.WndProc handles the
					// message.
					if (Win32.GetUpdateRect(message.HWnd, ref rc, false) == 0)
						break;
	
					Win32.PAINTSTRUCT ps = new Win32.PAINTSTRUCT();
					IntPtr hdc = Win32.BeginPaint(message.HWnd, ref ps);
					Graphics gOriginal = Graphics.FromHdc(hdc);

					try
					{
						mInternalGraphics2.FillRectangle(Brushes.White, 0, 0, mInternalBitmap.Width, mInternalBitmap.Height);
						IntPtr hdcBmp = mInternalGraphics.GetHdc();
						Message m = Message.Create(Handle, (int)Win32.Msgs.WM_PRINTCLIENT, hdcBmp, IntPtr.Zero);
						this.DefWndProc(ref m);
						mInternalGraphics.ReleaseHdc(hdcBmp);
						// Handlers receive the update rectangle but draw on the composition
						// bitmap, not the screen.
						this.OnPaint(new PaintEventArgs(mInternalGraphics2, Rectangle.FromLTRB(rc.left, rc.top, rc.right, rc.bottom)));

						Point[] pts = new Point[]
						{
							new Point(0, 0),
							new Point(mInternalBitmap.Width, 0),
							new Point(0, mInternalBitmap.Height)
						};
						System.Drawing.Imaging.ImageAttributes imageAttr = new System.Drawing.Imaging.ImageAttributes();
						// Key range white to white: only pure white pixels of the tree's drawing
						// become transparent, so handler output shows through its background.
						imageAttr.SetColorKey(Color.FromArgb(0xff, 0xff, 0xff), Color.FromArgb(0xff, 0xff, 0xff));
						mInternalGraphics2.DrawImage(mInternalBitmap, pts, new Rectangle(0, 0, mInternalBitmap.Width, mInternalBitmap.Height), GraphicsUnit.Pixel, imageAttr);
						imageAttr.Dispose();

						gOriginal.DrawImage(mInternalBitmap2, 0, 0);
					}
					finally
					{
						if (gOriginal != null) gOriginal.Dispose();
					}
					Win32.EndPaint(message.HWnd, ref ps);

					// Returning skips base.WndProc, so default painting cannot draw over the
					// composed image.
					return;
				}
			}
			base.WndProc(ref message);
		}
	}
}
