using System.Windows.Forms;

namespace dradevex.gui
{
	/// <summary>
	/// Tree whose nodes lie on its parent's background: TreeViewWithPaint lays the tree over what
	/// this paints.
	/// </summary>
	public class TreeViewTransparent : TreeViewWithPaint
	{
		public TreeViewTransparent()
		{
			Paint += new PaintEventHandler(OnPaintBackground);
		}

		private void OnPaintBackground(object sender, PaintEventArgs e)
		{
			DrawHelper.bgFromObject(this, e.Graphics);
		}
	}
}
