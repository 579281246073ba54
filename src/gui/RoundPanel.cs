/*
 * Panel that paints its own frame: a black rounded caption bar 27 px high showing Text, and a
 * gray-outlined rounded client area from y 28 down. The background is either copied from behind
 * the panel or, when BgFromParent is false, copied everywhere except the caption and bottom
 * corners, which are then filled with BackColor. WM_PAINT sets mPaint, which OnPaint reads and
 * clears.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace dradevex.gui
{
	// rounded corner panel control
	public class RoundPanel : Panel
	{
		// data
		private static int     CAPTION_RADIUS = 10;
		private static int     CLIENT_AREA_RADIUS = CAPTION_RADIUS;
		private static Font    mCaptionFont = new Font("Arial",12,FontStyle.Bold);
		private static int     mBorder_x = 5;
		/// <summary>
		/// The child starts 38 px down, below the caption bar.
		/// </summary>
		private static int     mBorder_top = 38;  // below captionText area
		private static int     mBorder_bottom = 5;

		private Control			mChild = null;
		/// <summary>
		/// True copies the whole background from behind the panel; false fills the client area with
		/// BackColor.
		/// </summary>
		public  bool				BgFromParent = true;

		private bool				mPaint = false;

		// constructor
		public RoundPanel() 
		{
		}

		// constructor containing only one object
		public RoundPanel(Control child)
		{
			mChild = child;
			mChild.Location = new Point(mBorder_x,mBorder_top);
			Controls.Add(mChild);

			if (mChild != null)
			{
				// Sized from the client rectangle at construction and anchored on all sides, so it
				// keeps the 5 px side borders and the 38/5 top and bottom borders when the panel
				// resizes.
				mChild.Width = ClientRectangle.Width-2*mBorder_x;
				mChild.Height= ClientRectangle.Height-mBorder_top-mBorder_bottom;
				mChild.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right| AnchorStyles.Bottom;
			}
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case Win32Msg.WM_ERASEBKGND: break;  
				case Win32Msg.WM_PAINT: 
					mPaint=true;
					break;
			}

			base.WndProc(ref m);
		}

		// draw caption of panel
		private void drawCaption(Graphics gr,Rectangle rect)
		{
			int r = CAPTION_RADIUS;
			// The radius is at most half the height: the 27 px caption keeps r = 10, while a 15 px
			// rectangle gives r = 7.
			if (2*r>rect.Height)
				r=rect.Height/2;
			
			GraphicsEx.fillRoundedRectangle(gr,Brushes.Black,rect,r);
			gr.DrawString(Text, mCaptionFont, Brushes.White, new Point(10,4));
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			SmoothingMode sm = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Excluded are the top 40 px strip and the two 10 x 10 bottom corners, which the
			// rounded shapes cover.
			if (!BgFromParent)
			{
				// regions not to pain from Parents background 
				Rectangle[] excluded_regions  = { new Rectangle(0,0,ClientRectangle.Width,40), 
														  new Rectangle(	0,
																			ClientRectangle.Height-CLIENT_AREA_RADIUS,
																			CLIENT_AREA_RADIUS,
																			CLIENT_AREA_RADIUS),
														  new Rectangle(	ClientRectangle.Width-CLIENT_AREA_RADIUS, 
																			ClientRectangle.Height-CLIENT_AREA_RADIUS, 
																			CLIENT_AREA_RADIUS,
																			CLIENT_AREA_RADIUS)};
			
				DrawHelper.bgFromObject(this,e.Graphics,excluded_regions);

				// draw client area
				SolidBrush client_brush = new SolidBrush(BackColor);
				// Starting at x = -1 with width +1 spans -1 to the right edge.
				GraphicsEx.fillRoundedRectangle(
					e.Graphics,
					client_brush,
					new Rectangle(-1,28,ClientRectangle.Width+1,ClientRectangle.Height-28),
					CLIENT_AREA_RADIUS);
				client_brush.Dispose();
			}
			else DrawHelper.bgFromObject(this,e.Graphics);

			// The outline uses the same rectangle and radius as the filled client area.
			GraphicsEx.drawRoundedRectangle(
				e.Graphics,
				Pens.Gray,
				new Rectangle(ClientRectangle.X - 1, ClientRectangle.Y + 28, ClientRectangle.Width + 1, ClientRectangle.Height - 28),
				CLIENT_AREA_RADIUS);

			// draw captionText and  -area
			drawCaption(e.Graphics,new Rectangle(ClientRectangle.X,ClientRectangle.Y,ClientRectangle.Width,27));
			// The previous smoothing mode is restored so later drawing with this Graphics is not
			// affected.
			e.Graphics.SmoothingMode = sm;
		}

		protected override void OnPaint(PaintEventArgs e)  
		{

			if  (!mPaint) return;
			mPaint = false;
			SmoothingMode sm = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.SmoothingMode = sm;
		}
	}
}
