/*
 * Stores and fetches typed settings as section/key string pairs, either in an INI file through the
 * Win32 profile-string calls or in an IValueSource given to the constructor; the backend is fixed
 * at construction. Every typed writer formats its value and funnels into IniWriteValue, and every
 * typed reader goes through IniReadValue and then parses with Convert or MyConvert. A list is
 * stored as a count key plus one numbered key per item.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;
using System.Drawing;

namespace dradevex
{

  // defines access to ini files as key-value pairs

  public class IniFile  
  {
    /// <summary>
    /// The file the native calls read and write; it stays null when an IValueSource is used,
    /// because that path never consults it.
    /// </summary>
    public string path;

    [DllImport("kernel32")]
    static extern long WritePrivateProfileString(string section,
    string key, string val, string filePath);

    [DllImport("kernel32")]
    static extern int GetPrivateProfileString(string section,
    string key, string def, StringBuilder retVal,
    int size, string filePath);

    public IniFile(string INIPath)
    {
      path = INIPath;
    }

    /// <summary>
    /// When this is set, every read and write goes to this source instead of the file.
    /// </summary>
    IValueSource mValueSource = null;

    public IniFile(IValueSource value_source)
    {
      mValueSource = value_source;
    }

    // write api ......................

    public void IniWriteValue(string Section, string Key, string Value)
    {
      if ( mValueSource != null )
        mValueSource.setString(Section, Key, Value);
      else
        WritePrivateProfileString(Section, Key, Value, this.path);
    }
  
    /// <summary>
    /// Writes key_prefix+"count" first, then one key per item; for example, prefix "file" with two
    /// items gives filecount=2, file0 and file1. Each item is cast to string, so a non-string
    /// element throws InvalidCastException.
    /// </summary>
    public void IniWriteValues(string section, string key_prefix, ArrayList values)
    {
      IniWriteValueInt(section, key_prefix + "count", values.Count);

      for(int k=0; k<values.Count; k++)
      {
        string key = key_prefix + k.ToString();
        IniWriteValue( section, key, (string)values[k] );
      }
    }

    public void IniWriteValueInt(string Section, string Key, int Value)
    {
      IniWriteValue(Section, Key, Value.ToString());
    }
   
    public void IniWriteValueDouble(string Section, string Key, double Value)
    {
      // Formats with the current culture, which is the same culture IniReadValueDouble parses
      // with.
      IniWriteValue(Section, Key, Value.ToString());
    }

    public void IniWriteValuePoint(string Section, string Key, Point Value)
    {
      IniWriteValue(Section, Key, MyConvert.ToString(Value));
    }
    
    public void IniWriteValueSize(string Section, string Key, Size Value)
    {
      IniWriteValue(Section, Key, MyConvert.ToString(Value));
    }
    
    public void IniWriteValueRectangle(string Section, string Key, Rectangle Value)
    {
      IniWriteValue(Section, Key, MyConvert.ToString(Value));
    }
    

    // read api -------------------------
    
    public string IniReadValue(string Section, string Key)
    {
      if ( mValueSource != null )
        return mValueSource.getString(Section, Key);

      // The native path reads into a 255-character buffer, so a longer stored value comes back cut
      // short; a missing key yields an empty string.
      StringBuilder temp = new StringBuilder (255);
      int i = GetPrivateProfileString(Section , Key, "", temp, 
        255, this.path);
      return temp.ToString();
    }

    public string IniReadValue(string Section, string Key, string default_value)
    {
      if ( mValueSource != null )
      {
        try
        {
          // The value source may answer null or throw for a missing key, and both cases map to
          // default_value.
          string ret = IniReadValue(Section , Key);
          if(ret==null)
            return default_value;
          else
            return ret;
        }
        catch(Exception )
        {
          return default_value;
        }
      }
      else
      {
        StringBuilder temp = new StringBuilder (255);
        // Here the Win32 call itself substitutes default_value when the key is absent; a null
        // default yields an empty string.
        int i = GetPrivateProfileString(Section , Key, default_value, temp, 
          255, this.path);
        return temp.ToString();
      }
    }

    /// <summary>
    /// Appends to ret without clearing it; when the count key is missing or empty, the count reads
    /// as 0 and nothing is added.
    /// </summary>
    public void IniReadValues(string section, string key_prefix, ArrayList ret)
    {
      int count = IniReadValueInt(section, key_prefix + "count");
      for(int k=0; k<count; k++)
      {
        string key = key_prefix + k.ToString();
        string v = IniReadValue( section, key );
        ret.Add(v);
      }
    }
    
    public int IniReadValueInt(string Section, string Key, int default_value)
    {
      // Passing null as the default lets both backends report a missing key as null or empty, so
      // the int default applies; text that is present but not an integer makes Convert.ToInt32
      // throw FormatException.
      string t = IniReadValue(Section,Key,null);
      if(t==null || t.Length==0)
        return default_value;
      else
        return Convert.ToInt32(t);
    }
    public int IniReadValueInt(string Section, string Key)
    {
      return IniReadValueInt(Section, Key, 0);
    }
    
    public double IniReadValueDouble(string Section, string Key)
    {
      // A missing key reads as null or empty and gives 0.
      string t = IniReadValue(Section,Key);
      if(t==null || t.Length==0)
        return 0;
      else
        return Convert.ToDouble(t);
    }


    public Point IniReadValuePoint(string Section, string Key)
    {
      return MyConvert.ToPoint( IniReadValue(Section, Key) ); 
    }
    
    
    public Size IniReadValueSize(string Section, string Key)
    {
      return MyConvert.ToSize( IniReadValue(Section, Key) ); 
    }
    
    public Size IniReadValueSize(string Section, string Key, string default_value)
    {
      return MyConvert.ToSize( IniReadValue(Section, Key, default_value) ); 
    }
    
    public Rectangle IniReadValueRectangle(string Section, string Key)
    {
      return MyConvert.ToRectangle( IniReadValue(Section, Key) ); 
    }

    public Font IniReadValueFont(string Section, string Key, string default_value)
    {
      return MyConvert.ToFont( IniReadValue(Section, Key, default_value) ); 
    }
    
    public Color IniReadValueColor(string Section, string Key, string default_value)
    {
      return MyConvert.ToColor( IniReadValue(Section, Key, default_value) ); 
    }
    
  }
}
