/*
 * A form that, when given a logo, splits its client area into a fixed strip showing the image on
 * the left or top and a container panel filling the rest. Controls, ClientSize, ClientRectangle
 * and BackColor are hidden with new, so code holding a LogoForm reference places children in the
 * container and measures it. Code holding a plain Form reference still reaches the base members.
 * With a null logo, the form behaves as an ordinary Form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace dradevex.gui
{
	public class LogoForm : Form
	{
    public enum eAlign {
      LEFT,
      TOP
    }

      protected Panel mPanel = null;
      protected Panel mContainer = null;
      protected PictureBox mLogobox = null;
      /// <summary>
      /// True when no logo was given; every redirected member then falls through to the base form.
      /// </summary>
      protected bool mNormalMode = true;

      protected eAlign mMode = eAlign.LEFT;

    public LogoForm(Image logo, eAlign align)
    {
        System.Console.WriteLine("S0 " + this);

        if(logo!=null)
        {

            mNormalMode = false;
            mMode = align;

            System.Console.WriteLine("S1 " + this + " mNormalMode " + mNormalMode);

            // first form resize then place coontols

			ClientSize = logo.Size;
            WindowState = FormWindowState.Normal;

            mPanel = new Panel();
            mLogobox = new PictureBox();
            mLogobox.Image = logo;
            mLogobox.Size = mLogobox.Image.Size;
            mLogobox.Location = new Point(0,0);
           
            mPanel.Size = new Size(mLogobox.Image.Size.Width, mLogobox.Image.Size.Height);
            mPanel.Controls.Add(mLogobox);

            mContainer = new Panel();

            // For TOP with a 200x50 logo, the client area, and the panel at the top, are both
            // 200x50, and the container is 200x0 at (0,50). Enlarging the client area to 400x300
            // later makes the container 400x250, while the anchor stretches the panel's width.
            if(align==eAlign.TOP)
            {
                mPanel.Size = new Size(base.ClientSize.Width,  mLogobox.Image.Size.Height);
                mContainer.Location = new Point(0, mPanel.Height);
                mContainer.Size = new Size(base.ClientSize.Width, base.ClientSize.Height - mPanel.Height);
                mPanel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            }
            else if(align==eAlign.LEFT)
            {
                mPanel.Size = new Size(mLogobox.Image.Size.Width, base.ClientSize.Height);
                mContainer.Location = new Point(mPanel.Width, 0);
                mContainer.Size = new Size(base.ClientSize.Width - mPanel.Width, base.ClientSize.Height);
                mPanel.Anchor = AnchorStyles.Bottom |  AnchorStyles.Left | AnchorStyles.Top;
            }
           
           
            base.Controls.Add(mPanel);
            base.Controls.Add(mContainer);

            adjustSize();

        }

    }

    public new Control.ControlCollection Controls
    {
        get
        {
            if(mNormalMode)
                return base.Controls;
            else
                return mContainer.Controls;
        }
    }

    public new Rectangle ClientRectangle
    {
        get
        {
            if(!mNormalMode)
                return mContainer.ClientRectangle;
            else
                return base.ClientRectangle;
        }
    }

    /// <summary>
    /// Reading gives the container's size in logo mode, but writing always sets the whole form's
    /// client area, logo strip included.
    /// </summary>
    public new Size ClientSize 
    { 
        get
        {
            if(!mNormalMode)
                return mContainer.ClientSize;
            else
                return base.ClientSize;
        }
        set
        {
            base.ClientSize = value;
        }
    }

    public new Color BackColor
    {
        get
        {
            if(!mNormalMode)
                return mContainer.BackColor;
            else
                return base.BackColor;
        }
        set
        {
            // Colors the container, the panel and the picture box so the strip matches; the base
            // form's own color is left unchanged.
            if(!mNormalMode)
            {
                mContainer.BackColor = value;
                mPanel.BackColor = value;
                mLogobox.BackColor = value;
            }
            else
                base.BackColor = value;
        }
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged (e);

      adjustSize();
    }

    private void adjustSize()
    {
        
        // The null check matters because setting ClientSize in the constructor raises
        // OnSizeChanged before the panels exist.
        if(mPanel!=null && mContainer!=null)
            if(mMode == eAlign.TOP)
                mContainer.Size = new Size(base.ClientSize.Width, base.ClientSize.Height - mPanel.Height);
            else if(mMode == eAlign.LEFT)
                mContainer.Size = new Size(base.ClientSize.Width - mPanel.Width, base.ClientSize.Height);

    }
	}
}
