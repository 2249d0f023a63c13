using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// This abstract class implements functionality common to all specific ParameterDomains.
    /// </summary>
    public abstract class TsParameterDomain
    {
        // the parameter domain's list of parameter values.
        protected List<TsParameterValue> values;

        // when the domain's list of values is changed, domainTimeStamp is set to DateTime.Now
        private DateTime domainTimeStamp;

        // when the domain value changes, valueTimeStamp is set to DateTime.Now
        private DateTime valueTimeStamp;

        private IParameterDomainFilter filter;

        // the controller that is owning this domain
        private TsController controller;

        /// <summary>
        /// Both time stamps start at construction time, so any later change gives a newer stamp
        /// that observers can compare against.
        /// </summary>
        public TsParameterDomain(TsController controller) {
            // this is a reference to the TsController
            this.controller = controller;

            // we initialize the timer to now
            domainTimeStamp = DateTime.Now;
            valueTimeStamp = DateTime.Now;
        }

        /// <summary>
        /// ParameterType of object that has this domain
        /// </summary>
        abstract public ParameterTypes Type { get; }

        /// <summary>
        /// Two letter name of the ParameterDomain
        /// </summary>
        abstract public string Name { get; }

        /// <summary>
        /// Long name of the ParameterDomain
        /// </summary>
        abstract public string LongName { get; }

        /// <summary>
        /// Label used in numeric/float type Parameter domains,
        /// used to make the parameter value text more human readable.
        /// </summary>
        abstract public string Label { get; }

        /// <summary>
        /// ToolTip used for parameter value
        /// </summary>
        abstract public string ToolTip { get; }

        public TsController Controller
        {
            get { return controller; }
            set { controller = value; }
        }

        /// <summary>
        /// Changing the filter changes which values are reachable, so the domain stamp is refreshed
        /// to mark the list as changed.
        /// </summary>
        public virtual IParameterDomainFilter Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                DomainTimeStamp = DateTime.Now; // update domainTimeStamp
            }
        }

        /// <summary>
        /// By default a domain's index is its ParameterTypes value, which is also the key used for
        /// the global flag in the program.
        /// </summary>
        public virtual int Index
        {
            get { return (int)this.Type; }
        }

        public virtual bool ValueIsIndex
        {
            get { return true; }
        }

        public virtual bool CanBeGlobal
        {
            get { return false; }
        }

        /// <summary>
        /// Domains that cannot be global always report false and ignore writes, so Controller is
        /// only dereferenced when CanBeGlobal is true.
        /// </summary>
        public virtual bool IsGlobal
        {
            get
            {
                if (CanBeGlobal)
                    return Controller.Program.GetParameterIsGlobal(Index);
                else
                    return false;
            }
            set
            {
                if (CanBeGlobal)
                {
                    Controller.Program.SetParameterIsGlobal(Index, value);
                    this.DomainTimeStamp = DateTime.Now;
                }
            }
        }

        public virtual List<TsParameterValue> Values
        {
            get { return values; }
        }

        /// <summary>
        /// Given a float, this function returns the nearest TsParameterValue
        /// </summary>
        /// <param name="number">The float to match to one of the TsParameterValues in our Values list</param>
        /// <returns>The matching TsParameterValue</returns>
        public virtual TsParameterValue FromFloat(float number)
        {
            // step through the possible values backwards,
            // and return the first one with lower value than number
            for (int i = Values.Count - 1; i > 0; i--)
                if (number >= Values[i].Value)
                    return Values[i];
            // if nothing smaller was found, 
            // we just return the first value in our list
            return Values[0];
        }

        /// <summary>
        /// Initialize the parameter domain Values list with 
        /// actual Value floats in the range [start, start+(length-1)*increment]
        /// </summary>
        /// <param name="start">the starting value</param>
        /// <param name="increment">the incremental increase from one item to the next</param>
        public virtual void InitializeValues(float start, float increment)
        {
            float value = start;
            foreach (TsParameterValue v in values)
            {
                v.Value = value;
                value += increment;
            }
            DomainTimeStamp = DateTime.Now; // update domainTimeStamp
        }
        /// <summary>
        /// Spreads values evenly over [0, 1): with 4 values they become 0, 0.25, 0.5, 0.75. Calling
        /// this on an empty list divides by zero and yields infinity, which is harmless since the
        /// loop does nothing.
        /// </summary>
        public virtual void InitializeValues()
        {
            float increment = 1.0f / values.Count;
            InitializeValues(0.0f, increment);
        }

        /// <summary>
        /// Must run after the list is fully built, and again if it is reordered, since navigation
        /// uses these indexes as list positions.
        /// </summary>
        public virtual void InitializeIndexes()
        {
            int i = 0;
            foreach (TsParameterValue v in values)
            {
                v.Index = i++;
            }
            DomainTimeStamp = DateTime.Now; // update domainTimeStamp
        }

        /// <summary>
        /// Returns the next value after current that passes the filter, skipping invalid ones, or null
        /// at the end of the list. The filter is applied whether or not filtered is set.
        /// </summary>
        public virtual TsParameterValue GetSuccessor(TsParameterValue current, bool filtered)
        {
            for (int i = current.Index; i < values.Count - 1; i++)
            {
                TsParameterValue candidate = values[i + 1];
                if (Filter == null)
                    return candidate;
                if (Filter.IsValid(candidate))
                    return candidate;
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetSuccessor walking downward; returns null when current is first or no earlier
        /// value passes the filter.
        /// </summary>
        public virtual TsParameterValue GetPredecessor(TsParameterValue current, bool filtered)
        {
            for (int i = current.Index; i > 0; i--)
            {
                TsParameterValue candidate = values[i - 1];
                if (Filter == null)
                    return candidate;
                if (Filter.IsValid(candidate))
                    return candidate;
            }
            return null;
        }

        public virtual DateTime DomainTimeStamp
        {
            get { return domainTimeStamp; }
            set { domainTimeStamp = value; }
        }
        public virtual DateTime ValueTimeStamp
        {
            get { return valueTimeStamp; }
            set { valueTimeStamp = value; }
        }
    }
}
