using System;
using System.Reflection;

namespace IEZoneAnalyzer3
{
    public class Utils
    {
        /// <summary>
        /// The program's version, written into exported files and shown in About.
        /// </summary>
        public static string AppVersionString()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
