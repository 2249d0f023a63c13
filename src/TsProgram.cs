/*
 * A program node in the parameter tree that owns a list of progressions and sends child parameter
 * reads, writes and dependency updates to the current progression. The constructor builds one
 * default progression, one local parameter for the progression index, and thirteen child override
 * slots seeded with domain defaults, and marks every domain as global. GetXml and SetXml write and
 * read a "pgm" element holding the id, the name, three parameter sections and the progressions.
 * SetXml rebuilds the progressions one at a time, making each current while it loads, and hands
 * the domain snapshot taken after the global settings to RestoreDomainSnapshot at the end. Setting
 * ProgressionIndex retargets the step index domain and returns the progression to its first step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Pelretix.Ts.Core
{
	public class TsProgram : TsParameterNode
	{
		string _name;
		List<TsProgression> _progressions;
		int _index = 0;
		int _progressionIndex = 0;
		
		public TsProgram(string name, TsController controller) : this(controller)
		{
			Name = name;
		}
        /// <summary>
        /// The mouse wheel starts on the Chord parameter type.
        /// </summary>
        int mouseWheelParameterIndex = (int)ParameterTypes.Chord;

        /// <summary>
        /// One flag per entry in Domains.List, all true after construction, read and written by
        /// index.
        /// </summary>
        bool[] _isGlobalList;

		public TsProgram(TsController controller)
			: base(controller)
		{
			// Progressions are created first so Progression is not null when
			// InitializeProgressions sets ProgressionIndex.
			this.InitializeProgressions();
			
			this.LocalParameters = new TsParameterValue[1];
            this.LocalParameters[0] = this.Controller.Domains.ProgressionIndex.Default;
        
            this.CalculatedDependencies = new TsParameterValue[1];
        
			// Indices returned by GetChildOverrideIndex point into this array, so the slot order
			// is fixed.
			this.ChildOverrideParameters = new TsParameterValue[13];
			this.ChildOverrideParameters[0] = this.Controller.Domains.Space.Default;
			this.ChildOverrideParameters[1] = this.Controller.Domains.Scale.Default;
			this.ChildOverrideParameters[2] = this.Controller.Domains.Key.Default;
			this.ChildOverrideParameters[3] = this.Controller.Domains.CellLabel.Default;
			this.ChildOverrideParameters[4] = this.Controller.Domains.Chord.Default;
			this.ChildOverrideParameters[5] = this.Controller.Domains.Voicing.Default;
			this.ChildOverrideParameters[6] = this.Controller.Domains.ChordAssist.Default;
			this.ChildOverrideParameters[7] = this.Controller.Domains.MidiInputMode.Default;
			
			this.ChildOverrideParameters[8] = this.Controller.Domains.StepDuration.Default;
			this.ChildOverrideParameters[9] = this.Controller.Domains.StepEnterAction.Default;
			this.ChildOverrideParameters[10] = this.Controller.Domains.StepNote.Default;
			this.ChildOverrideParameters[11] = this.Controller.Domains.StepDegree.Default;
			this.ChildOverrideParameters[12] = this.Controller.Domains.StepVelocity.Default;
		
			this._isGlobalList = new bool[this.Controller.Domains.List.Count];
			for (int i = 0; i < this._isGlobalList.Length; i++)
			{
				this._isGlobalList[i] = true;
			}
		}
		
		
		/// <summary>
		/// Narrows the base lookup to global domains: if the base finds slot 4 (Chord) but the
		/// Chord domain is not global, the result is -1 and this program does not override it.
		/// </summary>
		protected override int GetChildOverrideIndex(int type)
		{
			int index = base.GetChildOverrideIndex(type);
			if (index > -1 && this.ChildOverrideParameters[index].Domain.IsGlobal)
			{
				return index;
			}
			return -1;
		}
		
		private void InitializeProgressions()
		{
			this.Progressions = new List<TsProgression>();
			this.Progressions.Add(new TsProgression(this.controller));
			this.ProgressionIndex = 0;
		}
		
		public List<TsProgression> Progressions
		{
			get { return _progressions; }
			set { _progressions = value; }
		}
		
		public TsProgression Progression
		{
			get 
			{
				// Returns null instead of throwing when the index is outside the list.
				if (_progressionIndex >= 0 && _progressionIndex < Progressions.Count)
				{
					return _progressions[_progressionIndex];
				}
				return null;
			}
		}
		
		public int ProgressionIndex
		{
			get { return _progressionIndex; }
			set 
			{
				_progressionIndex = value;
				// The step index domain is filtered by the new progression before its StepIndex is
				// reset, so valid indices match that progression's step count.
				Controller.Domains.StepIndex.Filter = Progression;
				Progression.StepIndex = 0;
			}
		}
		
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
		
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		public override string ToString()
		{
			return Name;
		}
		
		/// <summary>
		/// Parameter sections come from the base class in global, local, override order, followed
		/// by each progression's own XML inside "pgns".
		/// </summary>
		public string GetXml()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<pgm>");
			sb.Append("<id>");
			sb.Append(this._index);
			sb.Append("</id>");
			sb.Append("<nm>");
			// Escaping keeps XML special characters in the name from breaking the markup.
			sb.Append(System.Security.SecurityElement.Escape(this.Name));
			sb.Append("</nm>");
			sb.Append(GetGlobalParameterSettingsXml());
			sb.Append(GetLocalParametersXml());
			sb.Append(GetChildOverrideParametersXml());
			sb.Append("<pgns>");
			foreach (TsProgression progression in this.Progressions)
			{
				sb.Append(progression.GetXml());
			}
			sb.Append("</pgns>");
			sb.Append("</pgm>");
			return sb.ToString();
		}
		
		public void SetXml(XmlTextReader xr)
		{
            try
            {
                // If the reader is not on a "pgm" element, nothing is read and no error is raised.
                if (xr.IsStartElement("pgm"))
                {
                    bool[] snapshot = null;
                    
                    xr.ReadStartElement("pgm");
                    while (xr.IsStartElement())
                    {
                        if (xr.IsStartElement("id"))
                        {
                            // The stored id is read and discarded, so loading never changes Index.
                            xr.ReadElementString("id");
                        }
                        else if (xr.IsStartElement("nm"))
                        {
                            Name = xr.ReadElementString("nm");
                        }
                        else if (xr.IsStartElement("prsg"))
                        {
                            SetGlobalParameterSettingsXml(xr);
							// Stays null when no "prsg" element is present, and is only used by
							// RestoreDomainSnapshot after the whole element is read.
							snapshot = SaveDomainSnapshot();
                        }
                        else if (xr.IsStartElement("prs"))
                        {
                            SetLocalParametersXml(xr);
                        }
                        else if (xr.IsStartElement("prso"))
                        {
                            SetChildOverrideParametersXml(xr);
                        }
                        else if (xr.IsStartElement("pgns"))
                        {
                            xr.ReadStartElement("pgns");
                            // Existing progressions are dropped; each new one is added and made
                            // current before its SetXml runs, so the step index filter follows the
                            // progression being filled and ends on the last one loaded.
                            Progressions.Clear();
                            
                            int index = 0;
                            while (xr.IsStartElement("pgn"))
                            {
                                TsProgression progression = new TsProgression(Controller);
                                Progressions.Add(progression);
                                ProgressionIndex = index;
                                progression.SetXml(xr);
                                index++;
                            }
                            xr.ReadEndElement();
                            // An empty "pgns" leaves one default progression, so Progression is
                            // never null at index 0.
                            if (Progressions.Count == 0)
                            {
                                this.InitializeProgressions();
                            }
                        }
                        else
                        {
                            // Unknown elements are skipped whole.
                            xr.ReadOuterXml();
                        }
                    }
                    xr.ReadEndElement();
					RestoreDomainSnapshot(snapshot);
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                if (ex.InnerException != null) { message += "; " + ex.InnerException.Message; }
                System.Diagnostics.Debug.WriteLine(String.Format("TsProgram.SetXml(): Error while parsing program xml [{0}]",
                    ex.Message));
                // After the debug log the exception is rethrown with its stack kept.
                throw;
            }
		}
		
		/// <summary>
		/// Wraps the string in an XmlTextReader and hands it to the reader overload.
		/// </summary>
		public void SetXml(string xml)
		{
			System.IO.StringReader sr = new System.IO.StringReader(xml);
			System.Xml.XmlTextReader xr = new System.Xml.XmlTextReader(sr);
			this.SetXml(xr);
			xr.Close();
			sr.Close();
			sr.Dispose();
		}

        /// <summary>
        /// Null when there is no current progression.
        /// </summary>
        public override TsParameterValue GetChildParameter(int type)
        {
            TsProgression progression = this.Progression;
            if (progression != null)
            {
                return progression.GetParameterFromHere(type);
            }
            return null;
        }
		
		public override void SetChildParameter(int type, TsParameterValue parameter, bool byHost, bool force)
		{
            TsProgression progression = this.Progression;
			if (progression != null)
			{
                progression.SetParameter(type, parameter, byHost, force);
			}
		}

		public int MouseWheelParameterIndex
		{
			get { return this.mouseWheelParameterIndex; }
			set { this.mouseWheelParameterIndex = value; }
		}

		public void SetParameterIsGlobal(int index, bool value)
		{
			this._isGlobalList[index] = value;
		}

		public bool GetParameterIsGlobal(int index)
		{
			return this._isGlobalList[index];
		}

		/// <summary>
		/// Dependency updates go down only to the current progression, not to the others.
		/// </summary>
		protected override void UpdateChildDependencies(int typeIndex, bool byHost)
		{
			TsProgression progression = this.Progression;
			if (progression != null)
			{
				progression.UpdateDependencies(typeIndex, byHost);
			}
		}
		
		protected override void UpdateChildDeltaDependencies(bool byHost, bool force)
		{
			TsProgression progression = this.Progression;
			if (progression != null)
			{
                progression.UpdateDeltaDependencies(byHost, force);
			}
		}
	}
}
