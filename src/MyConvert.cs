/*
 * Turns Point, Size and Rectangle into bracketed "(Name=value,...)" text and back, and parses Font
 * and Color from the same bracketed form. Each parser strips the outer characters, hands the rest
 * to ParameterHash split on commas, and looks values up by the same key names the writers emit.
 * The class also reads a whole text file into one string.
 */
using System;
using System.Drawing ;

namespace dradevex
{
  class MyConvert
  {

    // point ------------------------------------------

    static string removeBrackets( string s )
    {
      // Drops the first and last characters after trimming, without checking that they are
      // brackets; " (X=1,Y=2) " becomes "X=1,Y=2", and input shorter than two characters becomes
      // empty.
      s = s.Trim();
      if ( s.Length < 2 )
        return "";
      else
        return s.Substring( 1, s.Length-2);
    }

    public static string ToString(Point pt)
    {
      return("(X=" + pt.X + ",Y=" + pt.Y + ")");
    }
    public static Point ToPoint(string str)
    {
      ParameterHash ph = new ParameterHash( removeBrackets(str), ',' );
      return new Point(
        ph.GetInteger("X"),
        ph.GetInteger("Y")
        );
    }

    // size  ------------------------------------------

    public static string ToString(Size sz)
    {
      return( "(Width=" + sz.Width + ",Height=" + sz.Height + ")" );
    }
    public static Size ToSize(string str)
    {
      ParameterHash ph = new ParameterHash( removeBrackets(str), ',' );
      return new Size(
        ph.GetInteger("Width"),
        ph.GetInteger("Height")
        );
    }

    // rectangle ------------------------------------------

    public static string ToString(Rectangle rect)
    {
      return("(X=" + rect.X + ",Y=" + rect.Y + ",Width=" + rect.Width + ",Height=" + rect.Height + ")" );
    }

    public static Rectangle ToRectangle(string str)
    {
      ParameterHash ph = new ParameterHash(removeBrackets(str), ',' );
      return new Rectangle(
        ph.GetInteger("X"),
        ph.GetInteger("Y"),
        ph.GetInteger("Width"),
        ph.GetInteger("Height")
        );
    }

    // font ------------------------------------------

    public static Font ToFont(string str)
    {
      ParameterHash ph = new ParameterHash( removeBrackets(str), ',' );

      FontStyle style=0;

      string tmp;
      // A style flag is set only when its value is exactly "true", compared case-sensitively; the
      // flags combine, so bold and italic can both apply.
      if ( ( tmp = ph.GetString("bold") ) != null && tmp=="true" )
        style |= FontStyle.Bold ;

      if ( ( tmp = ph.GetString("italic") ) != null && tmp=="true" )
        style |= FontStyle.Italic ;
      
      if ( ( tmp = ph.GetString("underline") ) != null && tmp=="true" )
        style |= FontStyle.Underline ;
      
      string name = ph.GetString("name", "Arial");
      int size = ph.GetInteger("size", 12);
            
      return new Font(name, size, style);
    }
    
    // color ------------------------------------------

    public static Color ToColor(string str)
    {
      ParameterHash ph = new ParameterHash( removeBrackets(str), ',' );

      // Without an alpha key, the three-argument FromArgb gives an opaque color; any component
      // outside 0 to 255 makes FromArgb throw ArgumentException.
      if ( ph.GetString("alpha") == null )
        return Color.FromArgb(
          ph.GetInteger("red", 192),
          ph.GetInteger("green", 192),
          ph.GetInteger("blue", 192) );
      else
        return Color.FromArgb(
          ph.GetInteger("alpha", 255),
          ph.GetInteger("red", 192),
          ph.GetInteger("green", 192),
          ph.GetInteger("blue", 192) );
    }

    //----------------------------------------------

    public static string convertFile2String(string file)
    {
      string ret = "";
      
      using (System.IO.StreamReader mySr = new System.IO.StreamReader(file))
      {
        string line;
        while ((line = mySr.ReadLine()) != null)
        {
          // Each line is rejoined with "\n", so CRLF endings come back as "\n", and the result
          // ends in "\n" unless the file is empty.
          ret = ret + line + "\n";
        }
      }
    
      return ret;
    }


  }
}
