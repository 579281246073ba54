using System.Drawing;

namespace dradevex.gui
{
	/// <summary>
	/// GuiSettings enthält die Konfigurationsseinstellungen der GUI
	/// </summary>
	public class GuiSettings
	{
		// instance
		private static GuiSettings mInstance = null;
		
		// configurable properties
		private int mGridWidth					= GuiProperties.me().TrackPanelGrid.GridWidth;
		private int mGridHeight					= GuiProperties.me().TrackPanelGrid.GridHeight;
		private int mGridSpaceWidth				= GuiProperties.me().TrackPanelGrid.GridSpaceWidth;
		private int mGridSpaceHeight			= GuiProperties.me().TrackPanelGrid.GridSpaceHeight;
	
		private int mTrackInfoBarHeight			= GuiProperties.me().TrackPanelGrid.TrackInfoBarHeight;
		private int mTrackInfoBarBorder			= GuiProperties.me().TrackPanelGrid.TrackInfoBarBorder;
	
		private int mPreSelOffset				= GuiProperties.me().TrackPanelGrid.PreSelOffset;
		private int mGridsPerBar				= GuiProperties.me().TrackPanelGrid.GridsPerBar;

		// to calculate pixel to time conversions
		private int mGridWidthFix	= GuiProperties.me().TrackPanelGrid.GridWidth;
		private int mGridHeightFix	= GuiProperties.me().TrackPanelGrid.GridHeight;

		private int mTrackWidth		= GuiProperties.me().TrackPanelGrid.TrackWidth;
		private int mTrackHeight	= GuiProperties.me().TrackPanelGrid.TrackHeight;
		private int mInstrWidth		= GuiProperties.me().TrackPanelGrid.InstrWidth;

		// Farben
		private Color mGridColor		= GuiProperties.me().TrackPanelGrid.GridColor;
		private Color mGridColorBar		= GuiProperties.me().TrackPanelGrid.GridColorBar;
		
		private Color mColBack			 = GuiProperties.me().TrackColor.ColBack;
		private Color mColBackInstr		 = GuiProperties.me().TrackColor.ColBackInstr;
		private Color mColTrackNormal	 = GuiProperties.me().TrackColor.ColNormal;
		private Color mColTrackSelect	 = GuiProperties.me().TrackColor.ColSelect;

		public GuiSettings()
		{
		}

		public static GuiSettings me()
		{
			if (mInstance == null) mInstance = new GuiSettings();
			return mInstance;
		}

		// setzt die breite des grids; in der Breite ist der gesamte Bereich
		// eines Blockes enthalten, also die Breite der Grid-Grafik + der Zwischenraum
		// zwischen zwei Grids
		public void setGridWidthHeight(int width, int height)
		{
			mGridWidth	= width;
			mGridHeight = height;
		}

		// getter und setter für Breite des grids
		public int getGridWidth()			{return mGridWidth;}
		public int getGridHeight()			{return mGridHeight;}

		public int getGridWidthFix()		{return mGridWidthFix;}
		public int getGridHeightFix()		{return mGridHeightFix;}
		public int getGridSpaceWidth()		{return mGridSpaceWidth;}
		public int getGridSpaceHeight()		{return mGridSpaceHeight;}

		public int getTrackInfoBarHeight()	{return mTrackInfoBarHeight;}
		public int getTrackInfoBarBorder()	{return mTrackInfoBarBorder;}

		public int	getPreSelOffset()		{return mPreSelOffset;}
		public int	getGridsPerBar()		{return mGridsPerBar;}
		public int	getTrackWidth()			{return mTrackWidth;}
		public int	getTrackHeight()		{return mTrackHeight;}

		public Color getGridColor()			{return mGridColor;}
		public Color getGridColorBar()		{return mGridColorBar;}
		public Color getColTrackNormal()	{return mColTrackNormal;}
		public Color getColTrackSelect()	{return mColTrackSelect;}

		public Color getColBack()			{return mColBack;}
		public Color getColBackInstr()		{return mColBackInstr;}

		// berechnet die beatzahl zu einer bestimmten grid-position 
		// in pixeln
		// Vorbedingung: nur die TrackPatternContainer Koordinaten sind erlaubt,
		// es wird nur die Breite eines Blockes+Grid mit einbezogen.
		public float calcPixelToBeat(int px)
		{
			int block_plus_grid_width = getGridWidth() + getGridSpaceWidth();
			// A beat spans one grid cell plus its gap for each grid per bar. Example: width 20,
			// gap 2, 4 grids per bar gives 88 px per beat, so px 176 is 2 beats.
			float one_block = (float)block_plus_grid_width * (float)getGridsPerBar();
			float beats =  px / one_block;
			return beats;
		}

		// berechnet die breite eines Beats in Pixel
		public int calcBeatToPixel(float beats)
		{
			int block_plus_grid_width = getGridWidth() + getGridSpaceWidth();
			float one_block = (float)block_plus_grid_width * (float)getGridsPerBar();
			// Truncates toward zero, so 1.99 beats at 88 px per beat gives 175 px, not 176.
			int px = (int)(one_block * beats);
			return px;
		}

		// berechnet aus einer zeit in ms die beats
		public float calcTimeToBeat(int time_ms)
		{
			int beat_duration = MusicEngineAccess.me().engine().getTracks().getBeatDuration();
			// Divides by the engine's beat duration, which must not be zero. With float division
			// zero gives Infinity or NaN instead of an exception.
			float beat = (float)time_ms / (float)beat_duration;
			return beat;
		}
		
        // Rundung auf Grid-Length
		public float roundLength(float length)
		{
			// Returns a grid count, not beats: length in beats times grids per bar, rounded half
			// up. Example: 1.1 beats at 4 grids per bar gives 4.9, which rounds to 5. The cast
			// truncates, so negative input does not round correctly.
			return (int)((length * getGridsPerBar()) + 0.5f);
		}

		// Berechnet aus einer Dauer in Beats (1/4 Note) die Pixel-Länge des Patterns 
		public int getPatternSize(float length)
		{
			float w			= me().getGridWidth();
			float wSpace	= me().getGridSpaceWidth();
			float cells	= this.roundLength(length);
										
			// n grid cells with n-1 gaps between them, so the last gap is left out. Example: width
			// 20, gap 2, 5 cells gives 22*5-2 = 108 px.
			return (int)((w+wSpace)*cells - wSpace);
		}

	}
} // namespace dradevex.gui
