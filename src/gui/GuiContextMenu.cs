/*
 * Context menu that is rebuilt on every popup: OnPopup clears the items and calls the virtual
 * fillItems, which derived menus override to add their own entries before calling the base
 * version. Undo and redo go to the global command stack; cut, copy, paste, delete and properties
 * are forwarded to the target's standard operations.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using dradevex.util;

namespace dradevex.gui
{
	//
	// generic context menu which contains a standard set of operations
	// to manage a gui control:
	// Undo
	// Redo
	// ---------
	// Properties
	//
	internal class GuiContextMenu : ContextMenu
	{
		/// <summary>
		/// Receiver of the edit and properties actions, set once in the constructor.
		/// </summary>
		private IStandardOperations mTarget;

		public GuiContextMenu(IStandardOperations target)
		{
			mTarget = target;
		}

		// add Item called by derived classes
		public WpmMenuItem addItem(
			 string value_name,
			 EventHandler onClick,
			 string icon_name,string icon_name_checked,
			 bool   enabled)
		{
			// Icons are loaded only for non-null names, so passing null leaves that icon null.
			Icon icon = null;
			Icon icon_checked = null;
			if (icon_name != null)         icon = ImageManager.me().GetIcon(icon_name);
			if (icon_name_checked != null) icon_checked = ImageManager.me().GetIcon(icon_name_checked);

			WpmMenuItem item = new WpmMenuItem(value_name,onClick,icon,icon_checked);
			item.Enabled=enabled;
			// The item is appended and also returned, so callers can set properties such as
			// Checked afterwards.
			MenuItems.Add(item);
			return item;
		}

		/// <summary>
		/// Overload for items that have no separate checked icon.
		/// </summary>
		public WpmMenuItem addItem(
			string value_name,
			EventHandler onClick,
			string icon_name,
			bool   enabled)
		{
			return addItem(value_name,onClick,icon_name,null,enabled);
		}
	

		private void OnDelete(Object sender, EventArgs e)
		{
			mTarget.delete();
		}

		private void OnUndo(Object sender, EventArgs e)
		{
			CGuiCommandStack.me().undo();
		}

		private void OnRedo(Object sender, EventArgs e)
		{
			CGuiCommandStack.me().redo();
		}

		private void OnProperties(Object sender, EventArgs e)
		{
			mTarget.properties();	
		}

		private void OnCopy(Object sender, EventArgs e)
		{
			mTarget.copy();	
		}


		private void OnPaste(Object sender, EventArgs e)
		{
			mTarget.paste();	
		}

		private void OnCut(Object sender, EventArgs e)
		{
			mTarget.cut();	
		}



		// contextmenu implementation of derived classes which add there gui entries here

		protected virtual void fillItems()
		{
			// standart gui-comand-functions ##########################################################
			addItem(Properties.inst().getLocalString("undo")+ " " +  CGuiCommandStack.me().getUndoDescription(),new EventHandler(OnUndo),
				"PMundo.bmp",
				CGuiCommandStack.me().canUndo());

			// Label and enabled state come from the command stack at popup time, e.g. the
			// description of the command that would be redone.
			addItem(Properties.inst().getLocalString("redo") + " " + CGuiCommandStack.me().getRedoDescription(),new EventHandler(OnRedo),
				"PMredo.bmp",
				CGuiCommandStack.me().canRedo());

			// A menu item whose text is "-" is shown by Windows Forms as a separator line.
			MenuItems.Add(new MenuItem("-"));	// seperator

			// Cut, copy, paste and delete are always enabled here, whatever state the target is
			// in.
			addItem(Properties.inst().getLocalString("cut"),new EventHandler(OnCut),
				"PMCut.bmp",
				true);

			addItem(Properties.inst().getLocalString("copy"),new EventHandler(OnCopy),
				"PMCopy.bmp",
				true);

			addItem(Properties.inst().getLocalString("paste"),new EventHandler(OnPaste),
				"PMPaste.bmp",
				true);

			addItem(Properties.inst().getLocalString("delete"),new EventHandler(OnDelete),
				"PMDelete.bmp",
				true);

			MenuItems.Add(new MenuItem("-"));	// seperator

			addItem(Properties.inst().getLocalString("properties"),new EventHandler(OnProperties),
				"PMProp.bmp",
				true);
		}

		
		// overloaded function from base class
		protected override void OnPopup(EventArgs e)
		{
			base.OnPopup(e);

			// Clearing first keeps items from piling up on each popup, and refills the undo/redo
			// text and enabled state from the current stack.
			MenuItems.Clear();
			fillItems();
		}
	}



}
