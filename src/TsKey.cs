/*
 * Identifies a key by its index, the pitch class of its natural letter and a sign of -1 for flat
 * or 1 for sharp, which TsNote uses to name and place notes.
 */
using System;

namespace Pelretix.Ts.Core
{
    public class TsKey
    {
        private int whiteKeyPitchClass;
        private int sign;
        private int index;

        /// <summary>
        /// Reads the letter pitch class from UserData[0] and the sign from UserData[1], both cast
        /// to int.
        /// </summary>
        public TsKey(TsParameterValue keyParam) : this(keyParam.Index, (int)keyParam.UserData[0], (int)keyParam.UserData[1])
        {
        }

        public TsKey(int index, int whiteKeyPitchClass, int sign) 
        {
            this.index = index;
            this.whiteKeyPitchClass = whiteKeyPitchClass;
            this.sign = sign;
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public int WhiteKeyPitchClass 
        {
            get { return whiteKeyPitchClass; }
            set { whiteKeyPitchClass = value; }
        }

        public int Sign
        {
            get { return sign; }
            set { sign = value; }
        }

        public int StartPitchClass 
        {
            // Can be -1 or 12 at the edges, e.g. Cb gives -1; callers add 12 and reduce it with % 12.
            get { return whiteKeyPitchClass + sign; }
        }
    }
}
