/*
 * Holds one effective zone result: the URL and both zone readings copied from a UrlZone, plus
 * flags for the process bitness it applies to. Because it is a class, its flags can be widened in
 * place after it is stored.
 */
using System;
using System.Security;

namespace ZoneMappings
{
    public class EffectiveUrlZone
    {
        public String url;
        public SecurityZone zoneFromRegistry;  // The zone found in registry
        public SecurityZone zoneFromUrlmon;   // The zone returned by Zone.CreateFromUrl()
        public bool bFor32bit;
        public bool bFor64bit;

        public EffectiveUrlZone(UrlZone urlZone, bool bFor32, bool bFor64)
        {
            url = urlZone.url;
            zoneFromRegistry = urlZone.zoneFromRegistry;
            zoneFromUrlmon = urlZone.zoneFromUrlmon;
            bFor32bit = bFor32;
            bFor64bit = bFor64;
        }

        public String SortKey()
        {
            return UrlZone.SortKey(url);
        }
    }
}
