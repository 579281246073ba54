/*
 * A TreeView that hides both scroll bars each time the window receives WM_SHOWWINDOW, then lets
 * the default handling run.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace dradevex.gui
{	
	public class TreeViewNoScrollbar : TreeView
	{
		private const int SB_HORZ = 0;
    	private const int SB_VERT = 1;

		[DllImport("user32.dll")]
		static extern bool ShowScrollBar(IntPtr hwnd, int bar, bool bShow);

	    protected override void WndProc(ref Message m) 
	    {	    
	        switch (m.Msg)
	        {
	            case 0x18:	// WM_SHOWWINDOW
				{
	                // Both bars are hidden before base.WndProc runs, and only on this message, so
	                // bars shown later are not hidden again here.
	                ShowScrollBar(Handle, SB_VERT, false);
	                ShowScrollBar(Handle, SB_HORZ, false);
	                break;
		        }
		    };
		    base.WndProc(ref m);
	    }
	}
}
