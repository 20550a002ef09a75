/*
 * Reads the registry switches that decide which zone map lists apply. These are the machine-only
 * policy, the enhanced security setting, whether any machine or user site-to-zone policy keys
 * exist, and whether the process is 64-bit. The constructor calls Refresh, and calling Refresh
 * again rereads them. The properties return only the values from the last read.
 * bCheckRegDwordValue reports a value only when it exists and is a DWORD.
 */
using System;
using Microsoft.Win32;

namespace ZoneMappings
{
    public class GlobalSettings
    {
        /// <summary>
        /// A site-to-zone policy list counts as present for a hive when this Domains key or the
        /// Ranges key below exists, whatever they contain.
        /// </summary>
        private const String sPoliciesDomainsKey =
                "SOFTWARE\\Policies\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Domains";

        private const String sPoliciesRangesKey =
                "SOFTWARE\\Policies\\Microsoft\\Windows\\CurrentVersion\\Internet Settings\\ZoneMap\\Ranges";

        private bool m_bUseMachineSettings;
        private bool m_bEnhancedSecurityConfiguration;
        private bool m_bIs64bit;
        private bool m_bIsComputerConfigSiteToZonePresent;
        private bool m_bIsUserConfigSiteToZonePresent;

        public bool bUseMachineSettings
        {
            get
            {
                return m_bUseMachineSettings;
            }
        }

        public bool bEnhancedSecurityConfiguration
        {
            get
            {
                return m_bEnhancedSecurityConfiguration;
            }
        }

        public bool bIs64bit
        {
            get
            {
                return m_bIs64bit;
            }
        }

        public bool bIsComputerConfigSiteToZonePresent
        {
            get
            {
                return m_bIsComputerConfigSiteToZonePresent;
            }
        }

        public bool bIsUserConfigSiteToZonePresent
        {
            get
            {
                return m_bIsUserConfigSiteToZonePresent;
            }
        }

        public GlobalSettings()
        {
            this.Refresh();
        }

        public void Refresh()
        {
            RegistryKey key = Registry.LocalMachine;

            int value;
            // Machine-only mode needs the policy value to exist as a nonzero DWORD; a missing
            // value, a non-DWORD value or 0 all give false.
            m_bUseMachineSettings = bCheckRegDwordValue(key,
                @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\Internet Settings", "Security_HKLM_only", out value) && value != 0;

            key = Registry.CurrentUser;

            if (bCheckRegDwordValue(key,
               @"SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap", "IEHarden", out value))
            {
                m_bEnhancedSecurityConfiguration = value != 0;
            }
            else
            {
                m_bEnhancedSecurityConfiguration = false;
            }

            // Pointer size reflects the running process, so a 32-bit process reports false here
            // even on a 64-bit system.
            m_bIs64bit = (IntPtr.Size == 8);

            RegistryKey domainsKey = Registry.LocalMachine.OpenSubKey(sPoliciesDomainsKey);
            RegistryKey rangesKey = Registry.LocalMachine.OpenSubKey(sPoliciesRangesKey);
            // Only whether the keys exist is tested, and each opened key is closed straight after.
            m_bIsComputerConfigSiteToZonePresent = domainsKey != null || rangesKey != null;

            if (domainsKey != null)
            {
                domainsKey.Close();
            }

            if (rangesKey != null)
            {
                rangesKey.Close();
            }

            domainsKey = Registry.CurrentUser.OpenSubKey(sPoliciesDomainsKey);
            rangesKey = Registry.CurrentUser.OpenSubKey(sPoliciesRangesKey);
            m_bIsUserConfigSiteToZonePresent = domainsKey != null || rangesKey != null;

            if (domainsKey != null)
            {
                domainsKey.Close();
            }

            if (rangesKey != null)
            {
                rangesKey.Close();
            }
        }

        /// <summary>
        /// Opens sKeyName under root and returns true, with the value in iValFound, only when the
        /// key and value exist and the value is a DWORD. Otherwise iValFound stays 0 and the result
        /// is false.
        /// </summary>
        private static bool bCheckRegDwordValue(RegistryKey root, String sKeyName, String sValName, out int iValFound)
        {
            iValFound = 0;
            bool bRet = false;

            RegistryKey key = root.OpenSubKey(sKeyName);
            if (key != null)
            {
                object val = key.GetValue(sValName);
                if (val != null)
                {
                    RegistryValueKind t = key.GetValueKind(sValName);
                    if (t == Microsoft.Win32.RegistryValueKind.DWord)
                    {
                        iValFound = (int)val;
                        bRet = true;
                    }
                }
                key.Close();
            }

            return bRet;
        }
    }
}
