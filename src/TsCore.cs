using System;
using System.Reflection;

namespace TsCore
{
    /// <summary>
    /// Version texts of this library, made from its assembly name and version.
    /// </summary>
    public static class Core
    {
        /// <summary>
        /// Version of this library, short enough for line 1 of the About heading; full gives all
        /// four version parts (1.0.0.0), otherwise only major.minor (1.0).
        /// </summary>
        public static string CoreInfo(bool full)
        {
            Version version = typeof(Core).Assembly.GetName().Version;
            return full ? version.ToString() : version.ToString(2);
        }

        /// <summary>
        /// The library's full version and the runtime's, e.g. "Build 1.0.0.0, runtime 4.0.30319.42000".
        /// </summary>
        public static string BuildInfo()
        {
            AssemblyName name = typeof(Core).Assembly.GetName();
            return String.Format("Build {0}, runtime {1}", name.Version, Environment.Version);
        }
    }
}
