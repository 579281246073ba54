/*
 * Static helpers that show modal open and save dialogs starting in the process's current
 * directory. Each returns the chosen path, or null when the dialog closes with anything but OK.
 * The parameterless save overload uses the XML music filter.
 */
using System;
using System.Windows.Forms;

namespace dradevex.gui
{
	// A file open dialog class for saving and loading of music files

	public class GuiFileDialog
	{

		// constructor
		public GuiFileDialog()
		{
		}

		// open dialog
		public static string getOpenFileNameDialog()
		{
			OpenFileDialog dialog = new OpenFileDialog();

			dialog.InitialDirectory= System.Environment.CurrentDirectory;
			dialog.Filter = "music files (*.xml)|*.xml|All files (*.*)|*.*";
			dialog.FilterIndex = 1;
			// RestoreDirectory puts the process current directory back after the dialog closes, so
			// the next dialog starts in the same place.
			dialog.RestoreDirectory = true;
			dialog.Title = "Open File";

			DialogResult result = dialog.ShowDialog();

			if (result == DialogResult.OK) return dialog.FileName;
			return null;
		}

		// save dialog
		public static string getSaveFileNameDialog(string filter)
		{
			SaveFileDialog dialog = new SaveFileDialog();

			dialog.InitialDirectory= System.Environment.CurrentDirectory;
			dialog.Filter = filter;
			dialog.FilterIndex = 1;
			dialog.RestoreDirectory = true;
			dialog.Title = "Save File";
			// With OverwritePrompt off, choosing an existing file returns its path without asking.
			dialog.OverwritePrompt= false;

			DialogResult result = dialog.ShowDialog();

			if (result == DialogResult.OK) return dialog.FileName;
			return null;
		}

		// save dialog with default filter (*.xml)
		public static string getSaveFileNameDialog()
		{
			return getSaveFileNameDialog("music files (*.xml)|*.xml|All files (*.*)|*.*");
		}
	}
}
