/*
 * A modal dialog that lists strings and reports which one was picked. Ok stays disabled until a
 * selection is made. Ok stores the list's selected index, while Cancel, or closing the window
 * another way, leaves -1. The static getSelectedIndex shows the dialog with a caption and returns
 * that index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
  public class MultiChoice : System.Windows.Forms.Form
  {
    private Button mOkButton;
    private Button mCancelButton;
    private ListBox mList;

    private int mSelectedIndex;

    public MultiChoice( string[] items )
    {
      mSelectedIndex=-1;

      Size= new Size(320,240);
      StartPosition = FormStartPosition.CenterParent;

      mList = new ListBox();
      mList.SelectedValueChanged += new EventHandler(this.ListBox_SelectedValueChanged);
      for(int k=0; k<items.Length; k++)
        mList.Items.Add(items[k]);
      Controls.Add(mList);

      mOkButton = new Button();
      mOkButton.Enabled = false;
      mOkButton.Text = "Ok";
      mOkButton.Click += new EventHandler(this.OkButtonClick);
      Controls.Add(mOkButton);
      mCancelButton = new Button();
      mCancelButton.Text = "Cancel";
      mCancelButton.Click+=new EventHandler(this.CancelButtonClick);
      Controls.Add(mCancelButton);

      alignElements();
    }

    /// <summary>
    /// Places Ok in the bottom-right corner with a 10-pixel margin, Cancel one Ok-width plus 10
    /// further left, and the list above them. For example, a client width of 300 with 75-wide
    /// buttons puts Ok at x=215 and Cancel at x=130. The null checks cover calls from OnSizeChanged
    /// while the constructor sets Size, before the controls exist.
    /// </summary>
    private void alignElements()
    {
      if(mOkButton!=null)
        mOkButton.Location = 
          new Point(
          ClientRectangle.Width - mOkButton.Width - 10,
          ClientRectangle.Height - mOkButton.Height - 10);
      if(mCancelButton!=null)
        mCancelButton.Location = new Point(
          mOkButton.Location.X - mOkButton.Width - 10,
          ClientRectangle.Height - mCancelButton.Height- 10);
      if(mList!=null)
      {
        mList.Location = new Point(0,0);
        mList.Size = new Size(ClientSize.Width, mOkButton.Location.Y - 10);
      }
    }

    private void ListBox_SelectedValueChanged(object sender, EventArgs e)
    {
      mOkButton.Enabled = true;
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged (e);

      alignElements();
    }

    public int getSelectedIndex()
    {
      return(mSelectedIndex);
    }


    public static int getSelectedIndex(string label, string[] values)
    {
      MultiChoice mc=new MultiChoice(values);
      mc.Text = label;

      mc.ShowDialog();
      mc.Dispose();

      return(mc.getSelectedIndex());
    }

    private void OkButtonClick(object sender, EventArgs e)
    {
      mSelectedIndex = mList.SelectedIndex;
      Close();      
    }

    private void CancelButtonClick(object sender, EventArgs e)
    {
      mSelectedIndex = -1;
      Close();      
    }
  }
}
