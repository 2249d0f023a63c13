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
        /// Name and version of this library; full gives all four version parts (1.0.0.0), otherwise
        /// only major.minor (1.0).
        /// </summary>
        public static string CoreInfo(bool full)
        {
            AssemblyName name = typeof(Core).Assembly.GetName();
            string version = full ? name.Version.ToString() : name.Version.ToString(2);
            return String.Format("{0} {1}", name.Name, version);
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
