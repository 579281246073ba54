/*
 * A transparent panel that lays out image buttons left to right and reports each click with the
 * button's index.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace dradevex.gui
{
///  <summary>
///  GUI-Section abbilden
///  </summary>
public class GuiButtonBar: System.Windows.Forms.Panel
{
	/// <summary>
	/// Total button width and tallest height, recomputed on every add. The width is also the x
	/// position for the next button.
	/// </summary>
	int mSizeW = 0;
	int mSizeH = 0;
	public GuiButtonBar()
	{
		this.InitializeComponent();
		this.BackColor= Color.FromArgb(0,0,0,0);
	}
	private void InitializeComponent()
	{
		this.Visible = true;
	}
	
	public void addButton(String str_image)
	{
		// The index is the control count before adding, so buttons are numbered 0, 1, 2 in the
		// order they are added.
		GuiButtonOwnerDraw label = new GuiButtonOwnerDraw(str_image, this.Controls.Count);
		label.Location = new Point(mSizeW,0);
		label.MouseUp += new MouseEventHandler(Button_OnMouseUp);
		this.Controls.Add(label);
		calcSize();
		this.Size = new Size(mSizeW,mSizeH);
	}
public delegate void GuiButtonBarClickEventHandler(GuiButtonOwnerDraw btn, int nr);
	public event GuiButtonBarClickEventHandler ButtonClick;

	private void Button_OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		int nr = ((GuiButtonOwnerDraw)sender).mButtonNr;
    ButtonClick((GuiButtonOwnerDraw)sender,nr);
	}
	public void alignElements() {
	}
	/// <summary>
	/// For example, buttons 20 and 30 wide and 16 and 24 high give a bar of 50 by 24.
	/// </summary>
	private void calcSize() {
		int sizeW=0;		  
		int sizeH=0;		  
		for(int i=0; i<this.Controls.Count; i++) {
			GuiButtonOwnerDraw btn=(GuiButtonOwnerDraw)(this.Controls[i]);
			sizeW+=btn.Size.Width;
			if(btn.Size.Height>sizeH)sizeH=btn.Size.Height;
		}
		mSizeW=sizeW;
		mSizeH=sizeH;
	}
	
	
  
}
}
