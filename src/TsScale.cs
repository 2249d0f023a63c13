/*
 * A scale built from a parameter value whose UserData[0] must be an int array. The private setter,
 * used only by the constructor, clears the interval list, copies the array into it, and takes
 * Index from the parameter.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
	public class TsScale
	{
		int _index;
		List<int> _intervals = new List<int>();
		TsParameterValue _scale;
		
		public TsScale(TsParameterValue scale)
		{
			this.ScaleParameter = scale;
		}
		
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
		
		public List<int> Intervals
		{
			get { return _intervals; }
			set { _intervals = value; }
		}
		
		public TsParameterValue ScaleParameter
		{
			get { return _scale; }
			private set 
			{ 
				_scale = value;
				_intervals.Clear();
				foreach (int interval in (int[])_scale.UserData[0])
				{
					_intervals.Add(interval);
				}
                _index = this._scale.Index;
			}
		}
	}
}
