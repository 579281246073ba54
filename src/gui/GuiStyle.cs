/*
 * Represents a named style whose image getters all pass straight through to a PatternImageFactory
 * built from that name.
 */
using System.Drawing;

namespace dradevex.gui
{
	/// <summary>
	/// GuiStyle represents a style collection of GUI elements and contain 
	/// all information to load graphical elements from resources. 
	/// </summary>
	public class GuiStyle
	{
		private string mName;

		private PatternImageFactory mImageFactory;
		public GuiStyle(string style_name)
		{
			mName = style_name;
			// mName is assigned first because getName supplies it to the factory.
			mImageFactory = new PatternImageFactory(getName());
		}

		// getter & setter
		public string getName() {return mName;}
		public Image getIcon() {return mImageFactory.getIcon();}
		public Image getLeft() {return mImageFactory.getLeft();}
		public Image getMedium() {return mImageFactory.getMedium();}
		public Image getRight() {return mImageFactory.getRight();}
		public Image getInfoGridImage(int height){return mImageFactory.getInfoGridImage(height);}
		public Image getGridImage(){return mImageFactory.getGridImage();}
		public Image getTrackGridImage(bool selected){return mImageFactory.getTrackGridImage(selected);}
		public void recreateTrackGridImages() {mImageFactory.recreateTrackGridImages();}
		public Image getPatternImage(string name, float length, bool gamma){return mImageFactory.getPatternImage(name, length, gamma);}

		/// <summary>
		/// Returns null for every name, so GuiStyleManager's instrument-image lookups return null
		/// as well.
		/// </summary>
		public Image getInstrumentImage(string name){return null;}

		public void destroyPool(){mImageFactory.destroyPool();}

		// private
		private void loadImages()
		{
			// Replaces the factory with a new one for the same stored name, dropping this style's
			// reference to the old factory.
			mImageFactory = new PatternImageFactory(mName);
		}
	}
}
