using System;
using System.Text;
using System.Xml;

namespace Pelretix.Ts.Core
{
	/// <summary>
	/// One step of a progression: the level under TsProgression that holds the step parameters.
	/// A value set on a domain that is not global lands here.
	/// </summary>
	public class TsStep : TsParameterNode
	{
		int _index;

		public TsStep(TsController controller) : base(controller)
		{
			TsParameterDomains domains = controller.Domains;

			// The same order as TsProgram.ChildOverrideParameters.
			this.LocalParameters = new TsParameterValue[]
			{
				domains.Space.Default,
				domains.Scale.Default,
				domains.Key.Default,
				domains.CellLabel.Default,
				domains.Chord.Default,
				domains.Voicing.Default,
				domains.ChordAssist.Default,
				domains.MidiInputMode.Default,
				domains.StepDuration.Default,
				domains.StepEnterAction.Default,
				domains.StepNote.Default,
				domains.StepDegree.Default,
				domains.StepVelocity.Default
			};
			// UpdateLocalDeltaDependencies reads this in step with LocalParameters.
			this.CalculatedDependencies = new TsParameterValue[this.LocalParameters.Length];
		}

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		/// <summary>
		/// The step's value for a domain: the program's value while the domain is global, else the
		/// step's own.
		/// </summary>
		TsParameterValue GetStepParameter(ParameterTypes type)
		{
			TsProgram program = Controller.Program;
			if (program != null)
			{
				TsParameterValue global = program.GetChildOverrideParameter((int)type);
				if (global != null)
					return global;
			}
			return GetLocalParameter((int)type);
		}

		public TsScale Scale
		{
			get { return TsNote.Scales[GetStepParameter(ParameterTypes.Scale).Index]; }
		}

		public TsKey Key
		{
			get { return TsNote.Keys[GetStepParameter(ParameterTypes.Key).Index]; }
		}

		public string GetXml()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<st>");
			sb.Append(GetLocalParametersXml());
			sb.Append("</st>");
			return sb.ToString();
		}

		public void SetXml(XmlTextReader xr)
		{
			xr.ReadStartElement("st");
			while (xr.IsStartElement())
			{
				if (xr.IsStartElement("prs"))
				{
					SetLocalParametersXml(xr);
				}
				else
				{
					// Unknown elements are skipped whole, as in TsProgression.SetXml.
					xr.ReadOuterXml();
				}
			}
			xr.ReadEndElement();
		}

		/// <summary>
		/// Takes the other step's values, slot by slot.
		/// </summary>
		public void CopyFrom(TsStep step)
		{
			if (step != null)
			{
				Array.Copy(step.LocalParameters, this.LocalParameters, this.LocalParameters.Length);
			}
		}

		/// <summary>
		/// The step duration in bars (UserData[0] of its StepDuration value) times the bar length.
		/// </summary>
		public double PpqDuration(double ppqBarLength)
		{
			TsParameterValue duration = GetLocalParameter((int)ParameterTypes.StepDuration);
			return (double)duration.UserData[0] * ppqBarLength;
		}
	}
}
