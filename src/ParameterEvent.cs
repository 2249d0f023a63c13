/*
 * Pairs a parameter index with a float value in two public, mutable fields.
 */
using System;

namespace Pelretix.Ts.Core
{
    public class ParameterEvent
    {
        public int Index;
        public float Value; 

        public ParameterEvent(int index, float value)
        {
            Index = index;
            Value = value;
        }
    }
}
