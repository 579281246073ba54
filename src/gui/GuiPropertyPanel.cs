/*
 * Shows a modal dialog that edits music objects in property grids inside a command-stack
 * transaction. Show opens the transaction and blocks in ShowDialog. Ok commits and updates the
 * engine, Cancel rolls back, and closing the window any other way rolls back through the Closed
 * handler. A single object gets one grid; an array gets one tab per object, titled by filling
 * variables from that object. alignElements pins the buttons to the lower right and stretches the
 * grid or tab control above them on every resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using dradevex;
using dradevex.music;

namespace dradevex.gui
{
	public class GuiPropertyPanel : TorteToForm
	{
		/// <summary>
		/// The one control alignElements stretches: the lone grid, or the tab control when objects
		/// are given. It stays null for an empty array passed to the array constructor.
		/// </summary>
		private Control mResizeObject;
		private Button mBtnOk;
		private Button mBtnCancel;

		private void formClosed(object sender, EventArgs e)
		{ // beim beenden Transaktion wieder zurückrollen, wenn notwendig
			// Covers closing the window without using either button, such as from the title bar.
			if( CGuiCommandStack.me().isInTransaction() ) CGuiCommandStack.me().cancelTransaction();
		}	

		private void init(ObjectTitlePair_t[] objects)
		{
			// Setting the size raises OnSizeChanged before the buttons exist, which is why
			// alignElements returns early while mBtnCancel is null.
			this.Width = 300;
			this.Height = 400;

			this.MinimizeBox = false;
			this.Closed += new EventHandler(formClosed);

			// The single-object constructor passes an empty array, so no tabs are built and the
			// grid it already added stays the resize target.
			if(objects.Length > 0 ) {
				// tab control
				TabControl tc = new TabControl();
				tc.Width = this.ClientSize.Width;
				mResizeObject = tc;
				
				for(int i = 0; i < objects.Length; i++) {
					dradevex.music.Object obj = objects[i].mObj;
					string t = replaceVariables(obj, objects[i].mTitle);
					
					TabPage tb = new TabPage();
					tb.Text = t;

					PropertyGrid pg = new PropertyGrid();
					pg.SelectedObject = new Object2ObjectAdapter(obj);
					pg.PropertySort = PropertySort.Alphabetical;
					pg.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
					pg.Width = tb.ClientSize.Width;
					pg.Height = tb.ClientSize.Height;

					tb.Controls.Add(pg);
					tc.Controls.Add(tb);
				}
				this.Controls.Add(tc);
			}

			// Ok Button: auf neuen Wert setzen und Dialog beenden
			mBtnOk = new Button();
			mBtnCancel = new Button();

			mBtnOk.Text	= Properties.inst().getLocalString("ok");
			mBtnOk.Click += new EventHandler(BtnOk_Click);

			// Cancel Button: auf alten Wert setzen und Dialog beenden
			mBtnCancel.Text	= Properties.inst().getLocalString("cancel");
			mBtnCancel.Click += new EventHandler(BtnCancel_Click);

			this.Controls.Add(mBtnOk);
			this.Controls.Add(mBtnCancel);
		}

		public GuiPropertyPanel(dradevex.music.Object obj)
		{
			this.Text = Properties.inst().getLocalString("properties") + ": " + obj.getName();
		
			PropertyGrid pg = new PropertyGrid();
			pg.SelectedObject = new Object2ObjectAdapter(obj);
			pg.PropertySort = PropertySort.Alphabetical;

			this.Controls.Add(pg);
			mResizeObject = pg;
			
			init(new ObjectTitlePair_t[0]);

			alignElements();
		}

		public GuiPropertyPanel(ObjectTitlePair_t[] obj)
		{
			this.Text = Properties.inst().getLocalString("properties");
			init(obj);
			alignElements();
		}
	
		public void alignElements()
		{
			if( mBtnCancel == null) return;

			// With a 280×360 client area and 75×23 buttons, Cancel lands at (195,327), Ok at
			// (110,327), and the resized control gets 280×317.
			int offset = 10;
			mBtnCancel.Location = new Point(this.ClientRectangle.Width - mBtnCancel.Width - offset, this.ClientRectangle.Height - mBtnCancel.Height - offset);
			mBtnOk.Location		 = new Point(mBtnCancel.Location.X - mBtnCancel.Width - offset, mBtnCancel.Location.Y);

            // An empty list of objects leaves only the buttons to place.
            if (mResizeObject == null) return;
            mResizeObject.Width	= this.ClientRectangle.Width;
            mResizeObject.Height = mBtnCancel.Location.Y - offset;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			alignElements();
		}
	
    
		// GuiProperties will nach bestimmten Variablen fragen -> Abhängig vom Object muss
        // evt. ein String ersetzt werden.
		private static string getVariableByName(object ctx, string variable_name)
		{	
            dradevex.music.Object obj = (dradevex.music.Object)ctx;
			// Only "id" is handled specially, and in any case, so "ID" and "Id" both yield the
			// object's id. Every other name is looked up as a property in lower case.
			string name = variable_name.ToLower();
			
			if(name == "id") return Convert.ToString(obj.getId());
			else return obj.getPropertyS(name);
		}

		private static string replaceVariables(dradevex.music.Object obj, string val)
		{
			return StringHelper.replaceVariables(obj, val, new StringHelper.delegateGetVariable(getVariableByName));
		}

		//----------------------------------------------------------------------------
		// statics
		//----------------------------------------------------------------------------
		public static void Show(dradevex.music.Object obj)
		{
			// The transaction is opened before the dialog exists, so commands run while it is
			// shown fall inside it.
			CGuiCommandStack.me().beginTransaction();
			GuiPropertyPanel gpd = new GuiPropertyPanel(obj);
			gpd.ShowDialog();
			gpd.Dispose();
		}

		public static void Show(ObjectTitlePair_t[] obj)
		{
			CGuiCommandStack.me().beginTransaction();
			GuiPropertyPanel gpd = new GuiPropertyPanel(obj);
			gpd.ShowDialog();
			gpd.Dispose();
		}
 
		private void BtnOk_Click(object sender, EventArgs e) {
			// Commit comes before Close, whose Closed handler cancels any transaction still open.
			CGuiCommandStack.me().commitTransaction();
			this.Close();
			MusicEngineAccess.me().update();
		}

		private void BtnCancel_Click(object sender, EventArgs e) {
			CGuiCommandStack.me().cancelTransaction();
			this.Close();	
		}
	}
}
