/*
 * Holds one selectable value of a parameter domain: its float Value, the short and long text shown
 * for it, a tooltip, optional user data, and its position in the domain's list. The owning domain
 * assigns Index and Value after construction, and the text getters fall back to the float when no
 * text was given.
 */
using System;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// TsParameterValue is the combination of an actual value,
    /// and display information for the method UserInterface.DisplyValue()
    /// </summary>
    public class TsParameterValue
    {
        TsParameterDomain parameterDomain;
        string toolTip;
        float value;
        string displayValue;
        string longDisplayValue;
        object[] userData;
        /// <summary>
        /// Position within the domain's values list, set by InitializeIndexes and used as the
        /// starting point for successor and predecessor lookups.
        /// </summary>
        int index;

        public TsParameterValue(TsParameterDomain parameterDomain, float value, string displayValue, string longDisplayValue, string toolTip)
            : this(parameterDomain, value, displayValue, longDisplayValue, toolTip, null)
        { 
        }
        public TsParameterValue(TsParameterDomain parameterDomain, float value, string displayValue, string longDisplayValue, string toolTip, params object[] userData)
        {
            this.parameterDomain = parameterDomain;
            this.value = value;
            // Null texts are stored as empty strings, which the getters below then treat as
            // missing.
            this.displayValue = displayValue == null ? String.Empty : displayValue;
            this.longDisplayValue = longDisplayValue == null ? String.Empty : longDisplayValue;
            this.toolTip = toolTip == null ? String.Empty : toolTip;
            this.userData = userData;
        }

        public TsParameterDomain Domain
        {
            get { return parameterDomain; }
            internal set { parameterDomain = value; }
        }
        public int Index
        {
            get { return index; }
            internal set { index = value; }
        }


        public float Value
        {
            get { return value; }
            set { this.value = value; }
        }
        public string DisplayValue
        {
            get 
            {
                // With empty text the float is shown instead, so a Value of 0.25 displays as 0.25
                // in the current culture's number format.
                if (displayValue == null || displayValue.Length == 0)
                    return this.value.ToString();
                else
                    return displayValue; 
            }
            internal set { displayValue = value; }
        }
        public string LongDisplayValue
        {
            get
            {
                if (longDisplayValue == null || longDisplayValue.Length == 0)
                    return this.value.ToString();
                else
                    return longDisplayValue;
            }
            internal set { longDisplayValue = value; }
        }

        public string ToolTip
        {
            get { return toolTip; }
            internal set { toolTip = value; }
        }

        /// <summary>
        /// Prefers the long text. Otherwise it uses DisplayValue, adding the domain's Label after a
        /// space when the label is non-empty.
        /// </summary>
        public override string ToString()
        {
            if (longDisplayValue != null && longDisplayValue.Length > 0)
                return longDisplayValue;
            if (parameterDomain.Label.Length > 0)
                return DisplayValue + " " + parameterDomain.Label;
            else
                return DisplayValue;
        }
        /// <summary>
        /// Chord values keep their interval array as element 0. Values built with the five-argument
        /// constructor have null here.
        /// </summary>
        public object[] UserData
        {
            get { return userData; }
            set { userData = value; }
        }
    }
}
