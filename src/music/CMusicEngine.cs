/*
 * Declares the audio-player callback interface, a wrapper around a native audio player, and part
 * of the engine class, which holds the pattern, instrument and track collections plus two players.
 */
using System;
using dradevex.net;

namespace dradevex.music { 
	public interface IAudioPlayerCb  {
		void OnAudioPlayerChanged(int reason, double position);
	}
	
	public partial class AudioPlayer : IDisposable
	{
        public unsafe CAudioPlayer* mNative;

public bool mFree;
		private IAudioPlayerCb			mCallback;

		public unsafe AudioPlayer(CAudioPlayer* native) {
			mNative=native;
			mFree = false;
		}
	}

    public partial class MusicEngine
    {
        private unsafe CMusicEngine*	mNative;

		private PatternCollection		mPatternCollection;
		private InstrumentCollection	mInstrumentCollection;
		private TrackCollection			mTrackCollection;
		
		public AudioPlayer				Player;
		public AudioPlayer				PreviewPlayer;

 		/// <summary>
 		/// Calls the module's runtime initialize entry point, while uninit calls the matching
 		/// terminate.
 		/// </summary>
 		public  static void init() 
		{
			Module.__crt_dll_initialize(); 
		}

		public  static void uninit() 
		{
			Module.__crt_dll_terminate(); 
		}

		/// <summary>
		/// Returns the held wrapper itself, so no new object is built per call.
		/// </summary>
		public InstrumentCollection getInstruments()
		{
			return mInstrumentCollection;
		}

        public PatternCollection getPatterns()
		{
			return mPatternCollection;
		}

		public TrackCollection getTracks()
		{
			return mTrackCollection;
		}
    }

}
