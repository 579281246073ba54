/*
 * Reports which drive letters exist, optionally filtered by Win32 drive type and by free space,
 * using kernel32 calls. The plain getDriveLetters decodes the GetLogicalDrives bitmask. The
 * filtered overloads probe each of those letters for type and free space while critical-error
 * dialogs are suppressed, then restore the previous error mode.
 */
using System;
using System.Runtime.InteropServices;


namespace dradevex
{

  public class LogicalDriveManagement
  {
    /// <summary>
    /// The values follow the GetDriveType return codes in order, so the native result can be
    /// returned directly as this enum.
    /// </summary>
    public enum DriveType
    {
      DRIVE_UNKNOWN=0,
      DRIVE_NO_ROOT_DIR,
      DRIVE_REMOVABLE,
      DRIVE_FIXED,
      DRIVE_REMOTE,
      DRIVE_CDROM,
      DRIVE_RAMDISK
   };

    [DllImport("kernel32.dll",CharSet=CharSet.Auto)]
    public static extern uint SetErrorMode(uint uMode);
    
    public static uint SEM_FAILCRITICALERRORS = 0x0001;
    public static uint SEM_NOGPFAULTERRORBOX	= 0x0002;
    public static uint SEM_NOALIGNMENTFAULTEXCEPT = 0x0004;
    public static uint SEM_NOOPENFILEERRORBOX	= 0x8000;

    [DllImport("kernel32.dll",CharSet=CharSet.Auto)]
    public static extern uint GetLogicalDrives();

    [DllImport("kernel32.dll",CharSet=CharSet.Auto)]
    public static extern DriveType GetDriveType(string drive_root);
    
    [DllImport("kernel32.dll",CharSet=CharSet.Auto)]
    public static extern bool GetDiskFreeSpaceEx(string drive_root, 
    ref UInt64 free_bytes_available, 
    ref UInt64 total_bytes, 
    ref UInt64 total_free_bytes); 


    public static string drive2root(char drive)
    {
      // 'C' becomes "C:\", the root path form the drive APIs expect.
      return drive + ":\\";
    }

    public static DriveType getDriveType(char drive_letter)
    {
      return GetDriveType(drive2root(drive_letter));
    }

    public static string getDriveLetters()
    {
      uint drive_bitfield = GetLogicalDrives();

      string ret_str="";

      // Bit j of the mask stands for letter 'A'+j, and the scan starts at j=2, so A and B are
      // never reported; for a mask of binary 1100, the loop yields "CD".
      for ( int j = 2 ; j < 26 ; j++ )
      {
        int mask = 1 << j;
        if( ( drive_bitfield & mask ) != 0 )
        {
          char drive_letter = (char)('A' + j);
          ret_str+=drive_letter;
        }
        mask <<= 1;
      }
      return ret_str;
    }

    public static string getDriveLetters( DriveType[] expected_drives_type, bool write_able )
    {
      string ret_str="";


      // SEM_FAILCRITICALERRORS stops the system from showing an error box when an empty removable
      // or optical drive is probed; the prior mode is kept so it can be restored at the end.
      uint prev_mode = LogicalDriveManagement.SetErrorMode(SEM_FAILCRITICALERRORS);
      
      string drive_letters = getDriveLetters();

      for ( int j = 0 ; j < drive_letters.Length ; j++ )
      {
        DriveType drive_type = getDriveType( drive_letters[j] );

        for ( int k = 0 ; k < expected_drives_type.Length; k++ )
          if ( drive_type == expected_drives_type[k] )
          {
            UInt64 free_bytes_available = 0;
            UInt64 total_bytes = 0;
            UInt64 total_free_bytes = 0;

            GetDiskFreeSpaceEx(
              drive2root( drive_letters[j] ), 
              ref free_bytes_available, 
              ref total_bytes, 
              ref total_free_bytes);
            
            // With write_able set, a drive whose space available to the caller reads 0 is skipped;
            // the counters start at 0, so a drive whose query fails is skipped as well.
            if( write_able && free_bytes_available==0 )
              break;

            ret_str+=drive_letters[j];
            // Leaves the type loop at the first match, so each letter is added at most once.
            break;
          }
      }

      LogicalDriveManagement.SetErrorMode(prev_mode);

      return ret_str;
    }

    public static string getDriveLetters( DriveType expected_drive_type, bool flag )
    {
      DriveType[] drive_types = new DriveType[1];
      drive_types[0] = expected_drive_type;
      return getDriveLetters(drive_types,flag);
    }



    
    public LogicalDriveManagement()
    {

    }
  }
}
