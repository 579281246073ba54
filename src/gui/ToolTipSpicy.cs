using System.Windows.Forms;

namespace dradevex.gui
{
	/// <summary>
	/// Sets a control's tooltip. All controls share one ToolTip, so a new text replaces the old one.
	/// </summary>
	public class ToolTipSpicy
	{
		private static ToolTip mToolTip = new ToolTip();

		public ToolTipSpicy(Control control, string text)
		{
			mToolTip.ShowAlways = true;
			mToolTip.SetToolTip(control, text);
		}
	}
}
