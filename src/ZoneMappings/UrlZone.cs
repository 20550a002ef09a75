/*
 * Describes one URL-to-zone mapping. It holds the zone stored in the registry, the zone
 * Zone.CreateFromUrl reports for the URL, the registry source it came from, and whether it came
 * from an enhanced security list. The constructors either call Zone.CreateFromUrl themselves or
 * take a zone the caller already computed. The int versions pass the raw DWORD through
 * ZoneFromRegDWORD. SortKey builds the key used in the sorted lists, so entries for the same host
 * sit next to each other.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Policy;
using System.Net;

using Microsoft.Win32;

namespace ZoneMappings
{
    public struct UrlZone
    {
        public String url;
        public SecurityZone zoneFromRegistry;  // The zone found in registry
        public SecurityZone zoneFromUrlmon;   // The zone returned by Zone.CreateFromUrl()
        public Source source;
        public bool bEnhancedSecurityConfiguration;

        /// <summary>
        /// Values outside the enum get the default text.
        /// </summary>
        public static String SourceName(Source src)
        {
            switch (src)
            {
                case Source.UserPrefs:
                    return "User Preferences";
                case Source.UserPolicies:
                    return "User Policies";
                case Source.MachinePrefs:
                    return "Machine Preferences";
                case Source.MachinePrefsWOW64:
                    return "Machine Preferences (WOW64)";
                case Source.MachinePolicies:
                    return "Machine Policies";
                default:
                    return "[[[UNDEFINED]]]";
            }
        }

        public String SourceName()
        {
            if (bEnhancedSecurityConfiguration)
                return SourceName(source) + " (ESC)";
            else
                return SourceName(source);
        }

        public enum Source
        {
            UserPrefs = 0,
            UserPolicies = 1,
            MachinePrefs = 2,
            MachinePrefsWOW64 = 3,
            MachinePolicies = 4
        };

        public UrlZone(String sUrl, Source src, bool bESC, SecurityZone zone_FromRegistry)
        {
            url = sUrl;
            source = src;
            bEnhancedSecurityConfiguration = bESC;
            zoneFromRegistry = zone_FromRegistry;
            zoneFromUrlmon = Zone.CreateFromUrl(url).SecurityZone;
        }

        public UrlZone(String sUrl, Source src, bool bESC, SecurityZone zone_FromRegistry, SecurityZone zone_FromUrlmon)
        {
            url = sUrl;
            source = src;
            bEnhancedSecurityConfiguration = bESC;
            zoneFromRegistry = zone_FromRegistry;
            zoneFromUrlmon = zone_FromUrlmon;
        }

        public UrlZone(String sUrl, Source src, bool bESC, int zone_FromRegistry)
        {
            url = sUrl;
            source = src;
            bEnhancedSecurityConfiguration = bESC;
            zoneFromRegistry = ZoneFromRegDWORD(zone_FromRegistry);
            zoneFromUrlmon = Zone.CreateFromUrl(url).SecurityZone;
        }

        public UrlZone(String sUrl, Source src, bool bESC, int zone_FromRegistry, SecurityZone zone_FromUrlmon)
        {
            url = sUrl;
            source = src;
            bEnhancedSecurityConfiguration = bESC;
            zoneFromRegistry = ZoneFromRegDWORD(zone_FromRegistry);
            zoneFromUrlmon = zone_FromUrlmon;
        }

        public static String SortKey(String url)
        {
            // Removing "//" and turning ':' into '.' makes the scheme the first dot-separated
            // label.
            String u = url.Replace("//", "").Replace(':', '.');
            String[] schemeAndHost = u.Split(new Char[] { '.' }, 2);

            if (schemeAndHost.Length > 1)
            {
                schemeAndHost[1] = schemeAndHost[1].Replace('*', '0');
                IPAddress ip;
                if (IPAddress.TryParse(schemeAndHost[1], out ip))
                {
                    StringBuilder sbIP = new StringBuilder();
                    foreach (byte b in ip.GetAddressBytes())
                    {
                        sbIP.Append(b.ToString("x2"));
                    }
                    return sbIP.ToString() + " " + schemeAndHost[0];
                }
            }

            String[] arrLabels = u.Split(new Char[] { '.' });
            // Re-splitting into one fewer piece keeps the final two labels joined, so a domain
            // sorts as one unit ahead of its subdomain labels.
            if (arrLabels.Length > 2)
                arrLabels = u.Split(new Char[] { '.' }, arrLabels.Length - 1);

            StringBuilder sb = new StringBuilder();
            for (int i = arrLabels.Length - 1; i >= 0; i--)
                sb.Append(arrLabels[i] + " ");

            return sb.ToString();
        }

        public String SortKey()
        {
            return SortKey(url);
        }

        public static SecurityZone ZoneFromRegDWORD(int zoneId)
        {
            // SecurityZone runs from MyComputer (0) to Untrusted (4); any other DWORD, such as 7
            // or -1, maps to NoZone.
            if (zoneId >= (int)SecurityZone.MyComputer && zoneId <= (int)SecurityZone.Untrusted)
                return (SecurityZone)zoneId;
            else
                return SecurityZone.NoZone;
        }
    }
}
