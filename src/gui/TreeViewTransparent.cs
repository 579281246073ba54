using System.Windows.Forms;

namespace dradevex.gui
{
	/// <summary>
	/// Tree whose nodes lie on its parent's background, painted before the nodes are drawn.
	/// </summary>
	public class TreeViewTransparent : TreeViewWithPaint
	{
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			DrawHelper.bgFromObject(this, e.Graphics);
		}
	}
}
