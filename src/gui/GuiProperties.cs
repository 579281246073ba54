/*
 * Singleton holding GUI layout and colour settings, read through an IniFile whose value source
 * reads and writes the application's Properties store. The private constructor builds the IniFile
 * and then fills two config groups, each reading named keys from its own section with a literal
 * value passed alongside each key. Callers reach the groups through the public fields of the
 * instance returned by me().
 */
using System.Windows.Forms;
using System.Drawing;

namespace dradevex.gui
{
	public class GuiProperties
	{
		/// <summary>
		/// Created on the first me() call, without locking.
		/// </summary>
		private static GuiProperties mInstance   = null;
		private        IniFile       mInifile    = null;

		// TrackPanelGrid
		public class TrackPanelGridConfig
		{
			/// <summary>
			/// Gives the section name; because the constructor calls it, an override in a subclass
			/// picks the section during base construction.
			/// </summary>
			virtual public string getName() { return "TrackPanelGrid"; }

			public int    GridWidth       = 0;
			public int    GridHeight      = 0;
			public int    GridSpaceWidth  = 0;
			public int    GridSpaceHeight = 0;
			public int    TrackInfoBarHeight = 0;
			public int    TrackInfoBarBorder = 0;

			public int    InstrWidth      = 0;
			public int    PreSelOffset    = 0;
			public int    GridsPerBar     = 0;
			public int    TrackWidth      = 0;
			public int    TrackHeight     = 0;

			public Color GridColor        = Color.Black;
			public Color GridColorBar     = Color.Black;

			/// <summary>
			/// The field initializers above are overwritten here by values read from this section.
			/// </summary>
			public TrackPanelGridConfig(IniFile ini_file)
			{
				GridWidth          = ini_file.IniReadValueInt(getName(), "GridWidth",          30);
				GridHeight         = ini_file.IniReadValueInt(getName(), "GridHeight",         40);
				GridSpaceWidth     = ini_file.IniReadValueInt(getName(), "GridSpaceWidth",      3);
				GridSpaceHeight    = ini_file.IniReadValueInt(getName(), "GridSpaceHeight",     3);
				TrackInfoBarHeight = ini_file.IniReadValueInt(getName(), "TrackInfoBarHeight", 16);
				TrackInfoBarBorder = ini_file.IniReadValueInt(getName(), "TrackInfoBarBorder",  4);

				InstrWidth         = ini_file.IniReadValueInt(getName(), "InstrWidth",        160);
				PreSelOffset       = ini_file.IniReadValueInt(getName(), "PreSelOffset",       16);
				GridsPerBar        = ini_file.IniReadValueInt(getName(), "GridsPerBar",         4);
				TrackWidth         = ini_file.IniReadValueInt(getName(), "TrackWidth",       1000);
				TrackHeight        = ini_file.IniReadValueInt(getName(), "TrackHeight",        64);

				// Colours are given as a parenthesized red, green, blue and alpha string.
				GridColor          = ini_file.IniReadValueColor(getName(), "GridColor",    "(red=224,green=224,blue=224,alpha=255)");
				GridColorBar       = ini_file.IniReadValueColor(getName(), "GridColorBar", "(red=192,green=192,blue=192,alpha=255)");
			}
		}

		// TrackColors
		public class TrackColorConfig
		{
			/// <summary>
			/// Section name for the track colour keys read below.
			/// </summary>
			virtual public string getName() { return "TrackColor"; }

			public  Color ColBack       = Color.White;
			public  Color ColBackInstr  = Color.White;
			public  Color ColNormal     = Color.White;
			public  Color ColSelect     = Color.White;

			public TrackColorConfig(IniFile ini_file)
			{
				ColBack      = ini_file.IniReadValueColor(getName(), "ColBack",      "(red=255,green=255,blue=255,alpha=255)");
				ColBackInstr = ini_file.IniReadValueColor(getName(), "ColBackinstr", "(red=255,green=224,blue=204,alpha=255)");
				ColNormal    = ini_file.IniReadValueColor(getName(), "ColNormal",    "(red=200,green=200,blue=200,alpha=128)");
				ColSelect    = ini_file.IniReadValueColor(getName(), "ColSelect",    "(red=224,green=224,blue=255,alpha=192)");
			}
		}

		public static string getInifileName()
		{
			string path = ".\\";
			string file = System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".ini";
			// The path is relative to the working directory; for an executable named app.exe the
			// result is ".\app.ini".
			return System.IO.Path.Combine(path, file);
		}

		private GuiProperties ()
		{
			// The IniFile reads and writes through PropertiesValueSource, so every value comes
			// from Properties.inst().
			mInifile = new IniFile(new PropertiesValueSource());

			// These are the only assignments of the public config fields, so both are set once
			// me() returns.
			TrackPanelGrid = new TrackPanelGridConfig(mInifile);
			TrackColor     = new TrackColorConfig(mInifile);
		}

		private class PropertiesValueSource : IValueSource
		{
			public string getString(string section, string name) 
			{
				// Reads and writes pass section and name straight to Properties.inst().
				return Properties.inst().getStringThrow(section, name);
			}

			public void setString(string section, string name, string value) 
			{
				Properties.inst().setString(section, name, value);
			}
		}

		// Note:Due to use of INI-Valuesource, 
		// This class must be implemented as singleton
		// otherwise double-usage of inifile parser won't 
		// work easily.
		public static GuiProperties me() 
		{
			if (mInstance == null)
				mInstance = new GuiProperties();

			return mInstance;
		}

		public TrackPanelGridConfig TrackPanelGrid;
		public TrackColorConfig     TrackColor;
	}
}
