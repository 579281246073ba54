/*
 * Context menu with one checkable item that toggles a preview-playback flag. A single shared
 * instance is reached through me(), and panels ask it through getPreviewPlayer whether to play
 * previews.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace dradevex.gui
{
	internal class PanelTreeViewContextMenu : ContextMenu
	{
		/// <summary>
		/// Created on the first me() call; the public constructor can still make separate
		/// instances, each with its own flag.
		/// </summary>
		private static PanelTreeViewContextMenu mInstance = null;

		public static PanelTreeViewContextMenu me()
		{
			if (mInstance == null)
				mInstance = new PanelTreeViewContextMenu();

			return mInstance;
		}

		private bool mbPreviewPlayer = false;

		public PanelTreeViewContextMenu()
		{
			fillItems();
		}

		public WpmMenuItem addItem(string value_name, EventHandler onClick, string icon_name, string icon_name_checked, bool enabled)
		{
			Icon icon         = null;
			Icon icon_checked = null;

			if (icon_name != null)
				icon = dradevex.util.ImageManager.me().GetIcon(icon_name);

			if (icon_name_checked != null)
				icon_checked = dradevex.util.ImageManager.me().GetIcon(icon_name_checked);

			WpmMenuItem menuItem = new WpmMenuItem(value_name, onClick, icon, icon_checked);
			menuItem.Enabled = enabled;
			this.MenuItems.Add(menuItem);

			return menuItem;
		}

		protected virtual void fillItems()
		{
			// The flag's initializer runs before the constructor body, so the item starts
			// unchecked.
			addItem(Properties.inst().getLocalString("play_preview"),            new EventHandler(this.OnPlayPreview),   "PMRadioUnchecked.bmp", "PMRadioChecked.bmp", true).Checked = mbPreviewPlayer;
		}

		private void OnPlayPreview(object sender, System.EventArgs e)
		{
			WpmMenuItem	t = (WpmMenuItem) sender;
			// Toggles the item and copies the result into the flag, so the two always agree.
			t.Checked = !t.Checked;
			mbPreviewPlayer = t.Checked;
		}

		public bool getPreviewPlayer()
		{
			return mbPreviewPlayer;
		}
	}
}
