// Stand-in for the Crownwood.Magic docking and menu library, which is not served here: the menu bar
// is a WinForms MenuStrip, the docking manager and visual style are plain placeholders.
using System;
using System.Windows.Forms;
using Crownwood.Magic.Collections;

namespace Crownwood.Magic.Common
{
	public enum VisualStyle { IDE, Plain }
}

namespace Crownwood.Magic.Docking
{
	public class DockingManager
	{
		public bool AutoResize = true;

		/// <summary>
		/// The form and style are ignored, so this stub sets up no docking, unlike Crownwood's
		/// manager, which manages docked content inside the given form.
		/// </summary>
		public DockingManager(Form form, Crownwood.Magic.Common.VisualStyle style)
		{
		}
	}
}

namespace Crownwood.Magic.Collections
{
	public class MenuCommandCollection
	{
		private ToolStripItemCollection mItems;

		public MenuCommandCollection(ToolStripItemCollection items)
		{
			mItems = items;
		}

		public void Add(Crownwood.Magic.Menus.MenuCommand command) { mItems.Add(command); }
		public void AddRange(Crownwood.Magic.Menus.MenuCommand[] commands) { mItems.AddRange(commands); }
	}
}

namespace Crownwood.Magic.Menus
{
	public class MenuControl : MenuStrip
	{
		public MenuCommandCollection MenuCommands;

		public MenuControl()
		{
			MenuCommands = new MenuCommandCollection(Items);
		}
	}

	public class MenuCommand : ToolStripMenuItem
	{
		public MenuCommandCollection MenuCommands;

		public MenuCommand(string text) : base(text)
		{
			MenuCommands = new MenuCommandCollection(DropDownItems);
		}

		public MenuCommand(string text, EventHandler click) : this(text)
		{
			Click += click;
		}

		public MenuCommand(string text, ImageList images, int image_index, EventHandler click) : this(text, click)
		{
			Image = images.Images[image_index];
		}
	}
}
