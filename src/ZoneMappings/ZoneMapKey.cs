/*
 * Loads one ZoneMap registry key into two lists. Mappings from the Domains and Ranges subkeys go
 * to LstUrls, and those from EscDomains and EscRanges go to LstUrlsESC, each tagged with the
 * source given to the constructor. Domain entries are rebuilt from nested subkey names. Range
 * entries come from a :Range value whose zone is looked up with the range collapsed to a single
 * address. A missing ZoneMap key or subkey leaves the matching list empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;

namespace ZoneMappings
{
    public class ZoneMapKey
    {
        public UrlList LstUrls;
        public UrlList LstUrlsESC;
        public UrlZone.Source source;

        public ZoneMapKey(RegistryKey root, String sSubKey, UrlZone.Source src)
        {
            LstUrls = new UrlList();
            LstUrlsESC = new UrlList();
            source = src;

            RegistryKey mapKey = root.OpenSubKey(sSubKey);
            if (mapKey != null)
            {
                InitDomains(mapKey, "Domains", false, ref LstUrls);
                InitDomains(mapKey, "EscDomains", true, ref LstUrlsESC);
                InitRanges(mapKey, "Ranges", false, ref LstUrls);
                InitRanges(mapKey, "EscRanges", true, ref LstUrlsESC);
                mapKey.Close();
            }
        }

        /// <summary>
        /// Depth-first walk that opens every descendant key and appends it before its own children;
        /// the caller closes the collected keys.
        /// </summary>
        private static void GetAllSubKeys(RegistryKey baseKey, ref List<RegistryKey> keyList)
        {
            RegistryKey key;
            foreach (String strKey in baseKey.GetSubKeyNames())
            {
                key = baseKey.OpenSubKey(strKey);
                keyList.Add(key);
                GetAllSubKeys(key, ref keyList);
            }
        }

        private void InitDomains(RegistryKey mapKey, String sSubkey, bool bEnhancedSecurityConfiguration, ref UrlList lst)
        {
            RegistryKey key = mapKey.OpenSubKey(sSubkey);
            if (key != null)
            {
                String thisKeyName = key.Name;
                // qty is the number of path segments in the Domains key itself, so any later
                // segments of a descendant's name are the host labels below it.
                int qty = thisKeyName.Split(new Char[] { '\\' }).Length;

                List<RegistryKey> keyList = new List<RegistryKey>();
                GetAllSubKeys(key, ref keyList);

                String sDomain;
                String[] sKeyParts;
                bool bFirst;
                int piece;
                String sUrl;
                int zoneId;

                foreach (RegistryKey k in keyList)
                {
                    // Keys without values only group deeper labels and produce no entry, but they
                    // are still closed below.
                    if (k.ValueCount > 0)
                    {
                        sDomain = "";
                        sKeyParts = k.Name.Split(new Char[] { '\\' });
                        bFirst = true;
                        for (piece = sKeyParts.Length - 1; piece >= qty; piece--)
                        {
                            if (!bFirst)
                                sDomain = sDomain + '.';
                            bFirst = false;
                            sDomain = sDomain + sKeyParts[piece];
                        }

                        foreach (String val in k.GetValueNames())
                        {
                            // Each named value supplies the scheme for the URL and its DWORD data
                            // the zone id; the unnamed default value is skipped.
                            if (val.Length > 0)
                            {
                                sUrl = val + "://" + sDomain;
                                zoneId = (int)(k.GetValue(val));
                                lst.Add(new UrlZone(sUrl, source, bEnhancedSecurityConfiguration, zoneId));
                            }
                        }
                    }

                    k.Close();
                }
                key.Close();
            }

        }

        private void InitRanges(RegistryKey mapKey, String sSubkey, bool bEnhancedSecurityConfiguration, ref UrlList lst)
        {
            RegistryKey key = mapKey.OpenSubKey(sSubkey);
            if (key != null)
            {
                StringBuilder sbConflicts = new StringBuilder();
                sbConflicts.AppendLine("There are conflicting definitions for the following IP addresses/ranges:");
                sbConflicts.AppendLine();
                bool bAnyConflicts = false;

                RegistryKey subKey;
                String sRange, sRangeCalc;
                String[] rangeParts;
                int i;
                String part;
                int pos;

                foreach (String subkeyname in key.GetSubKeyNames())
                {
                    subKey = key.OpenSubKey(subkeyname);
                    // Each Ranges subkey keeps the address pattern in its :Range value; every
                    // other value name is a scheme with a zone id.
                    sRange = (String)(subKey.GetValue(":Range"));
                    rangeParts = sRange.Split(new Char[] { '.' });

                    for (i = 0; i < rangeParts.Length; i++)
                    {
                        part = rangeParts[i];
                        pos = part.IndexOf('-');
                        if (pos >= 0)
                            rangeParts[i] = part.Substring(0, pos);
                        rangeParts[i] = rangeParts[i].Replace('*', '0');
                    }

                    sRangeCalc = String.Join(".", rangeParts);

                    foreach (String val in subKey.GetValueNames())
                    {
                        if (val != ":Range")
                        {
                            // The stored URL keeps the original range text, while the zone query
                            // uses the collapsed address.
                            String sUrl = val + "://" + sRange;
                            String sUrlCalc = val + "://" + sRangeCalc;
                            int zoneId = (int)(subKey.GetValue(val));

                            System.Security.SecurityZone zoneFromUrlmon = System.Security.Policy.Zone.CreateFromUrl(sUrlCalc).SecurityZone;
                            UrlZone urlZone = new UrlZone(sUrl, source, bEnhancedSecurityConfiguration, zoneId, zoneFromUrlmon);
                            String sortKey = urlZone.SortKey();

                            // A repeated sort key is not added again. It counts as a conflict only
                            // when its registry or system zone differs from the entry already
                            // listed.
                            if (!lst.ContainsKey(sortKey))
                            {
                                lst.Add(urlZone);
                            }
                            else
                            {
                                UrlZone urlZoneFromList = lst[sortKey];
                                if (urlZone.zoneFromRegistry != urlZoneFromList.zoneFromRegistry ||
                                    urlZone.zoneFromUrlmon != urlZoneFromList.zoneFromUrlmon)
                                {
                                    bAnyConflicts = true;
                                    sbConflicts.AppendLine(sUrl);
                                }
                            }
                        }
                    }

                    subKey.Close();
                }

                key.Close();

                // Conflicts are gathered over all subkeys and shown in one error dialog after the
                // key is closed.
                if (bAnyConflicts)
                    MessageBox.Show(sbConflicts.ToString(), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
