using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace dradevex.gui
{
    public class GraphicsEx
    {

        /// <summary>
        /// Builds four quarter arcs joined by straight edges. The shape is inset from rectE by half
        /// the pen width plus one pixel, so a wide stroke stays inside the rectangle.
        /// </summary>
        public static GraphicsPath getRoundedRectanglePath(Rectangle rectE, int radiusE, float pen_widthE)
        {

            // Math.Round rounds halves to even. Pen width 3 gives Round(1.5)+1 = 3, and pen width
            // 5 gives Round(2.5)+1 = 3.
            int half_pen_widthE = (int)Math.Round(pen_widthE / 2.0f)+1;

            // Each corner arc sits in a square whose side is twice the radius.
            int l2 = radiusE * 2;

            Rectangle rect = new Rectangle(rectE.X + half_pen_widthE, rectE.Y + half_pen_widthE, rectE.Width - 2 * half_pen_widthE, rectE.Height - 2*half_pen_widthE);

            GraphicsPath path = new GraphicsPath();

            // top left corner
            Rectangle r = new Rectangle(rect.X, rect.Y, l2, l2);
            path.AddArc(r, 180, 90);

            // top line
            path.AddLine(new Point(rect.X + radiusE, rect.Y), new Point(rect.Right - radiusE, rect.Y));

            // top right corner
            r = new Rectangle(rect.Right - l2, rect.Y, l2, l2);
            path.AddArc(r, 270, 90);

            // right line
            path.AddLine(new Point(rect.Right, rect.Y + radiusE), new Point(rect.Right, rect.Bottom - radiusE));

            // bottom right corner
            r = new Rectangle(rect.Right - l2, rect.Bottom - l2, l2, l2);
            path.AddArc(r, 0, 90);

            // bottom line
            path.AddLine(new Point(rect.Right - radiusE, rect.Bottom), new Point(rect.X + radiusE, rect.Bottom));

            // bottom left corner
            r = new Rectangle(rect.X, rect.Bottom - l2, l2, l2);
            path.AddArc(r, 90, 90);

            // left line
            path.AddLine(new Point(rect.X, rect.Bottom - radiusE), new Point(rect.X, rect.Y + radiusE));   
        
            return path;
        }


        public static void drawRoundedRectangle(Graphics gr, Pen pen, Rectangle rect, int radius)
        {
            GraphicsPath path;

            path = getRoundedRectanglePath(rect, radius, pen.Width);


            LinearGradientBrush lb;
            lb = new LinearGradientBrush(path.GetBounds(), Color.Red, Color.Blue, LinearGradientMode.Vertical);


            gr.DrawPath(pen, path);
            lb.Dispose();
            path.Dispose();
        }

        public static void fillRoundedRectangle(Graphics gr, Brush brush, Rectangle rect, int radius)
        {
            GraphicsPath path;

            // A width of 0 still insets by one pixel, since Round(0)+1 = 1.
            path = getRoundedRectanglePath(rect, radius, 0);

            gr.FillPath(brush, path);
            path.Dispose();
        }


    }
}
