using System.Windows.Forms;
using System.Drawing;

namespace dradevex.gui
{
///  <summary>
///  GUI-Section abbilden
///  </summary>
public class GuiButtonOwnerDraw: Panel
{
public int mButtonNr;
	Point mOffset_normal 	= new Point(0,0);
	/// <summary>
	/// While pressed, the image is drawn one pixel to the left to look pushed.
	/// </summary>
	Point mOffset_press 	= new Point(-1,0);
	Point mOffset					= new Point(0,0);
	
	/// <summary>
	/// A button of the bar showing the image str_image in its own size; nr is what the bar reports
	/// when it is clicked.
	/// </summary>
	public GuiButtonOwnerDraw(string str_image, int nr)
	{
		InitializeComponent();
		mButtonNr = nr;
		this.BackgroundImage = dradevex.util.ImageManager.me().GetImage(str_image);
		this.Size = this.BackgroundImage.Size;
	}

	private void InitializeComponent()
	{
		this.Visible = true;
	}
	
	public void alignElements() {
	}
	/// <summary>
	/// Press and release only swap the draw offset and repaint; the click itself is reported by the
	/// bar.
	/// </summary>
	protected override void OnMouseDown(MouseEventArgs e)                       
  {           
    base.OnMouseDown(e);                                 
    mOffset=mOffset_press;
    Invalidate();
	} 
	protected override void OnMouseUp(MouseEventArgs e)                       
  {           
    base.OnMouseUp(e);                                 
    mOffset=mOffset_normal;
    Invalidate();
	} 
  
  /// <summary>
  /// Without a background image nothing is painted at all.
  /// </summary>
  protected override void OnPaint(PaintEventArgs e) {
  	if(this.BackgroundImage!=null) {
	    DrawHelper.bgFromObject(this,e.Graphics);
	    e.Graphics.DrawImage(this.BackgroundImage,mOffset);
	  }
  }
  
}
}
