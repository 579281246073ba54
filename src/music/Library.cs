/*
 * Keeps the library's patterns and instruments as engine objects whose name and category are
 * string properties, held in insertion order. A pattern adds its length in beats and its list of
 * notes, and create() turns it into a block ready to place on a track. The two collections only
 * append and look elements up by name, returning null when no name matches.
 */
using System;
using System.Collections;

namespace dradevex.music
{
	/// <summary>
	/// A pattern of the library: its length in beats and its notes.
	/// </summary>
	public partial class Pattern
	{
		/// <summary>
		/// Position and length in beats from the pattern's start; pitch as a MIDI note number.
		/// </summary>
		public struct Note
		{
			public float Pos;
			public float Length;
			public int   Pitch;
		}

		private float     mLength;
		private ArrayList mNotes = new ArrayList();

		/// <summary>
		/// The name goes into the "name" property, which getName and the collections' find read;
		/// the length stays a plain field outside the property list.
		/// </summary>
		public Pattern(string name, string category, float length)
		{
			addProperty("name", "Name of the pattern", name);
			addProperty("category", "Category of the pattern", category);
			mLength = length;
		}

		public string getCategory()
		{
			return getPropertyS("category");
		}

		public float getLength()
		{
			return mLength;
		}

		public ArrayList getNotes()
		{
			// The live list comes back, so a caller adding or removing entries changes the pattern
			// itself.
			return mNotes;
		}

		internal void addNote(float pos, float length, int pitch)
		{
			// Note is a struct, so the list stores a boxed copy; changing a Note taken from
			// getNotes later does not alter the stored one.
			Note note;
			note.Pos    = pos;
			note.Length = length;
			note.Pitch  = pitch;
			mNotes.Add(note);
		}

		/// <summary>
		/// A new block of this pattern at normal speed without a pause.
		/// </summary>
		public NoteProvider create()
		{
			// With speed 1.0 and no pause the block's length equals the pattern's: a 4-beat
			// pattern gives 0 + 4 / 1.0 = 4 beats.
			return new NoteProvider(this, "1.0", 0);
		}
	}

	public partial class InstrumentMoniker
	{
		public InstrumentMoniker(string name, string category)
		{
			addProperty("name", "Name of the instrument", name);
			addProperty("category", "Category of the instrument", category);
		}

		public string getCategory()
		{
			return getPropertyS("category");
		}
	}

	public partial class PatternCollection
	{
		private ArrayList mPatterns = new ArrayList();

		public PatternCollection()
		{
		}

		public int getElementCount() { return mPatterns.Count; }
		public Pattern getElement(int idx) { return (Pattern)mPatterns[idx]; }

		internal void addElement(Pattern pattern)
		{
			mPatterns.Add(pattern);
		}

		internal Pattern find(string name)
		{
			// With duplicate names the pattern added first wins.
			return (Pattern)Object.findByName(mPatterns, name);
		}
	}

	public partial class InstrumentCollection
	{
		private ArrayList mInstruments = new ArrayList();

		public InstrumentCollection()
		{
		}

		public int getElementCount() { return mInstruments.Count; }
		public InstrumentMoniker getElement(int idx) { return (InstrumentMoniker)mInstruments[idx]; }

		internal void addElement(InstrumentMoniker instrument)
		{
			mInstruments.Add(instrument);
		}

		internal InstrumentMoniker find(string name)
		{
			return (InstrumentMoniker)Object.findByName(mInstruments, name);
		}
	}
}
