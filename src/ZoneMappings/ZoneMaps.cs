/*
 * Works out which zone mappings are in force and which are overridden. Refresh rereads the global
 * settings, loads every ZoneMap source into m_maps and picks the active lists. It then feeds those
 * lists to AnalyzeUrlList, which fills effective with the first zone seen for each sort key. Each
 * inactive list is then compared with effective, and disagreeing entries go into overridden.
 * effective, overridden, m_maps and sWarningText are all replaced on each Refresh.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace ZoneMappings
{
    public class ZoneMaps
    {
        public GlobalSettings m_gs;

        public Dictionary<UrlZone.Source, ZoneMapKey> m_maps;
        public EffectiveUrlList effective;
        public UrlList overridden;
        public String sWarningText;

        public ZoneMaps()
        {
            m_gs = new GlobalSettings();
            this.Refresh();
        }

        public void Refresh()
        {
            m_gs.Refresh();

            effective = new EffectiveUrlList();
            overridden = new UrlList();
            sWarningText = "";

            // New ZoneMapKey objects are built each time, so every list's bActive flag starts
            // false.
            m_maps = new Dictionary<UrlZone.Source, ZoneMapKey>();

            m_maps.Add(UrlZone.Source.UserPrefs,
                new ZoneMapKey(Registry.CurrentUser,
                    @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap",
                    UrlZone.Source.UserPrefs)
             );

            m_maps.Add(UrlZone.Source.UserPolicies,
                    new ZoneMapKey(Registry.CurrentUser,
                        @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap",
                        UrlZone.Source.UserPolicies)
                 );

            m_maps.Add(UrlZone.Source.MachinePrefs,
                    new ZoneMapKey(Registry.LocalMachine,
                        @"SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap",
                        UrlZone.Source.MachinePrefs)
                 );

            // The WOW64 source exists only for a 64-bit process; later lookups of it sit behind
            // the same check or behind ContainsKey.
            if (m_gs.bIs64bit)
                m_maps.Add(UrlZone.Source.MachinePrefsWOW64,
                        new ZoneMapKey(Registry.LocalMachine,
                            @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap",
                            UrlZone.Source.MachinePrefsWOW64)
                 );

            m_maps.Add(UrlZone.Source.MachinePolicies,
                    new ZoneMapKey(Registry.LocalMachine,
                        @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap",
                        UrlZone.Source.MachinePolicies)
                 );

            // Lists in listOfBothLists apply to both 32-bit and 64-bit; WOW6432Node lists apply
            // only to 32-bit and plain HKLM lists only to 64-bit.
            List<UrlList> listOfBothLists = new List<UrlList>();
            List<UrlList> listOfHklmWow6432NodeLists = new List<UrlList>();
            List<UrlList> listOfHklmLists = new List<UrlList>();

            bool bIs64bit = m_gs.bIs64bit;
            // With enhanced security on and any policy list present, only the warning is set. No
            // list becomes active, so effective stays empty and every entry goes to overridden.
            if (m_gs.bEnhancedSecurityConfiguration && (m_gs.bIsComputerConfigSiteToZonePresent || m_gs.bIsUserConfigSiteToZonePresent))
            {
                sWarningText = "Enhanced Security Configuration (ESC) and either Computer or User Site-To-Zone-Assignment lists are set. Results are indeterminate.";
            }
            else if (m_gs.bIsComputerConfigSiteToZonePresent && (m_gs.bUseMachineSettings || !m_gs.bIsUserConfigSiteToZonePresent))
            {
                // Machine policies alone apply when they exist and either machine-only mode is on
                // or no user policy list exists.
                UrlList lstUrls = m_maps[UrlZone.Source.MachinePolicies].LstUrls;
                lstUrls.bActive = true;
                listOfBothLists.Add(lstUrls);
            }
            else
            {
                // Reached with both policy lists present, or with at most the user policy list.
                // Without machine-only mode, each present policy list becomes active, machine
                // first so its entries win in AnalyzeUrlList.
                if (!m_gs.bUseMachineSettings && (m_gs.bIsComputerConfigSiteToZonePresent || m_gs.bIsUserConfigSiteToZonePresent))
                {
                    if (m_gs.bIsComputerConfigSiteToZonePresent)
                    {
                        UrlList lstUrls = m_maps[UrlZone.Source.MachinePolicies].LstUrls;
                        lstUrls.bActive = true;
                        listOfBothLists.Add(lstUrls);
                    }

                    if (m_gs.bIsUserConfigSiteToZonePresent)
                    {
                        UrlList lstUrls = m_maps[UrlZone.Source.UserPolicies].LstUrls;
                        lstUrls.bActive = true;
                        listOfBothLists.Add(lstUrls);
                    }
                }
                else
                {
                    // Reached when no machine policy list exists and either machine-only mode is
                    // on or no user policy list exists. Preference lists are used here, the ESC
                    // variant when enhanced security is on, with user preferences first unless
                    // machine-only mode is on.
                    if (!m_gs.bUseMachineSettings)
                    {
                        ZoneMapKey map = m_maps[UrlZone.Source.UserPrefs];
                        UrlList lstUrls = (m_gs.bEnhancedSecurityConfiguration) ? map.LstUrlsESC : map.LstUrls;
                        lstUrls.bActive = true;
                        listOfBothLists.Add(lstUrls);
                    }

                    // A 64-bit process keeps the WOW6432Node and native HKLM preferences apart so
                    // each is credited to its own bitness.
                    if (bIs64bit)
                    {
                        ZoneMapKey map = m_maps[UrlZone.Source.MachinePrefsWOW64];
                        UrlList lstUrls = (m_gs.bEnhancedSecurityConfiguration) ? map.LstUrlsESC : map.LstUrls;
                        lstUrls.bActive = true;
                        listOfHklmWow6432NodeLists.Add(lstUrls);

                        map = m_maps[UrlZone.Source.MachinePrefs];
                        lstUrls = (m_gs.bEnhancedSecurityConfiguration) ? map.LstUrlsESC : map.LstUrls;
                        lstUrls.bActive = true;
                        listOfHklmLists.Add(lstUrls);
                    }
                    else
                    {
                        ZoneMapKey map = m_maps[UrlZone.Source.MachinePrefs];
                        UrlList lstUrls = (m_gs.bEnhancedSecurityConfiguration) ? map.LstUrlsESC : map.LstUrls;
                        lstUrls.bActive = true;
                        listOfBothLists.Add(lstUrls);
                    }
                }
            }

            // Order matters: the first list to supply a sort key sets its effective zone.
            foreach (UrlList lstUrls in listOfBothLists)
            {
                AnalyzeUrlList(lstUrls, true, true);
            }
            foreach (UrlList lstUrls in listOfHklmWow6432NodeLists)
            {
                AnalyzeUrlList(lstUrls, true, false);
            }
            foreach (UrlList lstUrls in listOfHklmLists)
            {
                AnalyzeUrlList(lstUrls, false, true);
            }

            foreach (UrlZone.Source src in System.Enum.GetValues(typeof(UrlZone.Source)))
            {
                if (m_maps.ContainsKey(src))
                {
                    ZoneMapKey map = m_maps[src];
                    // Only inactive lists are checked. An entry matching the effective registry
                    // zone for its key is dropped as redundant. Any other entry, including one
                    // whose key has no effective entry, is recorded in overridden under a key that
                    // adds its zone and source.
                    foreach (UrlList lstUrls in new UrlList[] { map.LstUrls, map.LstUrlsESC })
                    {
                        if (!lstUrls.bActive)
                        {
                            foreach (String sKey in lstUrls.Keys)
                            {
                                bool bRedundant = false;
                                UrlZone urlZone = lstUrls[sKey];
                                EffectiveUrlZone eff;
                                if (effective.TryGetValue(sKey, out eff))
                                {
                                    bRedundant = urlZone.zoneFromRegistry == eff.zoneFromRegistry;
                                }

                                if (!bRedundant)
                                    overridden.Add(sKey + "|" + urlZone.zoneFromRegistry + "|" + urlZone.source, urlZone);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds each entry to effective unless its sort key is already there. A later entry with a
        /// different registry zone goes to overridden under its sort key plus source name. One with
        /// the same zone only widens the existing bitness flags, so the same mapping in WOW6432Node
        /// and HKLM ends up with both set.
        /// </summary>
        private void AnalyzeUrlList(UrlList urlList, bool bFor32, bool bFor64)
        {
            foreach (String sKey in urlList.Keys)
            {
                UrlZone uz = urlList[sKey];

                EffectiveUrlZone eff = new EffectiveUrlZone(uz, bFor32, bFor64);

                EffectiveUrlZone effExisting;
                if (!effective.TryGetValue(sKey, out effExisting))
                {
                    effective.Add(sKey, eff);
                }
                else
                {
                    if (eff.zoneFromRegistry != effExisting.zoneFromRegistry)
                    {
                        overridden.Add(sKey + uz.source, uz);
                    }
                    else
                    {
                        // effExisting is the object held in effective, so setting its flags
                        // updates the stored entry.
                        if (bFor32 && !effExisting.bFor32bit)
                            effExisting.bFor32bit = true;

                        if (bFor64 && !effExisting.bFor64bit)
                            effExisting.bFor64bit = true;
                    }
                }
            }
        }
    }
}
