/*
 * Declares the user32 calls and structures a control needs to paint itself while handling its own
 * messages. BeginPaint fills a PAINTSTRUCT with the device context and the area to repaint, and
 * EndPaint must get that same structure back to close the paint cycle.
 */
using System;
using System.Runtime.InteropServices;

namespace dradevex.gui
{
	/// <summary>
	/// Window messages as constants, for switch cases.
	/// </summary>
	public class Win32Msg
	{
		/// <summary>
		/// These are constants rather than the enum below, so an int message can be matched in a
		/// switch case without a cast.
		/// </summary>
		public const int WM_PAINT      = 0x000F;
		public const int WM_ERASEBKGND = 0x0014;
	}

	/// <summary>
	/// The user32 declarations for painting a window by hand.
	/// </summary>
	public class Win32
	{
		public enum Msgs
		{
			WM_PAINT       = 0x000F,
			WM_ERASEBKGND  = 0x0014,
			WM_PRINTCLIENT = 0x0318
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PAINTSTRUCT
		{
			public IntPtr hdc;
			public int    fErase;
			public RECT   rcPaint;
			public int    fRestore;
			public int    fIncUpdate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] rgbReserved;
		}

		[DllImport("user32.dll")]
		public static extern int GetUpdateRect(IntPtr hwnd, ref RECT rect, bool erase);

		[DllImport("user32.dll")]
		public static extern IntPtr BeginPaint(IntPtr hwnd, ref PAINTSTRUCT paint);

		[DllImport("user32.dll")]
		public static extern bool EndPaint(IntPtr hwnd, ref PAINTSTRUCT paint);
	}
}
