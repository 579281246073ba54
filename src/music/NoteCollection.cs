using System;
using System.Collections;

namespace dradevex.music
{
	/// <summary>
	/// One pattern block on a track. Lengths and pauses are in beats; the length includes the pause
	/// before the block, and the audible part is the pattern's length divided by the speed.
	/// </summary>
	public partial class NoteProvider
	{
		private Pattern mPattern;
		private float   mPreOffset;

		public NoteProvider()
		{
		}

		public NoteProvider(Pattern pattern, string speed, float pre_offset)
		{
			mPattern   = pattern;
			mPreOffset = pre_offset;
			addProperty("speed", "Playback speed of the pattern", speed, "0.5", "1.0", "2.0");
		}

		public Pattern getPattern()
		{
			return mPattern;
		}

		public override string getName()
		{
			return mPattern.getName();
		}

		public float getSpeed()
		{
			return (float)ConvertEx.ToDouble(getPropertyS("speed"));
		}

		public virtual float getLength()
		{
			return mPreOffset + mPattern.getLength() / getSpeed();
		}

		public float getPreOffset()
		{
			return mPreOffset;
		}

		public void setPreOffset(float pre_offset)
		{
			mPreOffset = pre_offset;
		}

		/// <summary>
		/// A new block (new id) with the same pattern, speed and pause.
		/// </summary>
		public NoteProvider clone()
		{
			return new NoteProvider(mPattern, getPropertyS("speed"), mPreOffset);
		}

		/// <summary>
		/// Only collections hold blocks; a single block cannot take one.
		/// </summary>
		public virtual void insertNoteProvider(NoteProvider prov, NoteProvider pos)
		{
			throw new NotSupportedException("A pattern block holds no other blocks");
		}
	}

	/// <summary>
	/// Ordered blocks with a cursor for walking them. Blocks are found by id.
	/// </summary>
	public partial class NoteCollection
	{
		private ArrayList mProviders = new ArrayList();
		private int       mCursor    = -1;

		public NoteCollection()
		{
		}

		public override string getName()
		{
			return getPropertyS("name");
		}

		public int getElementCount()
		{
			return mProviders.Count;
		}

		public NoteProvider getElement(int idx)
		{
			return (NoteProvider)mProviders[idx];
		}

		private int indexOf(NoteProvider prov)
		{
			for (int i = 0; i < mProviders.Count; i++)
			{
				if (getElement(i).getId() == prov.getId())
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Puts the cursor on prov; false when prov is not in this collection.
		/// </summary>
		public bool moveToNoteProvider(NoteProvider prov)
		{
			mCursor = indexOf(prov);
			return mCursor >= 0;
		}

		/// <summary>
		/// Moves the cursor on and returns the block there, null past the end.
		/// </summary>
		public NoteProvider getNextNoteProvider()
		{
			if (mCursor < mProviders.Count)
				mCursor++;
			return (mCursor < mProviders.Count) ? getElement(mCursor) : null;
		}

		/// <summary>
		/// Inserts prov directly before pos, at the end when pos is null or not here.
		/// </summary>
		public override void insertNoteProvider(NoteProvider prov, NoteProvider pos)
		{
			int idx = (pos != null) ? indexOf(pos) : -1;
			if (idx < 0)
				mProviders.Add(prov);
			else
				mProviders.Insert(idx, prov);
		}

		public void deleteNoteProvider(NoteProvider prov)
		{
			int idx = indexOf(prov);
			if (idx >= 0)
				mProviders.RemoveAt(idx);
		}

		/// <summary>
		/// The first block whose span, counted from the start, ends at or after beat; null past the
		/// end.
		/// </summary>
		public NoteProvider getNoteProviderFromPos(float beat)
		{
			float end = 0;
			foreach (NoteProvider prov in mProviders)
			{
				end += prov.getLength();
				if (end >= beat)
					return prov;
			}
			return null;
		}

		public override float getLength()
		{
			float length = getPreOffset();
			foreach (NoteProvider prov in mProviders)
				length += prov.getLength();
			return length;
		}
	}

	/// <summary>
	/// A named row of blocks played by one instrument. The instrument voice carries the track's
	/// Volume (0..100) and Mute ("1" muted).
	/// </summary>
	public partial class Track
	{
		private InstrumentMoniker mInstrument;
		private Object            mInstrumentVoice = new Object();

		public Track(string name, InstrumentMoniker instrument)
		{
			addProperty("name", "Name of the track", name);
			mInstrumentVoice.addProperty("refname", "Instrument of the track", instrument.getName());
			mInstrumentVoice.addProperty("Volume", "Volume of the track, 0 to 100", "80");
			mInstrumentVoice.addProperty("Mute", "1 silences the track", "0", "0", "1");
			setInstrument(instrument);
		}

		public InstrumentMoniker getInstrumentMoniker()
		{
			return mInstrument;
		}

		public void setInstrument(InstrumentMoniker instrument)
		{
			mInstrument = instrument;
			mInstrumentVoice.setPropertyS("refname", instrument.getName());
		}

		public Object getInstrumentVoice()
		{
			return mInstrumentVoice;
		}
	}

	public partial class TrackCollection
	{
		private ArrayList   mTracks = new ArrayList();
		private MusicEngine mEngine;

		public TrackCollection(MusicEngine engine)
		{
			mEngine = engine;
		}

		public virtual unsafe void Dispose()
		{
			if (mFree){
				this.mNative = null;
			}
		}

		public int getElementCount()
		{
			return mTracks.Count;
		}

		public Track getElement(int idx)
		{
			return (Track)mTracks[idx];
		}

		/// <summary>
		/// Appends an empty track playing the library's first instrument.
		/// </summary>
		public Track addElement()
		{
			Track track = new Track("Track " + (mTracks.Count + 1), mEngine.getInstruments().getElement(0));
			mTracks.Add(track);
			return track;
		}

		internal void addElement(Track track)
		{
			mTracks.Add(track);
		}

		public void removeElement(int idx)
		{
			mTracks.RemoveAt(idx);
		}

		internal void clear()
		{
			mTracks.Clear();
		}

		/// <summary>
		/// One beat (a bar of four quarters) in ms: 240000 / bpm.
		/// </summary>
		public int getBeatDuration()
		{
			return 240000 / mEngine.getBpm();
		}
	}
}
