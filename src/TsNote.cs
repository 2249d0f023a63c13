/*
 * Turns MIDI note numbers into spelled names, octave labels and scale degrees, checks scale
 * membership, and maps degrees back to notes. The static constructor fills two lookup tables,
 * in-scale flags and note names, each indexed by packing a scale index, a key index and a pitch
 * class into one integer with the shared shift fields. Scales and Keys are built lazily from
 * parameter domains created without a controller, and reading their counts in the builders
 * triggers that. Names start from a key's letter and accidental, and each later degree takes the
 * spelling nearest the previous one on the chain of fifths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Pelretix.Ts.Core
{
	public class TsNote
	{
        const int NUMNOTES = 12;
        /// <summary>
        /// Indexed by pitch class from C = 0; 1, 3, 6, 8 and 10 are the black keys.
        /// </summary>
        static readonly bool[] blackkeys = { false, true, false, true, false, false, true, false, true, false, true, false };

        /// <summary>
        /// Every static field initialiser, including the name tables declared lower down, runs
        /// before this body, so both builders can use them.
        /// </summary>
        static TsNote()
        {
            EnsureInScaleKeyArray();
            EnsureNamesArray();
        }

        public static bool IsBlackKey(int note)
        {
            return blackkeys[note % NUMNOTES];
        }

        private static List<TsScale> scales;

        /// <summary>
        /// Built on first read and cached; the domain is created with a null controller and each of
        /// its values becomes one TsScale.
        /// </summary>
        public static List<TsScale> Scales
        {
            get 
            {
                if (scales == null)
                {
                    scales = new List<TsScale>();
                    TsScaleParameterDomain domain = new TsScaleParameterDomain(null);
                    foreach (TsParameterValue value in domain.Values)
                    {
                        TsScale scale = new TsScale(value);
                        scales.Add(scale);
                    }
                }
                return scales; 
            }
        }

        private static List<TsKey> keys;

        public static List<TsKey> Keys
        {
            get 
            {
                if (keys == null)
                {
                    keys = new List<TsKey>();
                    TsKeyParameterDomain domain = new TsKeyParameterDomain(null);
                    foreach (TsParameterValue value in domain.Values)
                    {
                        TsKey key = new TsKey(value);
                        keys.Add(key);
                    }
                }
                return keys;
            }
        }

        private static void EnsureInScaleKeyArray()
        {
			// The low field holds the pitch class (12 values) and the next field holds the key.
			// Each width is log2 of its count plus one spare bit.
			bits_pitch_class = (int)(Math.Ceiling(Math.Log((double)NUMNOTES, 2.0)) + 1);
			bits_key = (int)(Math.Ceiling(Math.Log((double)Keys.Count, 2.0)) + 1);
			bits_scale = (int)(Math.Ceiling(Math.Log((double)Scales.Count, 2.0)) + 1);
			int len = (int)(Math.Pow(2.0, (bits_pitch_class + bits_key + bits_scale)));
            // Key shift equals the key field width, wider than the pitch-class field, and scale
            // shift adds the scale width, so the fields never overlap, e.g. pc 3 at key 2 gives
            // 3 + (2 << 6).
            shift_key = bits_key;
            shift_scale = bits_key + bits_scale;

            // Every flag starts false; only the combinations set below count as in scale.
            inscalekeys = new bool[len];

            foreach (TsScale scale in Scales)
            {
                foreach (TsKey key in Keys)
                {
                    // Worked case: a key starting at pitch class 2 and an interval of 4 mark pitch
                    // class 6 for that scale and key.
                    for (int pc = 0; pc < NUMNOTES; ++pc)
                    {
                        foreach (int interval in scale.Intervals)
                        {
                            // The sum is brought up by 12 before it is reduced, so a -1 start
                            // pitch class gives 11.
                            if (pc == ((interval + key.StartPitchClass + NUMNOTES) % NUMNOTES))
                                inscalekeys[(scale.Index << shift_scale) + (key.Index << shift_key) + pc] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no scale or key every note counts as in scale; otherwise the note is reduced to its
        /// pitch class and looked up in the packed table.
        /// </summary>
        public static bool IsInScaleKey(int midiNote, TsScale scale, TsKey key)
        {
            if (inscalekeys == null)
				EnsureInScaleKeyArray();
			if (scale == null || key == null)
				return true;
			int pc = midiNote % NUMNOTES;
			return inscalekeys[(scale.Index << shift_scale) + (key.Index << shift_key) + pc];
        }

        /// <summary>
        /// Repeats the width and shift computation of EnsureInScaleKeyArray, giving the same
        /// values, then fills one name per scale, key and pitch class. Slots for pitch classes
        /// outside a scale stay null. Any exception stops the build and is shown in a message box,
        /// leaving later entries unset.
        /// </summary>
        private static void EnsureNamesArray()
        {
			try
			{
				bits_pitch_class = (int)(Math.Ceiling(Math.Log((double)NUMNOTES, 2.0)) + 1);
				bits_key = (int)(Math.Ceiling(Math.Log((double)Keys.Count, 2.0)) + 1);
				bits_scale = (int)(Math.Ceiling(Math.Log((double)Scales.Count, 2.0)) + 1);
				int len = (int)(Math.Pow(2.0, (bits_pitch_class + bits_key + bits_scale)));
                shift_key = bits_key;
                shift_scale = bits_key + bits_scale;

                names = new string[len];

                foreach (TsScale scale in Scales)
                {
                    foreach (TsKey key in Keys)
                    {
                        // A scale with twelve intervals gets the fixed sharp spelling for every
                        // pitch class, whatever the key.
                        if (scale.Intervals.Count == NUMNOTES)
                        {
                            // Chromatic scale.
                            foreach (int interval in scale.Intervals)
                            {
                                int pc = (key.StartPitchClass + interval + NUMNOTES) % NUMNOTES;
                                try
                                {
                                    // Use the sharp key name.
                                    names[(scale.Index << shift_scale) + (key.Index << shift_key) + pc] = chromaticnames[pc];
                                }
                                catch (Exception ex)
                                {
                                    System.Diagnostics.Debug.WriteLine(String.Format(ex.Message, new object[0]));
                                }
                            }
                        }
                        else
                        {
                            // The natural letter comes from the white-key pitch class and the sign
                            // adds the accidental, e.g. pitch class 11 with sign -1 gives Bb.
                            string root = chromaticnames[key.WhiteKeyPitchClass];

                            if (key.Sign == -1)
                                root += "b";
                            else if (key.Sign == 1)
                                root += "#";

                            // A flat start such as Cb (-1) is brought up to 11 here.
                            int pc = (key.StartPitchClass + NUMNOTES) % NUMNOTES;
                            names[(scale.Index << shift_scale) + (key.Index << shift_key) + pc] = root;
                            // prevPitch is a position in allNoteNames, which orders spellings by
                            // fifths, so a small difference below means few fifths apart.
                            int prevPitch = NoteNameToPitch(root);

                            foreach (int interval in scale.Intervals)
                            {
                                if (interval != 0)
                                {
                                    int nearestPitch = -1000;
                                    string nearestName = "";
                                    pc = (interval + key.StartPitchClass) % NUMNOTES;

                                    // Of up to three spellings of this pitch class, flats are
                                    // dropped in sharp keys and sharps in flat keys, and the one
                                    // closest in fifths to the previous chosen note is kept; the
                                    // -1000 start lets the first allowed one win. For D (position
                                    // 17), pitch class 4 offers E (19), D## (31) and Fb (7), so E
                                    // wins and becomes the next reference.
                                    for (int i = 0; i < 3; i++)
                                    {
                                        string name = noteNames[pc, i];
                                        if (key.Sign == 1 && name.Contains("b"))
                                            name = "";
                                        else if (key.Sign == -1 && name.Contains("#"))
                                            name = "";

                                        if (name != "")
                                        {
                                            int pitch = NoteNameToPitch(name);
                                            int pitchDiff = Math.Abs(pitch - prevPitch);

                                            if (pitchDiff < Math.Abs(nearestPitch - prevPitch))
                                            {
                                                nearestPitch = pitch;
                                                nearestName = name;
                                            }
                                        }
                                    }

                                    prevPitch = nearestPitch;
                                    names[(scale.Index << shift_scale) + (key.Index << shift_key) + pc] = nearestName;
                                }
                            }
                        }
                    }
                }
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
        }

        /// <summary>
        /// Returns the index of the name in allNoteNames, or -1 when it is absent.
        /// </summary>
        private static int NoteNameToPitch(string name)
        {
            for (int i = 0; i < allNoteNames.Length; i++)
            {
                if (name == allNoteNames[i])
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Without a scale or key the number itself is returned as text; otherwise the packed name
        /// table is read, yielding null for pitch classes the scale lacks.
        /// </summary>
        public static string PitchClassName(int midiNote, TsScale scale, TsKey key)
		{
			if (names == null)
				EnsureNamesArray();
			if (scale == null || key == null)
				return midiNote.ToString();
			int pc = midiNote % NUMNOTES;
			return names[(scale.Index << shift_scale) + (key.Index << shift_key) + pc];
		}

        /// <summary>
        /// Returns the Roman numeral of the position where pc matches a scale interval shifted by
        /// the key, or an empty string if none match; e.g. intervals starting 0, 2, 4 with start
        /// pitch class 2 give III for pc 6. Without a scale or key the pitch class indexes the
        /// numerals directly.
        /// </summary>
        public static string PitchClassToDegree(int pc, TsScale scale, TsKey key)
		{
			if (scale == null || key == null)
				return scaleDegreeNames[pc];

            int startPC = key.StartPitchClass;
            
            int degree = 0;
            string retVal = "";

            foreach (int interval in scale.Intervals)
            {
                int check = (interval + startPC + NUMNOTES) % NUMNOTES;

                if (pc == check)
                {
                    retVal = scaleDegreeNames[degree];
                    break;
                }
                ++degree;
            }

            return retVal;
		}

        public static string MidiNoteToDegree(int note, TsScale scale, TsKey key)
		{
			return PitchClassToDegree(note % NUMNOTES, scale, key);
		}
 
        public static string MidiNoteToName(int note, TsScale scale, TsKey key)
		{
			string retVal = null;
			if (note < 0 || note > 127)
			{
				retVal = "";
			}
			else
			{
				// Note 60 falls in octave 4, so in a key that spells it C it becomes C4, padded to
				// five characters.
				int octave = (note / NUMNOTES) - 1;
				int pitch = note % NUMNOTES;
				retVal = PitchClassName(pitch, scale, key);
				// A null or empty name, as for notes outside the scale, gives an empty string
				// instead of a bare octave.
				if (retVal != null && retVal != "")
				{
					retVal = retVal + octave.ToString();
					retVal = retVal.PadRight(5);
				}
				else
					retVal = "";
			}
			return retVal;
		}

		/// <summary>
		/// Inverse of the naming octave: degree 0 with interval 0, start pitch class 0 and octave 4
		/// gives 0 + 0 + 48 + 12 = 60. A missing scale or key, or a degree past the last interval,
		/// gives -1.
		/// </summary>
		public static int DegreeToMidiNote(int octave, int degree, TsScale scale, TsKey key)
		{
	        if (scale == null || key == null || degree >= scale.Intervals.Count)
				return -1;

            int note = scale.Intervals[degree];
            note += key.StartPitchClass; // apply key
            note += NUMNOTES * octave;		// apply octave
			note += NUMNOTES;
			return note;
		}

        private static string[] names;
        private static string[] scaleDegreeNames = { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "XI", "XII" };

        private static int bits_pitch_class;
        private static int bits_key;
        private static int bits_scale;
        private static int shift_key;
        private static int shift_scale;

        private static bool[] inscalekeys = null;

        static string[] chromaticnames =
        {
            "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B"
        };

        /// <summary>
        /// Spellings in order along the chain of fifths from Fbb to B##; NoteNameToPitch uses the
        /// index as a position.
        /// </summary>
        static string[] allNoteNames =
        {
            "Fbb", "Cbb", "Gbb", "Dbb", "Abb", "Ebb", "Bbb",
            "Fb", "Cb", "Gb", "Db", "Ab", "Eb", "Bb",
            "F", "C", "G", "D", "A", "E", "B", "F#", "C#", "G#", "D#", "A#", "E#", "B#",
            "F##", "C##", "G##", "D##", "A##", "E##", "B##"
        };

        /// <summary>
        /// One row per pitch class from C; each row lists up to three spellings, with an empty
        /// string for no entry.
        /// </summary>
        static string[,] noteNames =
        {
            { "C", "B#", "" },
            { "C#", "Db", "B##" },
            { "D", "C##", "" },
            { "D#", "Eb", "" },
            { "E", "D##", "Fb" },
            { "F", "E#", "" },
            { "F#", "E##", "Gb" },
            { "G", "F##", "" },
            { "G#", "Ab", "" },
            { "A", "G##", "" },
            { "A#", "Bb", "" },
            { "B", "A##", "Cb" }
        };
    }
}
