using System;
using System.Collections;
using System.Drawing;

namespace dradevex.gui
{
	/// <summary>
	/// Will load and destroy graphic-elements for specialized elements like
	///  intruments or patterns. 
	/// </summary>
	public class GuiStyleManager
	{
		// singleton
		private static GuiStyleManager mInstancePattern = null;
		private static GuiStyleManager mInstanceInstr = null;

		private Hashtable mStyleTable = new Hashtable();
		
		public GuiStyleManager()
		{
			// register default style "default" 
			this.addStyle("default");
		}

		// singleton
		public static GuiStyleManager mePattern()
		{
			if (mInstancePattern == null) mInstancePattern = new GuiStyleManager();
			return mInstancePattern;
		}

		// singleton
		public static GuiStyleManager meInstr()
		{
			if (mInstanceInstr == null) mInstanceInstr = new GuiStyleManager();
			return mInstanceInstr;
		}
		public void addStyle(string style_name)
		{
			GuiStyle gs = new GuiStyle(style_name);
			// Adding a style name that already exists replaces the earlier style and its factory.
			// Names are kept and looked up in lower case, so a category name finds its style
			// whatever its case.
			mStyleTable[style_name.ToLower()] = gs;
		}

		public GuiStyle getStyle(string style_name)
		{
			GuiStyle gs = (GuiStyle)mStyleTable[style_name.ToLower()];
			return gs;
		}

		// get an image from the default-style
		public Image getInfoGridImage(int height)
		{
			// These methods assume a "default" style is present. If it were missing they would
			// throw NullReferenceException.
			GuiStyle gs = this.getStyle("default");
			return gs.getInfoGridImage(height);
		}

		public Image getGridImage()
		{
			GuiStyle gs = this.getStyle("default");
			return gs.getGridImage();
		}

		public Image getTrackGridImage(bool selected)
		{
			GuiStyle gs = this.getStyle("default");
			return gs.getTrackGridImage(selected);
		}
		public void recreateTrackGridImages()
		{
			GuiStyle gs = this.getStyle("default");
			gs.recreateTrackGridImages();
		}

		public Image getIcon(){return getIcon("default");}
		public Image getIcon(string style_name)
		{
			GuiStyle gs = this.getStyle(style_name);
			// An unknown style name falls back to "default".
			if (gs == null) gs = this.getStyle("default");

			return gs.getIcon();
		}

		// get an instrument-image from the style, when no style-name is given,
		// take the default style
		public Image getInstrumentImage(string name){return getInstrumentImage(name, "default");}
		public Image getInstrumentImage(string name, string style_name)
		{
			GuiStyle gs = this.getStyle(style_name);
			if (gs == null) gs = this.getStyle("default");

			return gs.getInstrumentImage(name);
		}

		public Image getPatternImage(string name, float length){return getPatternImage(name, length, "default", false);}
		public Image getPatternImage(string name, float length, bool gamma){return getPatternImage(name, length, "default", gamma);}

		public Image getPatternImage(string name, float length, string style_name, bool gamma)
		{
			GuiStyle gs = this.getStyle(style_name);
			if (gs == null) gs = this.getStyle("default");

			return gs.getPatternImage(name, length, gamma);
		}

		/// <summary>
		/// Frees the image pools of all styles, but the styles stay in the table.
		/// </summary>
		public void destroyPool()
		{
			IDictionaryEnumerator e = mStyleTable.GetEnumerator();
			while(e.MoveNext())
			{
				GuiStyle gs = (GuiStyle)e.Value;
				gs.destroyPool();
			}
		}
	}
}
