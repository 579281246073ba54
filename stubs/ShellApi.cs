// Stand-in for the Windows shell interop that ShellLib calls; the shell is a host these machines
// lack. The recent-documents list is kept in memory.
using System;
using System.Collections;

namespace ShellLib
{
	public class ShellApi
	{
		public struct STRRET
		{
			public uint   uType;
			public string Text;
		}

		public enum SHGNO : uint { NORMAL = 0x0000, FORPARSING = 0x8000 }

		public enum SFGAO : uint { FOLDER = 0x20000000 }

		public enum HResults { S_OK = 0, S_FALSE = 1 }

		public static ArrayList RecentDocs = new ArrayList();

		public static int StrRetToBSTR(ref STRRET pstr, IntPtr pidl, out string pbstr)
		{
			pbstr = pstr.Text;
			return (int)HResults.S_OK;
		}

		public static void SHAddToRecentDocs(uint flags, string path)
		{
			RecentDocs.Add(path);
		}

		/// <summary>
		/// A null item clears the list.
		/// </summary>
		public static void SHAddToRecentDocs(uint flags, IntPtr pidl)
		{
			if (pidl == IntPtr.Zero)
				RecentDocs.Clear();
		}
	}

	public interface IShellFolder
	{
		int GetDisplayNameOf(IntPtr pidl, ShellApi.SHGNO flags, out ShellApi.STRRET name);
		int GetAttributesOf(uint cidl, IntPtr[] apidl, ref uint rgfInOut);
	}

	public interface IFolderFilter
	{
		int ShouldShow(object psf, IntPtr pidlFolder, IntPtr pidlItem);
		int GetEnumFlags(object psf, IntPtr pidlFolder, IntPtr phwnd, out uint pgrfFlags);
	}
}
