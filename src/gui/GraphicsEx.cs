using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace dradevex.gui
{
    public class GraphicsEx
    {

        /// <summary>
        /// Builds four quarter arcs joined by straight edges. The shape is inset from outer by half
        /// the pen width plus one pixel, so a wide stroke stays inside the rectangle.
        /// </summary>
        public static GraphicsPath getRoundedRectanglePath(Rectangle outer, int radius, float pen_width)
        {

            // Math.Round rounds halves to even. Pen width 3 gives Round(1.5)+1 = 3, and pen width
            // 5 gives Round(2.5)+1 = 3.
            int half_pen_width = (int)Math.Round(pen_width / 2.0f)+1;

            // Each corner arc sits in a square whose side is twice the radius.
            int diameter = radius * 2;

            Rectangle rect = new Rectangle(outer.X + half_pen_width, outer.Y + half_pen_width, outer.Width - 2 * half_pen_width, outer.Height - 2*half_pen_width);

            GraphicsPath path = new GraphicsPath();

            // top left corner
            Rectangle r = new Rectangle(rect.X, rect.Y, diameter, diameter);
            path.AddArc(r, 180, 90);

            // top line
            path.AddLine(new Point(rect.X + radius, rect.Y), new Point(rect.Right - radius, rect.Y));

            // top right corner
            r = new Rectangle(rect.Right - diameter, rect.Y, diameter, diameter);
            path.AddArc(r, 270, 90);

            // right line
            path.AddLine(new Point(rect.Right, rect.Y + radius), new Point(rect.Right, rect.Bottom - radius));

            // bottom right corner
            r = new Rectangle(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter);
            path.AddArc(r, 0, 90);

            // bottom line
            path.AddLine(new Point(rect.Right - radius, rect.Bottom), new Point(rect.X + radius, rect.Bottom));

            // bottom left corner
            r = new Rectangle(rect.X, rect.Bottom - diameter, diameter, diameter);
            path.AddArc(r, 90, 90);

            // left line
            path.AddLine(new Point(rect.X, rect.Bottom - radius), new Point(rect.X, rect.Y + radius));   
        
            return path;
        }


        public static void drawRoundedRectangle(Graphics gr, Pen pen, Rectangle rect, int radius)
        {
            GraphicsPath path;

            path = getRoundedRectanglePath(rect, radius, pen.Width);


            gr.DrawPath(pen, path);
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
