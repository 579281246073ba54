using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	/// <summary>
	/// Hier werden die Objekte des Pattern-Bereichs und des 
	/// Instrumenten-bereichs zussammengefasst.
	/// </summary>
	public class GuiTrack
	{
		private GuiTrackInstrument mTrackInstrument;
		private dradevex.music.Track mMusicEngineTrack;		// referenz zum model

		private GuiTrackPattern mTrackPattern;
		public int mIdx;

		// der TrackPattern und der TrackInstrument werden anschlißend 
		// zu einem Track zusammengefasst
		public GuiTrack(dradevex.music.Track me_track, int idx)
		{
			mIdx = idx;
			add(idx, me_track);
		}

		private void add(int idx, dradevex.music.Track me_track)
		{
			mMusicEngineTrack = me_track;
			
			// erstelle die gui-objekte
			mTrackPattern = new GuiTrackPattern(this);
			// Both parts need the parent set, because this.add must run before the parts are used.
			mTrackInstrument  = new GuiTrackInstrument(this, me_track.getInstrumentMoniker());
		}

		// setzt die positionen des track-pattern und track-instrument
		// dx und dy sind verschiebungen für den gesamten Track
		public void resize(int idx, int dx, int dy, int parent_width)
		{
			int width	= GuiSettings.me().getGridWidth();
			int height	= GuiSettings.me().getGridHeight();
			int wSpace	= GuiSettings.me().getGridSpaceWidth();
			int hSpace	= GuiSettings.me().getGridSpaceHeight();

			int bar_height = GuiSettings.me().getTrackInfoBarHeight()+GuiSettings.me().getTrackInfoBarBorder();
				
			// Resizing
			int new_width = width * GuiSettings.me().getTrackWidth();
			// The size is set only when it has changed, to avoid needless resize events.
			if (mTrackPattern.Size.Width != new_width
				|| mTrackPattern.Size.Height != height
				|| mTrackInstrument.Size.Width != parent_width)
			{
				mTrackPattern.Size = new Size(width*GuiSettings.me().getTrackWidth(), height);
				mTrackInstrument.Size = new Size(parent_width, height);
			}
			
			// recalc location
			int y = bar_height + (height+hSpace) * idx;
			
			if ( mTrackPattern.Location.X == dx 
				&& mTrackPattern.Location.Y == y + dy)
			{
				// The comparison covers only the pattern position, so if it is unchanged the
				// instrument cell is not moved either.
				return;
			}
			
			mTrackPattern.Location = new Point(dx, y+dy);
			// The instrument cell ignores the scroll offset, because its own container is moved by
			// the scroll instead.
			mTrackInstrument.Location = new Point(0, y);
		}

		// getter to the track of the musicengine
		public dradevex.music.Track getMusicEngineTrack() {return mMusicEngineTrack;}
		
		// tell everyobody that this track is selected, now.
		public void select()
		{
			mTrackPattern.select();
		}

		// getter
		public GuiTrackInstrument getTrackInstrument(){return mTrackInstrument;}
		public GuiTrackPattern getTrackPattern(){return mTrackPattern;}
	}
}
