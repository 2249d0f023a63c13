using System;

namespace Strings
{
    /// <summary>
    /// Version text of the runtime the library runs on.
    /// </summary>
    public static class Times
    {
        /// <summary>
        /// The runtime's version; full gives all four parts (4.0.30319.42000), otherwise only
        /// major.minor (4.0).
        /// </summary>
        public static string GetRuntimeVersion(bool full)
        {
            Version version = Environment.Version;
            return full ? version.ToString() : version.ToString(2);
        }
    }
}
