using System;

namespace ShellLib
{
	public class ShellAddRecent
	{
		public enum ShellAddRecentDocs
		{
			SHARD_PIDL     = 0x00000001,
			SHARD_PATHA    = 0x00000002,
			SHARD_PATHW    = 0x00000003 
		}
		
		/// <summary>
		/// Passes the path with the wide-character path flag.
		/// </summary>
		public static void AddToList(string path)
		{
			ShellApi.SHAddToRecentDocs((uint) ShellAddRecentDocs.SHARD_PATHW,path);
		}

		/// <summary>
		/// Clearing passes a zero pointer with the PIDL flag.
		/// </summary>
		public static void ClearList()
		{
			ShellApi.SHAddToRecentDocs((uint) ShellAddRecentDocs.SHARD_PIDL, System.IntPtr.Zero);
		}
	}
}
