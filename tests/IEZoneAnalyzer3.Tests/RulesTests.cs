/*
 * Tests the rules behind the windows directly on the settings, comparer, zone-map and text
 * classes. It covers which source wins an effective setting, how 32-bit and 64-bit data are
 * marked, how registry values are read, how comparers find conflicts and missing values, how URLs
 * are turned into sort keys, which zone-map lists are active and how actions and settings are
 * named. Settings come from XML through CollectionComparerTests.FromXml, and registry cases use
 * the same helpers as the window tests.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using Xunit;
using ZoneMappings;
using static IEZoneAnalyzer3.Tests.TestHelpers;

namespace IEZoneAnalyzer3.Tests
{
    // The rules that the jobs rest on.
    public class RulesTests
    {
        /// <summary>
        /// Takes action and value pairs and writes each action in hex so 0x1200 appears as "1200".
        /// An odd count throws IndexOutOfRangeException on the missing value.
        /// </summary>
        private static string Internet(params int[] aiActionValue)
        {
            string s = "<Internet>";
            for (int i = 0; i < aiActionValue.Length; i += 2)
                s += "<Setting UrlAction='" + aiActionValue[i].ToString("X") + "' Value='" + aiActionValue[i + 1] + "' />";
            return s + "</Internet>";
        }

        private static string Describe(UrlActionSetting us)
        {
            // Gives "action=value source bit-specific", plus the 32-bit value when there is a
            // 32/64 conflict.
            return us.m_urlAction + "=" + us.m_dwValData + " " + us.m_source + " " + us.m_bitSpecific +
                   (us.m_6432conflict == null ? "" : " 32-bit=" + us.m_6432conflict.m_dwValData);
        }

        [Fact]
        public void EffectiveSettingsTakeMachinePolicyThenUserPolicyThenUserPreferencesThenMachinePreferences()
        {
            string sXml = "<MachinePolicies>" + Internet(0x1200, 3) + "</MachinePolicies>" +
                          "<UserPolicies>" + Internet(0x1200, 0, 0x1400, 1) + "</UserPolicies>" +
                          "<UserPreferences>" + Internet(0x1400, 0, 0x1001, 0) + "</UserPreferences>" +
                          "<MachinePreferences>" + Internet(0x1001, 3, 0x1004, 1) + "</MachinePreferences>";

            // 1200: machine policy 3 beats user policy 0. 1400: user policy 1 beats user
            // preference 0. 1001: user preference 0 beats machine preference 3. 1004 is only in
            // machine preferences. Results come out ordered by action.
            Assert.Equal(new[] { "1001=0 UserPreferences Both", "1004=1 MachinePreferences Both", "1200=3 MachinePolicies Both", "1400=1 UserPolicies Both" },
                         CollectionComparerTests.FromXml(sXml).EffectiveSettings(eZone.Internet).Values.Select(Describe));

            // "Use only machine settings" drops both user sources.
            Assert.Equal(new[] { "1001=3 MachinePreferences Both", "1004=1 MachinePreferences Both", "1200=3 MachinePolicies Both" },
                         CollectionComparerTests.FromXml("<UseMachineSettings>1</UseMachineSettings>" + sXml).EffectiveSettings(eZone.Internet).Values.Select(Describe));
        }

        [Fact]
        public void EffectiveSettingsOn64BitDataMarkBitSpecificValuesAndConflicts()
        {
            IESecSettings settings = CollectionComparerTests.FromXml(
                "<MachinePolicies>" + Internet(0x1001, 0) + "</MachinePolicies>" +
                "<MachinePreferences>" + Internet(0x1001, 3, 0x1200, 0, 0x1400, 0) + "</MachinePreferences>" +
                "<MachinePreferencesWOW64>" + Internet(0x1001, 1, 0x1200, 0, 0x1400, 3, 0x1004, 1) + "</MachinePreferencesWOW64>");
            Assert.True(settings.IsFrom64Bit());

            SettingsList effective = settings.EffectiveSettings(eZone.Internet);
            // 1001: policy 0 beats both preference copies and is Both. 1004 exists only in WOW64
            // data, so it is Only32. 1200 is 0 in both, so it is Both. 1400 is 0 for 64-bit and 3
            // for 32-bit, so it is Only64 and keeps 3 as the conflict.
            Assert.Equal(new[] { "1001=0 MachinePolicies Both", "1004=1 MachinePreferencesWOW64 Only32", "1200=0 MachinePreferences Both",
                                 "1400=0 MachinePreferences Only64 32-bit=3" }, effective.Values.Select(Describe));

            // A one-column comparer for 1400. Its value slot is filled by hand to test ValText on
            // each case.
            UrlActionSettingComparer comparer = new UrlActionSettingComparer(0x1400, 1);
            string sText;
            comparer.values[0] = effective[0x1400];
            // A 32/64 conflict makes ValText return true and show "[32/64 conflict]" instead of a
            // setting name.
            Assert.True(comparer.ValText(0, out sText));
            Assert.Equal("[32/64 conflict]", sText);
            comparer.values[0] = effective[0x1004];
            comparer.ValText(0, out sText);
            // A value found only in 32-bit data is named with " 32-BIT ONLY" added.
            Assert.Equal("Prompt 32-BIT ONLY", sText);
        }

        [Fact]
        public void RegistryValuesAreReadAsDwordBinaryOrMinusOne()
        {
            ResetRegistry();
            string sKey = sInternetSettings + @"\Zones\3";
            SetValue(Registry.CurrentUser, sKey, "1200", 3);
            // Binary bytes are read little-endian: { 1, 2 } is 1 + 2*256 = 513 and { 0, 0, 1, 0 }
            // is 65536.
            SetValue(Registry.CurrentUser, sKey, "1400", new byte[] { 1, 2 }, RegistryValueKind.Binary);
            SetValue(Registry.CurrentUser, sKey, "1001", new byte[] { 0, 0, 1, 0 }, RegistryValueKind.Binary);
            // A string value cannot be read as a number and gives -1. CurrentLevel is not a URL
            // action and does not appear in the result.
            SetValue(Registry.CurrentUser, sKey, "1004", "3", RegistryValueKind.String);
            SetValue(Registry.CurrentUser, sKey, "CurrentLevel", 0);

            SettingsList settings = new SettingsList();
            SettingsLoader.LoadFromRegistry(eSource.UserPreferences, eZone.Internet, ref settings);
            Assert.Equal(new[] { "1001=65536 UserPreferences Both", "1004=-1 UserPreferences Both", "1200=3 UserPreferences Both", "1400=513 UserPreferences Both" },
                         settings.Values.Select(Describe));
        }

        [Fact]
        public void ComparersFindConflictsAmongPresentValuesAndReportMissingOnes()
        {
            UrlActionSettingComparer settings = new UrlActionSettingComparer(0x1200, 3);
            // A new comparer holds only empty slots and reports no conflict.
            Assert.False(settings.HasConflictingValues());
            settings.values[0] = new UrlActionSetting(0x1200, 3, eSource.MachinePolicies);
            settings.values[2] = new UrlActionSetting(0x1200, 3, eSource.UserPreferences);
            Assert.False(settings.HasConflictingValues());
            // Two equal values with slot 1 empty: no conflict, but a missing value.
            Assert.True(settings.HasNull());
            settings.values[1] = new UrlActionSetting(0x1200, 0, eSource.MachinePolicies);
            // A different value in the last empty slot makes a conflict and leaves nothing
            // missing.
            Assert.True(settings.HasConflictingValues());
            Assert.False(settings.HasNull());

            UrlActionSettingComparer single = new UrlActionSettingComparer(0x1200, 1);
            single.values[0] = new UrlActionSetting(0x1200, 0, eSource.MachinePreferences) { m_bitSpecific = UrlActionSetting.eBitSpecific.Only64 };
            // A single value marked Only64 counts as a conflict even with nothing to compare it
            // against.
            Assert.True(single.HasConflictingValues());

            UseMachineSettingsComparer useMachine = new UseMachineSettingsComparer(3);
            useMachine.values[1] = eTristate_t.e_true;
            Assert.False(useMachine.HasConflictingValues());
            Assert.True(useMachine.HasNull());
            useMachine.values[2] = eTristate_t.e_false;
            // The tristate and text comparers follow the same pattern: empty slots are missing,
            // and only present values that differ make a conflict.
            Assert.True(useMachine.HasConflictingValues());

            TextValComparer text = new TextValComparer(3);
            text.values[0] = "11";
            text.values[2] = "11";
            Assert.False(text.HasConflictingValues());
            Assert.True(text.HasNull());
            text.values[1] = "9";
            Assert.True(text.HasConflictingValues());
        }

        [Fact]
        public void SortKeysReverseHostLabelsAndSpellOutAddresses()
        {
            // Host labels are put in reverse order, then the scheme is added, and a host name
            // leaves a trailing space.
            Assert.Equal("example.com www http ", UrlZone.SortKey("http://www.example.com"));
            Assert.Equal("localhost file ", UrlZone.SortKey("file://localhost"));
            Assert.Equal("0a000001 https", UrlZone.SortKey("https://10.0.0.1"));
            Assert.Equal("c0a80000 *", UrlZone.SortKey("*://192.168.*.*"));
        }

        private static string[] Effective(ZoneMaps maps)
        {
            // Gives "url zone", plus 32 and/or 64 for the process types the mapping applies to.
            return maps.effective.Values.Select(e => e.url + " " + e.zoneFromRegistry + (e.bFor32bit ? " 32" : "") + (e.bFor64bit ? " 64" : "")).ToArray();
        }

        [Fact]
        public void ZoneMapsChooseTheActiveListsFromPoliciesMachineSettingsAndEsc()
        {
            ResetRegistry();
            string sUserPrefs = sInternetSettings + @"\ZoneMap";
            SetValue(Registry.CurrentUser, sUserPrefs + @"\Domains\a.com", "http", 2);
            SetValue(Registry.CurrentUser, sUserPrefs + @"\EscDomains\e.com", "http", 1);
            SetValue(Registry.LocalMachine, sUserPrefs + @"\Domains\m.com", "http", 4);
            SetValue(Registry.LocalMachine, sUserPrefs + @"\Ranges\Range1", ":Range", "10.1.*.*", RegistryValueKind.String);
            SetValue(Registry.LocalMachine, sUserPrefs + @"\Ranges\Range1", "http", 1);
            SetValue(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\w.com", "http", 2);

            // No policy list: the user and machine preference lists apply, the WOW64 one to 32-bit only.
            ZoneMaps maps = new ZoneMaps();
            Assert.True(maps.m_gs.bIs64bit);
            // User preference a.com applies to both. Machine preferences m.com and the 10.1.*.*
            // range apply to 64-bit only, and the Wow6432Node w.com to 32-bit only. The range
            // sorts first by its hex key.
            Assert.Equal(new[] { "http://10.1.*.* Intranet 64", "http://a.com Trusted 32 64", "http://m.com Untrusted 64", "http://w.com Trusted 32" }, Effective(maps));
            // Without ESC the ESC list is not active, so its entry is only listed as overridden.
            Assert.Equal(new[] { "http://e.com" }, maps.overridden.Values.Select(u => u.url));

            // ESC switches to the Esc lists.
            SetValue(Registry.CurrentUser, sUserPrefs, "IEHarden", 1);
            // IEHarden=1 makes the ESC lists the active ones for both bit widths.
            Assert.Equal(new[] { "http://e.com Intranet 32 64" }, Effective(new ZoneMaps()));

            // ESC with a policy list: no list is active and a warning is given.
            SetValue(Registry.CurrentUser, sPolicySettings + @"\ZoneMap\Domains\u.com", "http", 4);
            maps = new ZoneMaps();
            Assert.Empty(maps.effective);
            Assert.StartsWith("Enhanced Security Configuration", maps.sWarningText);
            // With ESC and a policy list nothing is effective. All six entries (a, m, the range,
            // w, e and u) are listed as overridden.
            Assert.Equal(6, maps.overridden.Count);

            // Both policy lists apply without ESC; the machine one wins a shared key.
            SetValue(Registry.CurrentUser, sUserPrefs, "IEHarden", 0);
            SetValue(Registry.LocalMachine, sPolicySettings + @"\ZoneMap\Domains\u.com", "http", 1);
            maps = new ZoneMaps();
            Assert.Equal("", maps.sWarningText);
            // Machine policy u.com=1 beats user policy u.com=4, and the user entry is kept in the
            // overridden list.
            Assert.Equal(new[] { "http://u.com Intranet 32 64" }, Effective(maps));
            Assert.Contains(maps.overridden.Values, u => u.url == "http://u.com" && u.SourceName() == "User Policies");

            // "Use only machine settings" leaves the machine policy list alone.
            SetValue(Registry.LocalMachine, sPolicySettings + @"\ZoneMap\Domains\p.com", "http", 2);
            SetValue(Registry.LocalMachine, sPolicySettings, "Security_HKLM_only", 1);
            // Security_HKLM_only does not remove machine policy entries: p.com and u.com both stay
            // effective.
            Assert.Equal(new[] { "http://p.com Trusted 32 64", "http://u.com Intranet 32 64" }, Effective(new ZoneMaps()));
        }

        [Fact]
        public void UrlActionTextNamesActionsAndTheirSettings()
        {
            Assert.Equal("Allow active scripting", UrlActionText.GetActionName(0x1400));
            // An unknown action is named with its number in hex.
            Assert.Equal("Unknown (0x9999)", UrlActionText.GetActionName(0x9999));
            Assert.Equal("Disable", UrlActionText.GetActionSettingText(0x1400, 3));
            Assert.Equal("2", UrlActionText.GetActionSettingText(0x1400, 2));
            // Setting text depends on the action. 0x10000 has no name for 1400 and is shown in
            // decimal, but for 0x2000 it is Admin-approved.
            Assert.Equal("65536", UrlActionText.GetActionSettingText(0x1400, 0x10000));
            Assert.Equal("Admin-approved", UrlActionText.GetActionSettingText(0x2000, 0x10000));
            Assert.Equal("Intranet-only", UrlActionText.GetActionSettingText(0x1A00, 0x20000));
            Assert.Equal("0", UrlActionText.GetActionSettingText(0x2007, 0));
            Assert.Equal("Custom", UrlActionText.GetActionSettingText(0x1C00, 0x800000));
        }
    }
}
