using System;

namespace IEZoneAnalyzer3
{
    public class Win32
    {
        /// <summary>
        /// Name and version of the running operating system, as the runtime reports it.
        /// </summary>
        public static string GetOSName()
        {
            return Environment.OSVersion.VersionString;
        }
    }
}
