/*
 * Describes a chord as a list of intervals and a list of voicing octaves, both copied out of the
 * int arrays held in UserData[0] of the chord and voicing parameter values. The static constructor
 * builds AllChords once, one entry per value of a chord domain created without a controller, each
 * with no voicing and therefore empty Voicings.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    public class TsChord
    {
        private static List<TsChord> allChords;
        private TsParameterValue _chordParameter;
        private TsParameterValue _voicingParameter;

        /// <summary>
        /// Runs before any TsChord is used, so AllChords is filled on first access.
        /// </summary>
        static TsChord()
        {
            TSChordParameterDomain domain = new TSChordParameterDomain(null);
            allChords = new List<TsChord>(domain.Values.Count);
            foreach (TsParameterValue value in domain.Values)
            {
                TsChord chord = new TsChord(value, null);
                allChords.Add(chord);
            }
        }

        private List<int> intervals = new List<int>();
        private List<int> voicings = new List<int>();

        public TsChord(TsParameterValue chord, TsParameterValue voicing) 
        { 
            ChordParameter = chord; 
            VoicingParameter = voicing; 
        }

        public static List<TsChord> AllChords
        {
            get { return allChords; }
        }

        public List<int> Intervals
        {
            get { return intervals; }
            set { intervals = value; }
        }

        public List<int> Voicings
        {
            get { return voicings; }
            set { voicings = value; }
        }

        public TsParameterValue ChordParameter
         {
             get { return _chordParameter; }
             private set
             {
                 _chordParameter = value;
                 // Cleared first so a new value replaces the intervals instead of adding to them;
                 // UserData[0] must hold an int[] or the cast throws.
                 intervals.Clear();
                 if (_chordParameter != null)
                     foreach (int interval in (int[])_chordParameter.UserData[0])
                         intervals.Add(interval);
             }
         }

         public TsParameterValue VoicingParameter
         {
             get { return _voicingParameter; }
             private set
             {
                 _voicingParameter = value;
                 voicings.Clear();
                 if (_voicingParameter != null)
                     foreach (int octave in (int[])_voicingParameter.UserData[0])
                         voicings.Add(octave);
             }
         }
    }
}
