// Stand-in for the sound device these machines lack: the player keeps its state and prints one line
// for each play, stop and reset, naming what would sound.
using System;
using System.Diagnostics;

namespace dradevex.music
{
	public partial class AudioPlayer
	{
		private MusicEngine mEngine;
		private Object      mSource   = null;
		private bool        mLoop     = false;
		private uint        mStart    = 0;
		private uint        mEnd      = 0;
		private long        mPosition = 0;
		private Stopwatch   mClock    = new Stopwatch();

		internal AudioPlayer(MusicEngine engine)
		{
			mEngine = engine;
		}

		public virtual unsafe void Dispose()
		{
			if (mFree){
				this.mNative = null;
			}
		}

		/// <summary>
		/// What a preview player plays: a pattern or an instrument. Without one it plays the song.
		/// </summary>
		internal void setSource(Object source)
		{
			mSource = source;
			mClock.Reset();
		}

		public void play()
		{
			mClock.Start();
			print("play");
		}

		public void stop()
		{
			mClock.Stop();
			print("stop");
		}

		/// <summary>
		/// Back to the start offset.
		/// </summary>
		public void reset()
		{
			mClock.Reset();
			mPosition = mStart;
			print("reset");
		}

		public bool isPlaying()
		{
			return mClock.IsRunning;
		}

		public void setLoop(bool loop)
		{
			mLoop = loop;
		}

		/// <summary>
		/// Offsets in ms; both 0 play the whole song.
		/// </summary>
		public void setPlayStartoffset(uint ms)
		{
			mStart    = ms;
			mPosition = ms;
		}

		public void setPlayEndoffset(uint ms)
		{
			mEnd = ms;
		}

		private void print(string action)
		{
			string what = (mSource != null)
				? (mSource is Pattern ? "pattern" : "instrument") + " \"" + mSource.getName() + "\""
				: "song of " + mEngine.getTracks().getElementCount() + " tracks, " + mEngine.getLength() + " beats at " + mEngine.getBpm() + " bpm";
			string range = (mStart == 0 && mEnd == 0) ? "whole song" : mStart + "-" + mEnd + " ms";
			Console.WriteLine("AudioPlayer: " + action + " " + what + ((mSource == null) ? ", range " + range : "")
				+ ", at " + (mPosition + mClock.ElapsedMilliseconds) + " ms" + (mLoop ? ", looped" : ""));
		}
	}
}
