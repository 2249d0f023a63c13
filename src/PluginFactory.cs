/*
 * Returns a fresh TsController as an IPlugin on each Create call, and Dispose does nothing.
 */
using System;
using Pelretix.Ts.Core;

namespace Pelretix.Ts.Core
{
	public class PluginFactory : IDisposable
	{		
		public PluginFactory()
		{ }
		
		public IPlugin Create()
		{
			return new TsController();
		}
		
		void IDisposable.Dispose()
		{ }
	}
}
