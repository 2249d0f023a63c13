/*
 * Stores parameter values for one node and resolves, changes and serializes them. Reads through
 * GetParameter start at Root, the controller's program node by default, and fall through local
 * values, then child overrides, then child values, which the base class returns as null. Writes go
 * to this node's own local or override slot, or else to SetChildParameter. Each accepted write
 * stamps the domain time, refreshes dependencies, notifies the controller and, unless the change
 * came from the host, pushes the value to the host. Settings and values round-trip as small XML
 * fragments, and loading values temporarily rewrites every domain's IsGlobal flag before restoring
 * it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Pelretix.Ts.Core
{
	public class TsParameterNode
	{
		protected TsController controller;

		/// <summary>
		/// Values this node owns, each found by scanning for its Domain.Index.
		/// </summary>
		private TsParameterValue[] localParameters;
		/// <summary>
		/// Values this node supplies in place of its children's for the same domain; searched only
		/// after the local array misses.
		/// </summary>
		private TsParameterValue[] childOverrideParameters;
		/// <summary>
		/// Per local slot, the resolved value the last dependency update saw, matched to
		/// LocalParameters by position.
		/// </summary>
		private TsParameterValue[] calculatedDependencies;

		public TsParameterNode(TsController controller)
		{
			Controller = controller;

			// Both arrays start empty rather than null, so lookups return -1 until a derived node
			// fills them.
			localParameters = new TsParameterValue[0];
			childOverrideParameters = new TsParameterValue[0];
		}

		/// <summary>
		/// Number of domains GetSnapshot walks, domains 0 to 14 in the base class.
		/// </summary>
		protected virtual int ParameterCount { get { return 15; } }
		/// <summary>
		/// Where every read through GetParameter starts; with no program node the reads return
		/// null.
		/// </summary>
		protected virtual TsParameterNode Root { get { return Controller.Program; } }

		public TsController Controller
		{
			get { return controller; }
			private set { controller = value; }
		}

		public TsParameterValue[] LocalParameters
		{
			get { return localParameters; }
			set { localParameters = value; }
		}

		public TsParameterValue[] ChildOverrideParameters
		{
			get { return childOverrideParameters; }
			set { childOverrideParameters = value; }
		}

		protected TsParameterValue[] CalculatedDependencies
		{
			get { return calculatedDependencies; }
			set { calculatedDependencies = value; }
		}

		/// <summary>
		/// Returns only this node's own value for the domain, or null; the root is not consulted.
		/// </summary>
		public virtual TsParameterValue GetLocalParameter(int parameterDomain)
		{
			int localIndex = GetLocalIndex(parameterDomain);
			if (localIndex >= 0)
				return LocalParameters[localIndex];

			return null;
		}

		public virtual TsParameterValue GetChildOverrideParameter(int parameterDomain)
		{
			int childOverrideIndex = GetChildOverrideIndex(parameterDomain);
			if (childOverrideIndex >= 0)
				return ChildOverrideParameters[childOverrideIndex];

			return null;
		}
		
		/// <summary>
		/// Base nodes have no children, so the last fallback of GetParameterFromHere yields null.
		/// </summary>
		public virtual TsParameterValue GetChildParameter(int parameterDomain)
		{
			return null;
		}

		/// <summary>
		/// Resolves from Root, not from this node, so a node holding a domain locally can still get
		/// the root's value for it when Root is another node.
		/// </summary>
		public TsParameterValue GetParameter(int parameterDomain)
		{
			if (Root != null)
				return Root.GetParameterFromHere(parameterDomain);
			
			return null;
		}

		/// <summary>
		/// The first non-null result wins in the order local, child override, child. Example: with
		/// domain 5 absent locally but present in ChildOverrideParameters, the override is returned
		/// and GetChildParameter is never called.
		/// </summary>
		public TsParameterValue GetParameterFromHere(int parameterDomain)
		{
			TsParameterValue parameter = GetLocalParameter(parameterDomain);
			
			if (parameter == null)
			{
				parameter = GetChildOverrideParameter(parameterDomain);

				if (parameter == null)
				{
					parameter = GetChildParameter(parameterDomain);
				}
			}
			return parameter;
		}

		public TsParameterValue GetParameter(ParameterTypes parameter)
		{
			return GetParameter((int)parameter);
		}

		/// <summary>
		/// Returns the array position, not the domain index, and -1 for no match or a null array; a
		/// domain listed twice gives its first position. Example: locals with domains 7 and 3,
		/// asked for 3, return 1.
		/// </summary>
		protected virtual int GetLocalIndex(int parameterDomain)
		{
			int localIndex = 0;
			if (localParameters != null)
			{
				foreach (TsParameterValue localParameter in localParameters)
				{
					if (parameterDomain == localParameter.Domain.Index)
					{
						return localIndex;
					}
					localIndex++;
				}
			}
			return -1;
		}

		protected virtual int GetChildOverrideIndex(int parameterDomain)
		{
			int overrideIndex = 0;

			if (childOverrideParameters != null)
			{
				foreach (TsParameterValue childOverrideParameter in childOverrideParameters)
				{
					if (parameterDomain == childOverrideParameter.Domain.Index)
					{
						return overrideIndex;
					}
					overrideIndex++;
				}
			}
			return -1;
		}

		/// <summary>
		/// localIndex must be a valid position in LocalParameters and parameter must be non-null,
		/// since its Domain is read. Without force, a value equal to the stored one under != skips
		/// every side effect, including the notification and the host update.
		/// </summary>
		public virtual void SetLocalParameter(int localIndex, TsParameterValue parameter, bool byHost, bool force)
		{
			if (force || parameter != localParameters[localIndex])
			{
				localParameters[localIndex] = parameter;
				
				parameter.Domain.ValueTimeStamp = DateTime.Now;

				// Dependencies are refreshed before the controller is told, so OnParametersChanged
				// handlers run after the dependency update.
				UpdateLocalDependencies(localIndex);
				Controller.OnParametersChanged(parameter.Domain.Index);

				// A change that came from the host is not sent back to it.
				if (!byHost)
					Controller.Host.SetHostParameterValue(parameter.Domain.Index, parameter.Value);
			}
		}

		public virtual void SetChildOverrideParameter(int childOverrideIndex, TsParameterValue parameter, bool byHost, bool force)
		{
			if (force || parameter != childOverrideParameters[childOverrideIndex])
			{
				childOverrideParameters[childOverrideIndex] = parameter;

				parameter.Domain.ValueTimeStamp = DateTime.Now;

				// Unlike the local path, dependencies are refreshed by domain index and the host
				// flag is passed on.
				UpdateChildDependencies(parameter.Domain.Index, byHost);
				Controller.OnParametersChanged(parameter.Domain.Index);

				if (!byHost)
					Controller.Host.SetHostParameterValue(parameter.Domain.Index, parameter.Value);
			}
		}

		/// <summary>
		/// Both are empty in the base class, so a SetParameter for a domain this node holds in
		/// neither array changes nothing.
		/// </summary>
		public virtual void SetChildParameter(int parameterDomain, TsParameterValue parameter, bool byHost, bool force) {}
		public virtual void SetParentParameter(int parameterDomain, TsParameterValue parameter, bool byHost, bool force) {}

		/// <summary>
		/// Routes to the first array holding the domain, local before override, mirroring the read
		/// order but on this node rather than on Root.
		/// </summary>
		public void SetParameter(int parameterDomain, TsParameterValue parameter, bool byHost, bool force)
		{
			int localIndex = GetLocalIndex(parameterDomain);

			if (localIndex >= 0)
			{
				SetLocalParameter(localIndex, parameter, byHost, force);
				return;
			}

			int overrideIndex = GetChildOverrideIndex(parameterDomain);

			if (overrideIndex >= 0)
			{
				SetChildOverrideParameter(overrideIndex, parameter, byHost, force);
				return;
			}

			SetChildParameter(parameterDomain, parameter, byHost, force);
		}

		public void SetParameter(int parameterDomain, TsParameterValue parameter, bool byHost)
		{
			SetParameter(parameterDomain, parameter, byHost, false);
		}
		
		public void SetParameter(int parameterDomain, TsParameterValue parameter)
		{
			SetParameter(parameterDomain, parameter, false, false);
		}

		public void SetParameter(ParameterTypes parameter, TsParameterValue value)
		{
			SetParameter((int)parameter, value, false, false);
		}

		public void SetParameter(int parameterDomain, float value, bool byHost)
		{
			SetParameter(parameterDomain, value, byHost, false);
		}
		
		/// <summary>
		/// The float is converted by the domain of the currently resolved value, so the domain must
		/// resolve to a non-null value or the dereference throws.
		/// </summary>
		public void SetParameter(int parameterDomain, float value, bool byHost, bool force)
		{
			SetParameter(parameterDomain, GetParameter(parameterDomain).Domain.FromFloat(value), byHost, force);
		}

		public void SetParameter(int parameterDomain, float value)
		{
			SetParameter(parameterDomain, value, false);
		}
		
		public void SetParameter(ParameterTypes parameter, float value)
		{
			SetParameter((int)parameter, value, false);
		}

		protected virtual void UpdateLocalDependencies(int localIndex) {}
		protected virtual void UpdateChildDependencies(int parameterDomain, bool byHost) {}

		/// <summary>
		/// Resolves domains 0 to ParameterCount - 1 from Root; list position equals domain index,
		/// and entries are null where nothing resolves.
		/// </summary>
		public virtual List<TsParameterValue> GetSnapshot()
		{
			List<TsParameterValue> list = new List<TsParameterValue>();

			for (int i = 0; i < ParameterCount; i++)
			{
				list.Add(GetParameter(i));
			}

			return list;
		}

		/// <summary>
		/// Local deltas are applied before child deltas.
		/// </summary>
		public virtual void UpdateDeltaDependencies(bool byHost, bool force)
		{
			UpdateLocalDeltaDependencies(byHost, force);
			UpdateChildDeltaDependencies(byHost, force);
		}

		/// <summary>
		/// Re-runs a slot's dependencies only when the value resolved from Root differs from the
		/// one cached at the same position, or when forced; a null resolution is skipped unless
		/// forced. CalculatedDependencies must be at least as long as LocalParameters.
		/// </summary>
		protected virtual void UpdateLocalDeltaDependencies(bool byHost, bool force)
		{
			for (int i = 0; i < LocalParameters.Length; i++)
			{
				TsParameterValue parameter;
				int parameterDomain = LocalParameters[i].Domain.Index;
				
				parameter = GetParameter(parameterDomain);

				if (force || (CalculatedDependencies[i] != parameter && parameter != null))
				{
					UpdateLocalDependencies(i);
					CalculatedDependencies[i] = parameter;

					if (parameter != null)
						parameter.Domain.ValueTimeStamp = DateTime.Now;
				}
			}
		}

		protected virtual void UpdateChildDeltaDependencies(bool byHost, bool force) {	}

		/// <summary>
		/// Local dependencies run only when the domain is held locally, while child dependencies
		/// run in every case.
		/// </summary>
		public virtual void UpdateDependencies(int parameterDomain, bool byHost)
		{
			int localIndex = GetLocalIndex(parameterDomain);

			if (localIndex >= 0)
				UpdateLocalDependencies(localIndex);

			UpdateChildDependencies(parameterDomain, byHost);
		}

		/// <summary>
		/// Does nothing while the controller is suspended. With force or no old list, every domain
		/// is announced and pushed; otherwise only domains whose resolved value now differs from
		/// the old entry, skipping null old entries and null new values.
		/// </summary>
		public virtual void UpdateController(List<TsParameterValue> oldValues, bool byHost, bool force)
		{
			if (!Controller.Suspended)
			{
				TsParameterValue parameter;

				if (force || oldValues == null)
				{
					foreach (TsParameterDomain domain in Controller.Domains.List)
					{
						Controller.OnParametersChanged(domain.Index);

						// Every listed domain must resolve to a non-null value here, or reading
						// Value throws.
						if (!byHost && Controller.Host != null) Controller.Host.SetHostParameterValue(domain.Index, GetParameter(domain.Index).Value);
					}
				}
				else
				{
					foreach (TsParameterValue oldParameter in oldValues)
					{
						if (oldParameter != null)
						{
							parameter = GetParameter(oldParameter.Domain.Index);

							if (oldParameter == null || (parameter != oldParameter && parameter != null))
							{
								Controller.OnParametersChanged(parameter.Domain.Index);

								if (!byHost && Controller.Host != null) Controller.Host.SetHostParameterValue(parameter.Domain.Index, parameter.Value);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Pushes each domain's resolved value to the host whether or not it changed; each domain
		/// must resolve to a non-null value.
		/// </summary>
		public virtual void UpdateHostParameters()
		{
			foreach (TsParameterDomain domain in Controller.Domains.List)
			{
				TsParameterValue parameter;

				parameter = GetParameter(domain.Index);

				if (Controller.Host != null) Controller.Host.SetHostParameterValue(domain.Index, parameter.Value);
			}
		}

		/// <summary>
		/// Writes one pr element per domain with a bit field: bit 0 when the domain can be global
		/// and is, bit 1 for the program's mouse-wheel parameter. Example: domain 4, global and on
		/// the wheel, gives &lt;pr&gt;&lt;id&gt;4&lt;/id&gt;&lt;fl&gt;3&lt;/fl&gt;&lt;/pr&gt;.
		/// </summary>
		public virtual string GetGlobalParameterSettingsXml()
		{
			StringBuilder sb = new StringBuilder();
			
			sb.Append("<prsg>");

			int flags;

			foreach (TsParameterDomain parameterDomain in Controller.Domains.List)
			{
				sb.Append("<pr>");
				sb.Append("<id>");
				sb.Append(parameterDomain.Index);
				sb.Append("</id>");
				sb.Append("<fl>");

				flags = 0;

				if (parameterDomain.CanBeGlobal)
				{
					if (parameterDomain.IsGlobal)
						flags |= 1;
				}

				if (parameterDomain.Index == Controller.Program.MouseWheelParameterIndex)
				{
					flags |= 1 << 1;
				}

				sb.Append(flags);
				sb.Append("</fl>");
				sb.Append("</pr>");
			}
			
			sb.Append("</prsg>");
			
			return sb.ToString();
		}

		/// <summary>
		/// Reads the format GetGlobalParameterSettingsXml writes; the children of pr may come in
		/// any order and unknown elements are skipped. A pr without id or fl leaves an empty
		/// string, so Parse throws; exceptions are logged and rethrown, and domains read before the
		/// failure stay changed.
		/// </summary>
		public virtual void SetGlobalParameterSettingsXml(XmlTextReader xr)
		{
			TsParameterValue parameter;
			long flags;
			
			try
			{
				xr.ReadStartElement("prsg");
				
				while (xr.IsStartElement())
				{
					if (xr.IsStartElement("pr"))
					{
						string idString = "";
						string flagsString = "";

						xr.ReadStartElement("pr");

						while (xr.IsStartElement())
						{
							if (xr.IsStartElement("id"))
							{
								idString = xr.ReadElementString("id");
							}
							else if (xr.IsStartElement("fl"))
							{
								flagsString = xr.ReadElementString("fl");
							}
							else
							{
								xr.ReadOuterXml();
							}
						}

						int id = int.Parse(idString);
						flags = long.Parse(flagsString);

						// Masking keeps each bit in place, so the wheel test compares against 2,
						// not 1; flags 3 gives 1 and 2.
						long isGlobalFlag = flags & 1,
							isMouseWheelFlag = flags & (1 << 1);

						parameter = GetParameter(id);

						// Bit 0 is ignored for domains that cannot be global.
						if (parameter.Domain.CanBeGlobal)
						{
							if (isGlobalFlag == 1)
							{
								parameter.Domain.IsGlobal = true;
							}
							else
							{
								parameter.Domain.IsGlobal = false;
							}
						}

						// A clear bit 1 leaves the current mouse-wheel parameter unchanged; if
						// several entries set it, the last one read wins.
						if (isMouseWheelFlag == 2)
						{
							Controller.Program.MouseWheelParameterIndex = parameter.Domain.Index;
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
				string message = ex.Message;
				if (ex.InnerException != null) message += "; " + ex.InnerException.Message;

				System.Diagnostics.Debug.WriteLine(String.Format("TsParameterContainer.SetGlobalParametersSettingsXml(): Error while parsing xml [{0}]", message));

				throw;
			}
		}

		public virtual string GetLocalParametersXml()
		{
			return GetParametersXml(LocalParameters, false, "prs");
		}

		public virtual string GetChildOverrideParametersXml()
		{
			return GetParametersXml(ChildOverrideParameters, true, "prso");		
		}

		/// <summary>
		/// Each entry becomes pr with id, va and fl. With ValueIsIndex, va holds the value's index
		/// within its domain and fl is 1; otherwise va is the float in the invariant culture and fl
		/// is 0, as in
		/// &lt;pr&gt;&lt;id&gt;2&lt;/id&gt;&lt;va&gt;0.75&lt;/va&gt;&lt;fl&gt;0&lt;/fl&gt;&lt;/pr&gt;.
		/// In override mode only entries whose domain is currently global are written.
		/// </summary>
		protected virtual string GetParametersXml(TsParameterValue[] parameters, bool overrides, string tag)
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.Append("<" + tag + ">");

			if (parameters != null)
			{
				foreach (TsParameterValue parameterValue in parameters)
				{
					if (!overrides || (overrides && parameterValue.Domain.IsGlobal))
					{
						stringBuilder.Append("<pr>");
						stringBuilder.Append("<id>");
							stringBuilder.Append(parameterValue.Domain.Index);
						stringBuilder.Append("</id>");
						stringBuilder.Append("<va>");

						if (parameterValue.Domain.ValueIsIndex)
						{
							stringBuilder.Append(parameterValue.Index);
						}
						else
						{
							stringBuilder.Append(parameterValue.Value.ToString(CultureInfo.InvariantCulture));
						}

						stringBuilder.Append("</va>");
						stringBuilder.Append("<fl>");

						if (parameterValue.Domain.ValueIsIndex)
						{
							stringBuilder.Append(1);
						}
						else
						{
							stringBuilder.Append(0);
						}

						stringBuilder.Append("</fl>");
						stringBuilder.Append("</pr>");
					}
				}
			}

			stringBuilder.Append("</" + tag + ">");

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Marks every domain local while the prs fragment is parsed, then puts back each domain's
		/// saved IsGlobal flag.
		/// </summary>
		public virtual void SetLocalParametersXml(XmlTextReader xr)
		{
			bool[] domainSnapshot = SaveDomainSnapshot();

			SetAllDomainsToLocal();

			// The flags are restored even when parsing throws.
			try
			{
				SetParametersXml(xr, false, "prs");
			}
			finally
			{
				RestoreDomainSnapshot(domainSnapshot);
			}
		}

		/// <summary>
		/// Same as the local load, but every domain is marked global while the prso fragment is
		/// read.
		/// </summary>
		public virtual void SetChildOverrideParametersXml(XmlTextReader xr)
		{
			bool[] domainSnapshot = SaveDomainSnapshot();

			SetAllDomainsToGlobal();

			try
			{
				SetParametersXml(xr, true, "prso");
			}
			finally
			{
				RestoreDomainSnapshot(domainSnapshot);
			}
		}

		/// <summary>
		/// Each pr is applied through this node's SetParameter with force set and byHost false, so
		/// every loaded value triggers dependencies, a controller notification and a host update
		/// even when unchanged. Errors are logged and rethrown, and entries read before the failure
		/// stay applied.
		/// </summary>
		public virtual void SetParametersXml(XmlTextReader xr, bool overrides, string tag)
		{
			int id;
			string value;
			string flagsString;
			TsParameterValue parameter;

			try
			{
				xr.ReadStartElement(tag);

				while (xr.IsStartElement())
				{
					if (xr.IsStartElement("pr"))
					{
						string idString = "";
						value = "";
						flagsString = "";

						xr.ReadStartElement("pr");

						while (xr.IsStartElement())
						{
							if (xr.IsStartElement("id"))
							{
								idString = xr.ReadElementString("id");
							}
							else if (xr.IsStartElement("va"))
							{
								value = xr.ReadElementString("va");
							}
							else if (xr.IsStartElement("fl"))
							{
								flagsString = xr.ReadElementString("fl");
							}
							else
							{
								xr.ReadOuterXml();
							}
						}

						id = int.Parse(idString);
						long flags = long.Parse(flagsString);

						long isIndexFlag = flags & 1;

						bool isIndex = false;

						// The id is resolved through Root to reach its domain, so it must resolve
						// to a non-null value.
						parameter = GetParameter(id);

						if (isIndexFlag == 1)
							isIndex = true;

						if (isIndex)
						{
							// The stored index selects an entry of the domain's Values, so an
							// out-of-range index throws.
							int index = int.Parse(value);
							TsParameterValue newValue = parameter.Domain.Values[index];
							SetParameter(id, newValue, false, true);
							if (tag == "xx")
							{
								Controller.Program.Progression.Step.UpdateDeltaDependencies(false, true);
								Controller.DisconnectSpaces();
								Controller.ConnectSpaces();
								Controller.UpdateEditor(true);
								throw new Exception("debug");
							}
						}
						else
						{
							// Written and read in the invariant culture, so a file loads the same
							// way under any locale.
							SetParameter(id, float.Parse(value, CultureInfo.InvariantCulture), false, true);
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
				string message = ex.Message;
				if (ex.InnerException != null) message += "; " + ex.InnerException.Message;
				System.Diagnostics.Debug.WriteLine(String.Format("TsParameterContainer.SetLocalParametersXml(): Error while parsing xml [{0}]", message));
				throw;
			}
		}

		/// <summary>
		/// The array is sized by the domain count and indexed by Domain.Index, so domain indices
		/// must run from 0 to Count - 1.
		/// </summary>
		protected bool[] SaveDomainSnapshot()
		{
			bool[] snapshot = null;

			snapshot = new bool[Controller.Domains.List.Count];

			foreach (TsParameterDomain parameterDomain in Controller.Domains.List)
			{
				snapshot[parameterDomain.Index] = parameterDomain.IsGlobal;
			}

			return snapshot;
		}

		/// <summary>
		/// A null snapshot leaves every flag as it is.
		/// </summary>
		protected void RestoreDomainSnapshot(bool[] snapshot)
		{
			if (snapshot != null)
			{
				foreach (TsParameterDomain parameterDomain in Controller.Domains.List)
				{
					parameterDomain.IsGlobal = snapshot[parameterDomain.Index];
				}
			}
		}

		protected void SetAllDomainsToGlobal()
		{
			foreach (TsParameterDomain parameterDomain in Controller.Domains.List)
			{
				parameterDomain.IsGlobal = true;
			}
		}

		protected void SetAllDomainsToLocal()
		{
			foreach (TsParameterDomain parameterDomain in Controller.Domains.List)
			{
				parameterDomain.IsGlobal = false;
			}
		}
	}
}
