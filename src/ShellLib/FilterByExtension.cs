/*
 * Filters what a shell folder-browse view lists. Folders are always shown so the user can
 * navigate; other items are shown only when their parsing name ends with "." plus one of
 * ValidExtension, compared case-insensitively. ShouldShow answers S_OK to show an item and S_FALSE
 * to hide it.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace ShellLib
{
    [ComVisible(true), Guid("3766C955-DA6F-4fbc-AD36-311E342EF180")]
    public class FilterByExtension : IFolderFilter
    {
        /// <summary>
        /// Extensions are given without the leading dot, so "txt" matches "C:\docs\A.TXT"; the
        /// array must be set before the shell calls ShouldShow.
        /// </summary>
        public string[] ValidExtension;

        public int ShouldShow(object psf, IntPtr pidlFolder, IntPtr pidlItem)
        {
            IShellFolder sh_folder = (IShellFolder)psf;

            ShellApi.STRRET str_ret;
            sh_folder.GetDisplayNameOf(pidlItem, ShellLib.ShellApi.SHGNO.FORPARSING, out str_ret);
            string item_name;
            ShellApi.StrRetToBSTR(ref str_ret, IntPtr.Zero, out item_name);

            IntPtr[] pidl_item2 = new IntPtr[1];
            pidl_item2[0] = pidlItem;

            // On input, the flags name the attributes to query; on return, they hold which of
            // those attributes the item has.
            uint flags = (uint)ShellLib.ShellApi.SFGAO.FOLDER;
            int hr = sh_folder.GetAttributesOf(1, pidl_item2, ref flags);
            if ((flags & (uint)ShellLib.ShellApi.SFGAO.FOLDER) == (uint)ShellLib.ShellApi.SFGAO.FOLDER)
                return (int)ShellLib.ShellApi.HResults.S_OK;
            
            for(int i=0; i<ValidExtension.Length; i++)
            {
                if (item_name.ToUpper().EndsWith("." + ValidExtension[i].ToUpper()))
                    return (int)ShellLib.ShellApi.HResults.S_OK;
            }
            return (int)ShellLib.ShellApi.HResults.S_FALSE  ;
        }

        public int GetEnumFlags(object psf, IntPtr pidlFolder, IntPtr phwnd, out uint pgrfFlags)
        {
            pgrfFlags = (uint)(0x20 | 0x40); // SHCONTF_NONFOLDERS, SHCONTF_INCLUDEHIDDEN
            return (int)ShellLib.ShellApi.HResults.S_OK;
        }

    }

}
