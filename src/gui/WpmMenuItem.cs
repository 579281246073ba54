/*
 * Draws a menu item itself. OnMeasureItem sizes it from its text in the system menu font, and
 * OnDrawItem paints the background, a 16-pixel icon and the text into that space.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	/// <summary>
	/// Menu item showing its icon left of the text, the checked icon while Checked.
	/// </summary>
	public class WpmMenuItem : MenuItem
	{
		private Icon mIcon;
		private Icon mIconChecked;

		/// <summary>
		/// It is static, so every item measures and draws with the same font object, read once for
		/// the type.
		/// </summary>
		private static Font mFont = SystemInformation.MenuFont;

		public WpmMenuItem(string text, EventHandler onClick, Icon icon, Icon icon_checked) : base(text, onClick)
		{
			mIcon        = icon;
			mIconChecked = icon_checked;
			OwnerDraw    = true;
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			Size size = e.Graphics.MeasureString(Text, mFont).ToSize();
			// The 24 pixels left of the text hold the icon, plus 4 of margin. A 60 by 13 pixel
			// text gives an item of 88 by 20.
			e.ItemWidth  = size.Width + 28;
			e.ItemHeight = Math.Max(size.Height, 16) + 4;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			bool selected = (e.State & DrawItemState.Selected) != 0;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, e.Bounds);

			Icon icon = (Checked && mIconChecked != null) ? mIconChecked : mIcon;
			if (icon != null)
				e.Graphics.DrawIcon(icon, new Rectangle(e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - 16) / 2, 16, 16));

			Brush text = !Enabled ? SystemBrushes.GrayText : (selected ? SystemBrushes.HighlightText : SystemBrushes.MenuText);
			e.Graphics.DrawString(Text, mFont, text, e.Bounds.X + 24, e.Bounds.Y + 2);
		}
	}
}
