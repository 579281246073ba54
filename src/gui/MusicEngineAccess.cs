using dradevex.music;

namespace dradevex.gui
{
	/// <summary>
	/// Joins the engine and the track views; me() is null until init.
	/// </summary>
	public class MusicEngineAccess
	{
		private static MusicEngineAccess mInstance = null;

		private MusicEngine       mEngine;
		private GuiTrackContainer mTrackContainer;

		private MusicEngineAccess(MusicEngine engine, GuiTrackContainer track_container)
		{
			mEngine         = engine;
			mTrackContainer = track_container;
		}

		public static void init(MusicEngine engine, GuiTrackContainer track_container)
		{
			mInstance = new MusicEngineAccess(engine, track_container);
		}

		public static MusicEngineAccess me()
		{
			return mInstance;
		}

		public MusicEngine engine() { return mEngine; }
		public GuiTrackContainer getTrackContainer() { return mTrackContainer; }

		/// <summary>
		/// Makes the views match the engine: a view for each engine track that has none yet, and
		/// each lane refilled with the track's blocks in order.
		/// </summary>
		public void update()
		{
			TrackCollection tracks = mEngine.getTracks();
			for (int i = 0; i < tracks.getElementCount(); i++)
			{
				Track track = tracks.getElement(i);
				if (i >= mTrackContainer.getTrackCount())
					mTrackContainer.add(track);

				GuiTrackPattern lane = mTrackContainer.getTrack(i).getTrackPattern();
				lane.addPatternBegin();
				for (int k = 0; k < track.getElementCount(); k++)
					lane.addPattern(track.getElement(k));
				lane.addPatternEnd();
			}
		}
	}
}
