/*
 * Main window, which takes its icon from the logo32.png image.
 */
using System.Drawing;
using System.Windows.Forms;
using dradevex.util;

namespace dradevex.gui
{
///  <summary>
///  Dies ist die Hauptform
///  </summary>
public class TorteToForm: System.Windows.Forms.Form
{
	 
	public TorteToForm()
	{
		Bitmap bm= new Bitmap(ImageManager.getImageFolder("logo32.png"));
		Icon icon=  Icon.FromHandle(bm.GetHicon());
		// The bitmap is released once its icon handle has been created.
		bm.Dispose();
		this.Icon = icon;
	}
}
}
