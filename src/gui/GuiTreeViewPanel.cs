/*
 * Rounded panel with an inner panel holding the two sort radio buttons and a borderless tree view
 * below it that fills the rest. Derived panels fill the protected tree view and react to the
 * buttons. The layout is redone on each resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace dradevex.gui
{
	//
	// funktionality of GuiInstrSelectPanel
	//
	public class GuiTreeViewPanel : RoundPanel
	{
		// internal data
		private Panel    mPanel;
		protected TreeView mTreeView;
		protected RadioButton mRadioSortAlphabetic;
		protected RadioButton mRadioSortCategory;

		// constructor
		public GuiTreeViewPanel()
		{
			InitializeComponent();
			// alignElements needs mPanel's position and size, which InitializeComponent has just
			// set.
			alignElements();

			// Alpha 0 makes the radio-button panel fully transparent.
			mPanel.BackColor = Color.FromArgb(0,0,0,0);
			mTreeView.BorderStyle = BorderStyle.None;

			mTreeView.FullRowSelect = true;
			
			// The selection stays highlighted when the tree loses focus.
			mTreeView.HideSelection = false;
		}

		// paint event handler
		private void Panel_Paint(object sender, PaintEventArgs e)
		{
			DrawHelper.bgFromObject(this,e.Graphics);
		}

		// initialize layout of panel and its components
		private void InitializeComponent()
		{
			mPanel = new Panel();
			mTreeView = new TreeViewTransparent();

			mRadioSortAlphabetic = new RadioButton();
			mRadioSortAlphabetic.Text = "Alphabetic";

			mRadioSortCategory = new RadioButton();
			mRadioSortCategory.Text = "Category";

			Controls.Add(mPanel);
			mPanel.Controls.Add(mRadioSortCategory);
			mPanel.Controls.Add(mRadioSortAlphabetic);			
			Controls.Add(mTreeView);

			mRadioSortCategory.Checked = true;

			// rearrange panel
			int border = 8;
			mRadioSortCategory.Location = new Point( border, border);
			mRadioSortAlphabetic.Location = new Point((mRadioSortCategory.Width) + border,border);
			int height_radios = mRadioSortAlphabetic.Height;
			
			mPanel.Location = new Point(5,30);
			mPanel.Size = new Size(ClientRectangle.Width,height_radios + 2 * border);
		}

		// window size changed event handler
		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged (e);
			alignElements();

		}

		// align elements correctly to panel size
		public void alignElements()
		{
			// The tree starts right below the radio panel, e.g. radio height 24 gives panel height
			// 40 and tree y 70, with 5 px side margins and 10 px at the bottom.
			mTreeView.Location = new Point(5,mPanel.Location.Y+mPanel.Height);
			mTreeView.Size = new Size(ClientRectangle.Width-10,ClientRectangle.Height-mTreeView.Location.Y-10);
			Invalidate();
		}
	}
}
