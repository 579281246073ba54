/*
 * Loads images and icons from an "images" folder and caches them by file name in three Hashtables:
 * plain images, transparent bitmaps and icons. Each getter checks its cache first and loads on a
 * miss. A failed load stores or returns null, which a later call treats as a miss and retries.
 * Plain and transparent bitmaps are copies of the cached image, so changing them leaves the cached
 * image intact. me() hands out one shared instance, though the public constructor allows separate
 * instances with separate caches.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Forms;

namespace dradevex.util
{


  public class ImageManager
  {
    static ImageManager mInstance = null;

    string[] str_images = { 
      "pattern01.bmp",
      "pattern02.bmp",
      "pattern03.bmp",
      "pattern04.bmp"
    };

    private Hashtable mImageTable = new Hashtable();
    
    private Hashtable mIconTable = new Hashtable();

    private Hashtable mTransparentImageTable = new Hashtable();

    public ImageManager()
    {}
    
    public static ImageManager me()
    {
      if(mInstance==null)
        mInstance = new ImageManager();
      return mInstance;
    }

    public Image GetImage(string name)
    {
      Image ret = (Image)mImageTable[name];

      // A cache hit returns the same Image object every time, so all callers share it.
      if(ret!=null)
        return ret;

      return LoadImage(name);
    }

    public Image GetTransparentImage(string name)
    {
      // Transparent images have their own cache, apart from the plain images of GetImage; only
      // names not yet cached there go through the transparency step.
      Image ret = (Image)mTransparentImageTable[name];

      if(ret!=null)
        return ret;

      Bitmap bitmap = GetTransparentBitmap(name);
      mTransparentImageTable[name] = bitmap;
      return bitmap;
    }

    public Icon GetIcon(string name)
    {
      Icon ret = (Icon)mIconTable[name];

      if(ret!=null)
        return ret;

      return LoadIcon(name);
    }

    public static string getImageFolder()
    {
      // An executable's own folder plus "images" is where every GetImage lookup is resolved.
      return Path.Combine( Path.GetDirectoryName(Application.ExecutablePath), @"images" );
    }

    public static string getImageFolder(string file_name_no_path)
    {
      return Path.Combine( getImageFolder(), file_name_no_path );
    }

    public Image getGrayImage(Image img)
    {
      Bitmap new_image = new Bitmap(img);

      for(int row=0; row<new_image.Height; row++)
        for(int col=0; col<new_image.Width; col++)
        {
          Color pixel = new_image.GetPixel(col, row);
          // A plain average of the three channels, with alpha kept: (30,60,90) becomes (60,60,60).
          // The work is done on a copy, and the result is not cached.
          int gray = (pixel.R + pixel.G + pixel.B)/3;

          new_image.SetPixel(col, row, Color.FromArgb(pixel.A, gray, gray, gray) );
        }
      return new_image;
    }
    
    private Image LoadImage(string name)
    {
      string fullname = Path.Combine( getImageFolder(), name );
      Image ret=null;

      try
      {
        // Image.FromFile reports a file it cannot decode with OutOfMemoryException; that case
        // yields null without caching, while other exceptions, such as one for a missing file,
        // propagate.
        ret = Image.FromFile(fullname);
      }

      catch(System.OutOfMemoryException ex) 
      {
        System.Console.WriteLine("Exception " + ex.Message);
        return null;
      }

      mImageTable[name] = ret;
      return(ret);
    }
    
    public Bitmap GetBitmap(string name)
    {
      return LoadBitmap(name, false);
    }

    public Bitmap GetTransparentBitmap(string name)
    {      
      return LoadBitmap(name, true);
    }

    private Bitmap LoadBitmap(string name, bool transparent)
    {
      Image img = GetImage(name);
      if (img == null) return null;
      Bitmap bitmap = new Bitmap(img);
      
      if (transparent)
      {
        // The top-left pixel is taken as the background color and made transparent wherever that
        // color occurs.
        Color back_col = bitmap.GetPixel(0,0);
        bitmap.MakeTransparent( back_col );
      }

      return bitmap;
    }
    
    private Icon LoadIcon(string name)
    {
      // The .ico path is relative to the current working directory, whereas other formats go
      // through GetImage and the executable's folder.
      string fullname = ".\\images\\" + name;
      Icon ret = null;

      try
      {
        string ext = Path.GetExtension(fullname);
        ext = ext.ToLower();
        if(ext!=".ico")
        {
          Image image_tmp = GetImage(name);
          if(image_tmp!=null && image_tmp is Bitmap )
            ret = Icon.FromHandle( ((Bitmap)image_tmp).GetHicon() );
        }
        else
          ret = new Icon(fullname);
        mIconTable[name] = ret;
      }

      catch(System.OutOfMemoryException ex) 
      {
        System.Console.WriteLine("Exception " + ex.Message);
        return null;
      }

      return(ret);
    }
    
    private void LoadAll()
    {
      for (int p =0; p < str_images.Length; p++)
        LoadImage(str_images[p]);
    }
  }
}
