/*
 * A progression node that owns an ordered list of steps, sends child parameters and dependency
 * updates to the current step, and filters the step index domain so only indices within its step
 * count are valid. Changing StepIndex snapshots the controller's program, switches the step,
 * updates the new step's delta dependencies, passes the snapshot to UpdateController and raises
 * OnStepChanged. Inserting and deleting renumber the steps densely from zero and move the step
 * index parameter so the intended step stays current. Step durations in PPQ are summed for the
 * whole progression, and FindStepAt uses them to map a playback position to a step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;


namespace Pelretix.Ts.Core
{
	public class TsProgression : TsParameterNode, IParameterDomainFilter
	{
		List<TsStep> _steps;
		int _stepIndex;
		
		public TsProgression(TsController controller) : base(controller)
		{
			this.InitializeSteps();
			this.LocalParameters = new TsParameterValue[1];
        	this.LocalParameters[0] = this.Controller.Domains.StepIndex.Default;
        	this.CalculatedDependencies = new TsParameterValue[1];
		}
		
		private void InitializeSteps()
		{
			this.Steps = new List<TsStep>();
			// The loop runs once, giving one step with index 0.
			for (int i = 0; i < 1; i++)
			{
				TsStep step = new TsStep(Controller);
				step.Index = i;
				this.Steps.Add(step);
			}
			this.StepIndex = 0;
		}
		
		public List<TsStep> Steps
		{
			get { return _steps; }
			set { _steps = value; }
		}
		
		public TsStep Step
		{
			get 
			{
				// Null instead of throwing when the index is out of range.
				if ((_stepIndex >= 0) && (_stepIndex < Steps.Count))
				{
					return _steps[_stepIndex];
				}
				return null;
			}
		}
		
		public int StepIndex
		{
			get { return _stepIndex; }
			set 
			{
				// Out-of-range values are ignored: with 3 steps, setting 3 keeps the old index and
				// raises no OnStepChanged.
				if ((value >= 0) && (value < Steps.Count))
				{
					TsStep prevStep = this.Step;

					List<TsParameterValue> snapshot = null;

					// With no program the index is left as it is, yet OnStepChanged is still
					// raised with the same step twice.
					if (this.Controller.Program != null)
					{
						// Taken before the index changes and given to UpdateController only after
						// the new step has updated its dependencies.
						snapshot = this.Controller.Program.GetSnapshot();
						
						this._stepIndex = value;
						if (this.Step != prevStep)
						{
							// Force is passed as true only when there was no previous step.
							if (prevStep == null)
							{
                                this.Step.UpdateDeltaDependencies(false, true);
							}
							else
							{
								this.Step.UpdateDeltaDependencies(false, false);
							}
						}
						
                        this.Controller.Program.UpdateController(snapshot, false, false);
					}
					
					Controller.OnStepChanged(prevStep, this.Step);
				}
			}
		}
		
		
        public override TsParameterValue GetChildParameter(int type)
        {
            TsStep step = this.Step;
            if (step != null)
            {
                return step.GetParameterFromHere(type);
            }
            return null;
        }
		
		public override void SetChildParameter(int type, TsParameterValue parameter, bool byHost, bool force)
		{
            TsStep step = this.Step;
			if (step != null)
			{
                step.SetParameter(type, parameter, byHost, force);
			}
		}
		
		public string GetXml()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<pgn>");
			sb.Append(GetLocalParametersXml());
			sb.Append(GetChildOverrideParametersXml());
			sb.Append("<sts>");
			foreach (TsStep s in this.Steps)
			{
				sb.Append(s.GetXml());
			}
			sb.Append("</sts>");
			sb.Append("</pgn>");
			return sb.ToString();
		}
		
		public void SetXml(XmlTextReader xr)
		{
            try
            {
                // Unlike the program reader, this throws if the reader is not on "pgn"; the error
                // is logged and rethrown.
                xr.ReadStartElement("pgn");
                while (xr.IsStartElement())
                {
                    if (xr.IsStartElement("prs"))
                    {
                        SetLocalParametersXml(xr);
                    }
                    else if (xr.IsStartElement("ovr"))
                    {
                        SetChildOverrideParametersXml(xr);
                    }
                    else if (xr.IsStartElement("sts"))
                    {
                        xr.ReadStartElement("sts");
                        Steps.Clear();
                        int index = 0;
                        while (xr.IsStartElement("st"))
                        {
                            TsStep s = new TsStep(Controller);
                            s.Index = index;
                            Steps.Add(s);
                            // Each step is made current before its SetXml runs, like progressions
                            // in the program reader.
                            StepIndex = index;
                            s.SetXml(xr);
                            index++;
                        }
                        // An empty "sts" gets one default step; otherwise the first step becomes
                        // current again.
                        if (Steps.Count == 0)
                        {
                            this.InitializeSteps();
                        }
                        else
                        {
                            StepIndex = 0;
                        }

                        xr.ReadEndElement();
                    }
                    else
                    {
                        xr.ReadOuterXml();
                    }
                }
                xr.ReadEndElement();
            }
            catch (Exception ex)
            {
                string m = ex.Message;
                if (ex.InnerException != null) { m += "; " + ex.InnerException.Message; }
                System.Diagnostics.Debug.WriteLine(String.Format("TsProgression.SetXml(): Error while parsing program xml [{0}]",
                    ex.Message));
                throw;
            }
		}
	
		/// <summary>
		/// Only the StepIndex parameter has an effect: its UserData[0] holds the index, which the
		/// StepIndex setter range-checks.
		/// </summary>
		protected override void UpdateLocalDependencies(int localIndex)
		{
			TsParameterValue value = this.LocalParameters[localIndex];
			ParameterTypes type = value.Domain.Type;
			switch (type)
			{
                case ParameterTypes.StepIndex:
					StepIndex = (int)value.UserData[0];
					break;
				default:
					break;			
			}
        }

        protected override void UpdateChildDependencies(int typeIndex, bool byHost)
        {
            TsStep step = this.Step;
            if (step != null)
            {
                step.UpdateDependencies(typeIndex, byHost);
            }
        }

        protected override void UpdateChildDeltaDependencies(bool byHost, bool force)
        {
            TsStep step = this.Step;
            if (step != null)
            {
                step.UpdateDeltaDependencies(byHost, force);
            }
        }
		
		/// <summary>
		/// The new step is a copy of the current one when clone is set. Inserting after puts it at
		/// index+1 and leaves the current index alone; with steps A,B,C and B current, the list
		/// becomes A,B,N,C and only the editor is refreshed.
		/// </summary>
		public void InsertStep(bool clone, bool before)
		{
            TsStep step = new TsStep(Controller);
            if (clone)
			{
                step.CopyFrom(Step);
			}
			
			if (before)
			{
                // Spaces are disconnected before the list changes, here and in DeleteStep.
                this.Controller.DisconnectSpaces();
				Steps.Insert(StepIndex, step);
				this._updateStepIndices();
				
				Controller.Domains.StepIndex.Filter = this;
				// The step index domain filter is set to this progression first so the new count
				// is visible. The old current step is now one slot later, so the index moves
				// forward by one to stay on it.
				SetParameter((int)ParameterTypes.StepIndex, Controller.Domains.StepIndex.Values[StepIndex + 1]);
			}
			else
			{
            	int index = StepIndex;
				
				Steps.Insert(index + 1, step);
				this._updateStepIndices();
				
				Controller.Domains.StepIndex.Filter = this;
				Controller.UpdateEditor(false);
			}
		}
		
		public void DeleteStep()
		{
			// The last remaining step is never deleted.
			if (Steps.Count > 1)
			{
				int index;
				// Keeps a valid target: with 3 steps and step 2 current, step 2 is removed and
				// index 1 follows; with step 0 current, step 0 is removed and index 0 now names
				// the former step 1.
				if (StepIndex == Steps.Count - 1)
				{
					index = StepIndex - 1;
				}
				else
				{
					index = StepIndex;
				}
				
                this.Controller.DisconnectSpaces();
				Steps.RemoveAt(StepIndex);
				this._updateStepIndices();
				
				Controller.Domains.StepIndex.Filter = this;
				// The index may equal the old one, and force is passed as true here.
				SetParameter((int)ParameterTypes.StepIndex, Controller.Domains.StepIndex.Values[index], false, true);
			}		
		}
		
		/// <summary>
		/// Renumbers every step 0..n-1 after an insert or delete.
		/// </summary>
		private void _updateStepIndices()
		{
			int index = 0;
			foreach (TsStep s in this.Steps)
			{
				s.Index = index;
				index ++;
			}
		}
		
		/// <summary>
		/// Accepts a step index value only when UserData[0] lies in [0, Steps.Count); a null value
		/// or missing list gives false.
		/// </summary>
		bool IParameterDomainFilter.IsValid(TsParameterValue v)
		{
			if (v != null && this.Steps != null)
			{
				int index = (int)v.UserData[0];
				return (index >= 0 && index < this.Steps.Count);
			}
			return false;
		}
		
		/// <summary>
		/// The total depends on the bar length passed to each step.
		/// </summary>
		public double PpqDuration(double ppqBarLength)
		{
			double duration = 0;
            foreach (TsStep step in this.Steps)
			{
				duration += step.PpqDuration(ppqBarLength);
			}
            return duration;
		}

        /// <summary>
        /// Wraps ppqPos by the total length and walks the steps, summing start positions. With
        /// steps of 960 and 480 (total 1440), ppqPos 2000 becomes 560, inside the first step, so
        /// positionInStep is 560. A zero total makes the modulo NaN, no comparison holds, and null
        /// is returned.
        /// </summary>
        public TsStep FindStepAt(double ppqPos, double ppqBarLength, out double stepDuration, out double positionInStep)
        {
            double pos = 0;
            double duration = this.PpqDuration(ppqBarLength);
            // the position in the progression
            double positionInProgression = ppqPos % duration;
            stepDuration = 0;
            positionInStep = 0;
            foreach (TsStep step in this.Steps)
            {
                stepDuration = step.PpqDuration(ppqBarLength);
                if (ppqPos >= pos && positionInProgression < pos + stepDuration)
                {
                    positionInStep = positionInProgression - pos;
                    return step;
                }
                else
                {
                    pos += stepDuration;
                }
            }
            return null;
        }
	}
}
