using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	/// <summary>
	/// Paints what lies behind a control, which makes controls with rounded or open parts look
	/// transparent.
	/// </summary>
	public class DrawHelper
	{
		/// <summary>
		/// Fills the control with the background of its nearest ancestor that has one: its image,
		/// tiled as a panel tiles it, else its opaque colour.
		/// </summary>
		public static void bgFromObject(Control control, Graphics graphics)
		{
			bgFromObject(control, graphics, new Rectangle[] { control.ClientRectangle });
		}

		/// <summary>
		/// The same, but only inside the given rectangles.
		/// </summary>
		public static void bgFromObject(Control control, Graphics graphics, Rectangle[] rects)
		{
			Point offset = control.Location;
			Control parent = control.Parent;
			while (parent != null && parent.BackgroundImage == null && parent.BackColor.A < 255)
			{
				offset.Offset(parent.Location);
				parent = parent.Parent;
			}
			if (parent == null)
				return;

			Brush brush;
			if (parent.BackgroundImage != null)
			{
				TextureBrush texture = new TextureBrush(parent.BackgroundImage);
				texture.TranslateTransform(-offset.X, -offset.Y);
				brush = texture;
			}
			else
				brush = new SolidBrush(parent.BackColor);

			foreach (Rectangle rect in rects)
				graphics.FillRectangle(brush, rect);
			brush.Dispose();
		}
	}
}
