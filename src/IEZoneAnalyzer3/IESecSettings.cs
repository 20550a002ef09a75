/*
 * Reads security-zone URL action settings from the Windows Internet Settings registry keys or from
 * saved XML, writes them back out as XML, and merges them into one effective list per zone.
 * IESecSettings owns one SettingsCollection per source, and each collection holds, for every zone
 * in its range, a SettingsList keyed by the numeric action that SettingsLoader fills from one
 * registry key or one XML element. A load must run before any query, because it creates the
 * per-zone lists and then decides whether WOW64 data is present. EffectiveSettings layers the
 * sources by precedence and caches each zone's result until the next load. The comparer classes
 * hold one value per slot and report whether the non-empty values disagree or any slot is empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;
using System.Globalization;
using System.Windows.Forms;

namespace IEZoneAnalyzer3
{
    // The member names are element names in saved files.
    public enum eZone
    {
        /// <summary>
        /// Order matters: the loops step through zones with ++ and &lt;=, so the five regular
        /// zones, the five locked-down zones and the five template levels must each stay contiguous
        /// and match the ranges in eZoneConsts and the SettingsCollection subclasses.
        /// </summary>
        LocalMachine, Intranet, TrustedSites, Internet, RestrictedSites,
        LDLocalMachine, LDIntranet, LDTrustedSites, LDInternet, LDRestrictedSites,
        /// <summary>
        /// The template levels map to subkeys under TemplatePolicies in ZoneInfo, not to numbered
        /// Zones keys.
        /// </summary>
        High, MediumHigh, Medium, MediumLow, Low
    }

    /// <summary>
    /// Member names are also element names in the XML written by IESecSettings. IESecSettings loads
    /// zone settings by stepping from MachinePolicies to UserPreferences, so the two template
    /// sources must stay after UserPreferences.
    /// </summary>
    public enum eSource
    {
        MachinePolicies, MachinePreferences, MachinePreferencesWOW64, UserPolicies, UserPreferences,
        Template, TemplateWOW64
    }

    // A slot with no value stays e_unspecified, which the collection comparer greys out.
    public enum eTristate_t
    {
        e_unspecified, e_true, e_false
    }

    /// <summary>
    /// Implemented by the three comparer classes at the end of this namespace, each over an array
    /// of per-slot values. HasConflictingValues ignores empty slots when comparing, and HasNull
    /// reports whether any slot is empty.
    /// </summary>
    public interface RowComparer
    {
        bool HasConflictingValues();
        bool HasNull();
    }

    /// <summary>
    /// Inclusive bounds of the zone groups. AllZoneFirst to AllZoneLast spans both the regular and
    /// the locked-down zones, which is the same range ZoneSettings uses.
    /// </summary>
    public class eZoneConsts
    {
        public const eZone ZoneFirst = eZone.LocalMachine;
        public const eZone ZoneLast  = eZone.RestrictedSites;

        public const eZone LDZoneFirst = eZone.LDLocalMachine;
        public const eZone LDZoneLast  = eZone.LDRestrictedSites;

        public const eZone AllZoneFirst = eZone.LocalMachine;
        public const eZone AllZoneLast  = eZone.LDRestrictedSites;

        public const eZone TemplateFirst = eZone.High;
        public const eZone TemplateLast  = eZone.Low;
    }
    public class SourceInfo_t
    {
        /// <summary>
        /// Display name for a source. A value outside the seven members, such as an arbitrary int
        /// cast to eSource, throws ArgumentException.
        /// </summary>
        public static string SourceToName( eSource source )
        {
            switch (source)
            {
                case eSource.MachinePolicies:
                    return "Machine Policy";
                case eSource.MachinePreferences:
                    return "Machine Preferences";
                case eSource.MachinePreferencesWOW64:
                    return "Machine Preferences (WOW64)";
                case eSource.UserPolicies:
                    return "User Policy";
                case eSource.UserPreferences:
                    return "User Preferences";
                case eSource.Template:
                    return "Templates";
                case eSource.TemplateWOW64:
                    return "Templates (WOW64)";
                default:
                    throw new ArgumentException( "Invalid source" );
            }
        }

        /// <summary>
        /// Returns the hive and the Internet Settings path for a source. Policies live under
        /// SOFTWARE\Policies, preferences directly under SOFTWARE\Microsoft, and the WOW64 variants
        /// name the Wow6432Node copy explicitly. Both out values are roots to which
        /// LoadFromRegistry appends the zone subkey from ZoneInfo.
        /// </summary>
        public static void SourceToRegLocation( eSource source,
                                                out RegistryKey regkey,
                                                out string sSubkey )
        {
            switch(source)
            {
                case eSource.MachinePolicies:
                    regkey = Registry.LocalMachine;
                    sSubkey = @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\Internet Settings";
                    return;
                case eSource.MachinePreferences:
                    regkey = Registry.LocalMachine;
                    sSubkey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings";
                    return;
                case eSource.MachinePreferencesWOW64:
                    regkey = Registry.LocalMachine;
                    sSubkey = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Internet Settings";
                    return;
                case eSource.UserPolicies:
                    regkey = Registry.CurrentUser;
                    sSubkey = @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\Internet Settings";
                    return;
                case eSource.UserPreferences:
                    regkey = Registry.CurrentUser;
                    sSubkey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings";
                    return;
                // Templates hold per-level settings (High through Low) rather than per-zone ones,
                // so ZoneInfo maps the template levels to names under this key.
                case eSource.Template:
                    regkey = Registry.LocalMachine;
                    sSubkey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings\TemplatePolicies";
                    return;
                case eSource.TemplateWOW64:
                    regkey = Registry.LocalMachine;
                    sSubkey = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Internet Settings\TemplatePolicies";
                    return;
                default:
                    throw new ArgumentException( "Invalid source" );
            }
        }

        /// <summary>
        /// Gives a display name and a subkey relative to the source path. Example: Internet gives
        /// Zones\3, and with UserPreferences LoadFromRegistry opens
        /// HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\3.
        /// MediumHigh with Template opens ...\TemplatePolicies\MedHigh.
        /// </summary>
        public static void ZoneInfo( eZone zone,
                                     out string sName, out string sSubkey )
        {
            switch(zone)
            {
                case eZone.LocalMachine:
                    sName = "Local Machine";
                    sSubkey = @"Zones\0";
                    break;
                case eZone.Intranet:
                    sName = "Intranet";
                    sSubkey = @"Zones\1";
                    break;
                case eZone.TrustedSites:
                    sName = "Trusted Sites";
                    sSubkey = @"Zones\2";
                    break;
                case eZone.Internet:
                    sName = "Internet";
                    sSubkey = @"Zones\3";
                    break;
                case eZone.RestrictedSites:
                    sName = "Restricted Sites";
                    sSubkey = @"Zones\4";
                    break;

                // Locked-down zones reuse the same zone numbers under a Lockdown_Zones key.
                case eZone.LDLocalMachine:
                    sName = "Locked-Down Local Machine";
                    sSubkey = @"Lockdown_Zones\0";
                    break;
                case eZone.LDIntranet:
                    sName = "Locked-Down Intranet";
                    sSubkey = @"Lockdown_Zones\1";
                    break;
                case eZone.LDTrustedSites:
                    sName = "Locked-Down Trusted Sites";
                    sSubkey = @"Lockdown_Zones\2";
                    break;
                case eZone.LDInternet:
                    sName = "Locked-Down Internet";
                    sSubkey = @"Lockdown_Zones\3";
                    break;
                case eZone.LDRestrictedSites:
                    sName = "Locked-Down Restricted Sites";
                    sSubkey = @"Lockdown_Zones\4";
                    break;

                case eZone.High:
                    sName = sSubkey = "High";
                    break;
                case eZone.MediumHigh:
                    sName = @"Medium High";
                    sSubkey = @"MedHigh";
                    break;
                case eZone.Medium:
                    sName = sSubkey = @"Medium";
                    break;
                case eZone.MediumLow:
                    sName = @"Medium Low";
                    sSubkey = @"MedLow";
                    break;
                case eZone.Low:
                    sName = sSubkey = "Low";
                    break;
                default:
                    throw new ArgumentException( "Invalid source" );
            }
        }
    }


    /// <summary>
    /// UrlAction wraps a DWORD, which we show as hex digits.  Example:
    /// 1200
    /// </summary>
    public class UrlAction : System.IComparable<UrlAction>
    {
        /// <summary>
        /// Treats a name as a URL action exactly when it parses as hex with the invariant culture.
        /// "1A00" gives 0x1A00, while a name with any non-hex character, or a 0x prefix, returns
        /// false. This is how LoadFromRegistry skips unrelated values in a zone key.
        /// </summary>
        public static bool IsUrlActionName(string sValName, out int iValName)
        {
            return Int32.TryParse( sValName,
                                   NumberStyles.HexNumber,
                                   CultureInfo.InvariantCulture,
                                   out iValName );
        }
        public UrlAction( int iValName )
        {
            m_dwValName = iValName;
        }
        /// <summary>
        /// Throws ArgumentException when the text is not hex. LoadFromRegistry therefore tests with
        /// IsUrlActionName first and then uses the int constructor.
        /// </summary>
        public UrlAction(string sValName)
        {
            if (! IsUrlActionName( sValName, out m_dwValName ))
                throw new ArgumentException("Not a valid UrlAction name", sValName);
        }

        /// <summary>
        /// Prints uppercase hex without leading zeros or a prefix: 0x1200 becomes "1200", the same
        /// form that SettingsLoader.WriteToXml writes.
        /// </summary>
        public override string ToString()
        {
            return m_dwValName.ToString( "X" );
        }
        public string ToName()
        {
            return UrlActionText.GetActionName( m_dwValName );
        }

        #region IComparable<UrlAction> Members

        /// <summary>
        /// Orders by the numeric action value. It is an explicit interface implementation, so it is
        /// reachable only through IComparable&lt;UrlAction&gt;.
        /// </summary>
        int System.IComparable<UrlAction>.CompareTo(UrlAction other)
        {
            return m_dwValName.CompareTo(other.m_dwValName);
        }
        #endregion

        /// <summary>
        /// The action's numeric ID. SettingsList keys and the XML attributes use this number, not
        /// the UrlAction object.
        /// </summary>
        public int m_dwValName;
    }


    /// <summary>
    /// One action value as found in one source. m_bitSpecific and m_6432conflict are set only by
    /// EffectiveSettings when handling 64-bit data.
    /// </summary>
    public class UrlActionSetting
    {
        /// <summary>
        /// Both is the first member, so every new setting starts as Both until EffectiveSettings
        /// marks a machine-preference copy as one bitness.
        /// </summary>
        public enum eBitSpecific
        {
            Both,
            Only32,
            Only64
        };
        public UrlAction m_urlAction;
        public int m_dwValData;
        /// <summary>
        /// Which source the value was read from. Entries in the effective list keep it, so it tells
        /// which source won for that action.
        /// </summary>
        public eSource m_source;
        public eBitSpecific m_bitSpecific;
        /// <summary>
        /// Set only on an Only64 entry whose WOW64 counterpart has different data. It holds that
        /// 32-bit copy, marked Only32, and ValText then shows a conflict marker instead of a value.
        /// </summary>
        public UrlActionSetting m_6432conflict;

        public UrlActionSetting(int iValName, int iValData, eSource source)
        {
            m_urlAction = new UrlAction(iValName);
            m_dwValData = iValData;
            m_source = source;
        }

        public UrlActionSetting(string sValName, int iValData, eSource source)
        {
            m_urlAction = new UrlAction(sValName);
            m_dwValData = iValData;
            m_source = source;
        }

        /// <summary>
        /// Copies the action, data and source but not m_bitSpecific or m_6432conflict, so a copy
        /// starts as Both with no conflict. EffectiveSettings sets the bitness in an object
        /// initializer. The UrlAction object is shared with the original.
        /// </summary>
        public UrlActionSetting(UrlActionSetting other)
        {
            m_urlAction = other.m_urlAction;
            m_dwValData = other.m_dwValData;
            m_source = other.m_source;
        }

        /// <summary>
        /// Looks up the display text for this action and data pair.
        /// </summary>
        public string SettingText()
        {
            return UrlActionText.GetActionSettingText( m_urlAction.m_dwValName, m_dwValData );
        }

        // Do not compare source, which indicates where the setting was found,
        // only compare the actual value
        public bool SameSetting(UrlActionSetting other)
        {
            if (other == null)
                return false;
            // Settings for different actions with equal data would also match here. The shown
            // callers only compare settings held under the same action key.
            return this.m_dwValData == other.m_dwValData;
        }

        // Compare source and setting (ie are they the exact same settings from the exact same place)
        public bool SameSettingAndSource(UrlActionSetting other)
        {
            if (other == null)
                return false;
            return this.m_dwValData == other.m_dwValData && this.m_source == other.m_source;
        }

    }


    // not a dict<UrlAction, int>.
    // We want a sorted list.
    public class SettingsList : SortedList<int, UrlActionSetting> 
    {
    }
    


    /// <summary>
    /// The IO classes will use this
    ///
    /// <Internet>
    ///    <Setting UrlAction='1201' Value='0' />
    ///    <Setting UrlAction='1202' Value='3' />
    /// </Internet>
    /// </summary>
    public class SettingsLoader
    {
        /// <summary>
        /// Element and attribute names for one setting inside a zone element. WriteToXml and
        /// LoadFromXml must agree on them.
        /// </summary>
        const string sElemSetting = "Setting";
        const string sAttribUrlAction = "UrlAction";
        const string sAttribValue = "Value";


        /// <summary>
        /// Writes one element named after the zone, with a Setting child for each entry in
        /// ascending action order because SettingsList is sorted. The action is written as
        /// uppercase hex and the data as decimal, which is the form LoadFromXml parses back; data
        /// -1 is written as "-1".
        /// </summary>
        public static void WriteToXml( eZone zone, SettingsList settings, XmlWriter xWriter )
        {
            xWriter.WriteStartElement( zone.ToString() );
            foreach( UrlActionSetting us in settings.Values )
            {
                xWriter.WriteStartElement( sElemSetting );
                xWriter.WriteAttributeString( sAttribUrlAction, us.m_urlAction.m_dwValName.ToString("X") );
                xWriter.WriteAttributeString( sAttribValue, us.m_dwValData.ToString() );
                xWriter.WriteEndElement();
            }
            xWriter.WriteEndElement();
        }

        /// <summary>
        /// Looks for the zone's element directly under root, which is the source element. It adds
        /// each Setting whose two attributes are present and parse, and silently skips the rest. A
        /// missing zone element leaves settings unchanged. Adding an action already in the list
        /// throws ArgumentException, so a zone element with two Settings for the same action fails
        /// the load.
        /// </summary>
        public static void LoadFromXml( XmlNode root, eSource source, eZone zone,
                                        ref SettingsList settings )
        {
            XmlNode xz = root.SelectSingleNode( zone.ToString() );
            if (xz == null)
                return;
            XmlNodeList xSettings = xz.SelectNodes( sElemSetting );
            foreach( XmlNode elemSetting in xSettings )
            {
                if ((null != elemSetting.Attributes[sAttribUrlAction]) &&
                    (null != elemSetting.Attributes[sAttribValue]))
                {
                    string sUrlAction = elemSetting.Attributes[sAttribUrlAction].InnerText;
                    string sValue = elemSetting.Attributes[sAttribValue].InnerText;
                    int iUrlAction;
                    int iValue;
                    // The action is parsed as hex and the value as decimal, matching WriteToXml.
                    // For example, UrlAction='1201' Value='3' adds key 0x1201 with data 3.
                    if (Int32.TryParse(sUrlAction, NumberStyles.HexNumber, null, out iUrlAction) &&
                        Int32.TryParse(sValue, out iValue))
                    {
                        UrlActionSetting newUrlActionSetting = new UrlActionSetting( iUrlAction, iValue, source );
                        settings.Add( iUrlAction, newUrlActionSetting );
                    }
                }
            }
        }

        // If it's a DWord, let's return the value.
        // If it's Binary, we assume it's dword.
        //        If it's shorter, let's pad it with 0s.
        // Otherwise, return -1.
        static private int ObjToInt32( RegistryValueKind rvk, object oVal )
        {
            // GetValue returns a DWORD as a boxed int, so the cast is direct.
            if (RegistryValueKind.DWord == rvk)
                return (int)oVal;

            if (RegistryValueKind.Binary == rvk)
            {
                byte[] abVal = (byte[]) oVal;
                int iRetVal = 0;
                // Walks the bytes from last to first, shifting left each time, so the first byte
                // ends up as the low byte: {0x03, 0x00} gives 3. Fewer than four bytes leave the
                // high bytes at 0. With more than four bytes, every byte after the first four is
                // shifted out of the top. A byte is promoted to int without sign extension.
                for( int i = abVal.GetUpperBound(0); i >= abVal.GetLowerBound(0); i--)
                {
                    iRetVal <<= 8;
                    iRetVal |= abVal[ i ];
                }
                return iRetVal;
            }

            // Any other kind, such as a string value, yields -1 rather than failing.
            return -1;
        }


        /// <summary>
        /// Builds the key path from SourceToRegLocation and ZoneInfo, opens it read-only, and adds
        /// one entry for each value whose name is hex. A missing key adds nothing. Any exception
        /// while reading is shown in a message box and ends the scan, keeping the entries already
        /// added. The key is closed in every case, and the method returns 0 on every path.
        /// </summary>
        public static int LoadFromRegistry( eSource source, eZone zone,
                                     ref SettingsList settings )
        {
            string sZoneName;
            string sSourceSubkey;
            string sZoneSubkey;
            string sSubkey;
            RegistryKey regSource;
            RegistryKey regKeyParent = null;
            SourceInfo_t.SourceToRegLocation( source, out regSource, out sSourceSubkey );
            SourceInfo_t.ZoneInfo( zone, out sZoneName, out sZoneSubkey );
            sSubkey = sSourceSubkey + "\\" + sZoneSubkey;
            try
            {
                // OpenSubKey returns null when the key does not exist, for example a policy source
                // that sets nothing for this zone.
                regKeyParent = regSource.OpenSubKey( sSubkey );
                if (regKeyParent != null)
                {
                    string[] values = regKeyParent.GetValueNames();
                    foreach( string val in values )
                    {
                        int iValueName;
                        if (UrlAction.IsUrlActionName( val, out iValueName ))
                        {
                            object oVal = null;
                            oVal = regKeyParent.GetValue( val );
                            // GetValue returns null if the value no longer exists after
                            // GetValueNames listed it, and such values are skipped.
                            if (oVal != null)
                            {
                                RegistryValueKind rvk = regKeyParent.GetValueKind( val );
                                int iValue = ObjToInt32( rvk, oVal );
                                // Add throws on a duplicate key. Two value names that parse to the
                                // same number, such as "1200" and "01200", end up in the catch
                                // below.
                                settings.Add( iValueName, new UrlActionSetting( iValueName, iValue, source ) );
                            }
                        }
                    }
                }
            }
            catch( Exception e )
            {
                // The message box is the only error report, and the caller still receives 0.
                MessageBox.Show( e.Message );
            }
            finally
            {
                if (regKeyParent != null)
                    regKeyParent.Close();
            }
            return 0;
        } // LoadFromRegistry( eSource source, eZone zone, ref SettingsList settings )

    } // SettingsLoader



    /// <summary>
    /// Settings of one source for an inclusive range of zones, with one SettingsList per zone.
    /// m_ZoneSettingsList is null until LoadFromXml or LoadFromRegistry replaces it with a new
    /// list, so each load discards earlier data.
    /// </summary>
    public class SettingsCollection
    {
        private eSource m_source;

        public eSource Source
        {
            get { return m_source; }
        }
        private eZone m_zFirst;
        private eZone m_zLast;

        /// <summary>
        /// Keyed by zone in enum order. After a registry load, every zone in the range has an
        /// entry, possibly empty.
        /// </summary>
        public SortedList<eZone, SettingsList> m_ZoneSettingsList;

        public SettingsCollection( eSource source, eZone zFirst, eZone zLast)
        {
            m_source = source;
            m_zFirst = zFirst;
            m_zLast = zLast;
        }

        public void WriteToXml( XmlWriter xWriter )
        {
            // Nothing is written before a load has created the list.
            if (null == m_ZoneSettingsList) return;

            foreach( eZone z in m_ZoneSettingsList.Keys )
            {
                SettingsLoader.WriteToXml( z, m_ZoneSettingsList[z], xWriter );
            }
        }

        /// <summary>
        /// Expects root to hold a child element named after the source, which in turn holds the
        /// zone elements. If that element is missing, the list stays empty with no zones at all,
        /// unlike after a registry load. Otherwise every zone in the range gets an entry. The
        /// source argument, not m_source, picks the element and is stamped on each setting.
        /// </summary>
        public void LoadFromXml( XmlElement root, eSource source )
        {
            m_ZoneSettingsList = new SortedList<eZone,SettingsList>();
            XmlNode xSource = root.SelectSingleNode( source.ToString() );
            if (null == xSource)
                return;

            // Walks the range by incrementing the enum, which relies on its members being
            // contiguous.
            for (eZone zone = m_zFirst; zone <= m_zLast; zone++)
            {
                SettingsList settings = new SettingsList();
                SettingsLoader.LoadFromXml( xSource, source, zone, ref settings );
                m_ZoneSettingsList.Add( zone, settings );
            }
        }
        /// <summary>
        /// Reads every zone in the range from the registry under m_source. The summed result is 0,
        /// because SettingsLoader.LoadFromRegistry returns 0.
        /// </summary>
        public int LoadFromRegistry()
        {
            int ret = 0;
            m_ZoneSettingsList = new SortedList<eZone, SettingsList>();
            for (eZone zone = m_zFirst; zone <= m_zLast; zone++)
            {
                SettingsList settings = new SettingsList();
                ret += SettingsLoader.LoadFromRegistry( m_source, zone, ref settings );
                m_ZoneSettingsList.Add( zone, settings );
            }
            return ret;
        }
    }


    public class ZoneSettings : SettingsCollection
    {
        /// <summary>
        /// Covers the five regular and the five locked-down zones.
        /// </summary>
        public ZoneSettings( eSource source ) :
            base( source, eZone.LocalMachine, eZone.LDRestrictedSites )
        {
        }
    }

    public class TemplateSettings : SettingsCollection
    {
        /// <summary>
        /// Covers the five template levels, High through Low, read from the TemplatePolicies key.
        /// </summary>
        public TemplateSettings() :
            base( eSource.Template, eZone.High, eZone.Low )
        {
        }
    }

    public class TemplateWOW64Settings : SettingsCollection
    {
        /// <summary>
        /// Covers the same levels as TemplateSettings, read from the Wow6432Node copy of
        /// TemplatePolicies.
        /// </summary>
        public TemplateWOW64Settings() :
            base( eSource.TemplateWOW64, eZone.High, eZone.Low )
        {
        }
    }



    /// <summary>
    /// Holds the policy that limits zone settings to the machine hive. EffectiveSettings skips both
    /// user sources while it is true.
    /// </summary>
    public class UseMachineSettings
    {
        const string sElemName = "UseMachineSettings";
        public static string PolicyName()
        {
            return "Security Zones: Use only machine settings";
        }

        public bool m_bUseMachineSettings;
        public UseMachineSettings()
        {
            m_bUseMachineSettings = false;
        }
        public UseMachineSettings(bool b)
        {
            m_bUseMachineSettings = b;
        }
        public void WriteToXml( XmlWriter xWriter )
        {
            // bool.ToString writes "True" or "False", which LoadFromXml lower-cases and reads
            // back.
            xWriter.WriteElementString( sElemName, m_bUseMachineSettings.ToString() );
        }
        public void LoadFromXml( XmlElement root )
        {
            XmlNode xml = root.SelectSingleNode( sElemName );
            if (xml == null)
                return;
            // A missing element leaves the current value. After lower-casing, any text other than
            // "false" or "0" counts as true, so "yes" or an empty element both give true.
            string s = xml.InnerText.ToLower();
            m_bUseMachineSettings = ("false" != s) && ("0" != s);
        }
        public bool LoadFromRegistry()
        {
            m_bUseMachineSettings = false;
            // Reads Security_HKLM_only from the machine policy key. Only a value equal to 1 turns
            // the policy on, and a missing key or value leaves it false. The value is unboxed as
            // an int, so it is read as a DWORD.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\Internet Settings");
            if (regKey != null)
            {
                object oVal = regKey.GetValue( "Security_HKLM_only" );
                if (null != oVal)
                {
                    if (1 == (int)oVal)
                        m_bUseMachineSettings = true;
                }
                regKey.Close();
            }
            return m_bUseMachineSettings;
        }
    }


    /// <summary>
    /// Descriptive data about the machine the settings came from, stored as three attributes of one
    /// PlatformInformation element.
    /// </summary>
    public class PlatformInformation
    {
        /// <summary>
        /// Resets all three strings to empty, so a load never keeps values from an earlier one.
        /// </summary>
        private void Init()
        {
            m_sOperatingSystem = m_sIEVersion = m_sMachineName = "";
        }
        public string m_sOperatingSystem = "";
        public string m_sIEVersion = "";
        public string m_sMachineName = "";

        const string sElemPlatformInfo = "PlatformInformation";
        const string sAttribOSVersion = "OSVersion";
        const string sAttribIEVersion = "IEVersion";
        const string sAttribMachineName = "MachineName";

        public PlatformInformation()
        {
        }
        public PlatformInformation( string sOS, string sIE, string sName )
        {
            m_sOperatingSystem = sOS;
            m_sIEVersion = sIE;
            m_sMachineName = sName;
        }
        public void WriteToXml( XmlWriter xWriter )
        {
            xWriter.WriteStartElement( sElemPlatformInfo );
            xWriter.WriteAttributeString( sAttribOSVersion, m_sOperatingSystem );
            xWriter.WriteAttributeString( sAttribIEVersion, m_sIEVersion );
            xWriter.WriteAttributeString( sAttribMachineName, m_sMachineName );
            xWriter.WriteEndElement();
        }
        /// <summary>
        /// An absent attribute leaves its field empty after Init.
        /// </summary>
        public void LoadFromXml( XmlElement root )
        {
            Init();
            XmlNode xml = root.SelectSingleNode( sElemPlatformInfo );
            if (null == xml)
                return;
            XmlAttribute xa;

            xa = xml.Attributes[sAttribOSVersion];
            if (null != xa)
                m_sOperatingSystem = xa.InnerText;

            xa = xml.Attributes[sAttribIEVersion];
            if (null != xa)
                m_sIEVersion = xa.InnerText;

            xa = xml.Attributes[sAttribMachineName];
            if (null != xa)
                m_sMachineName = xa.InnerText;
        }
        /// <summary>
        /// svcVersion is tried first and Version only when svcVersion is absent. If neither exists,
        /// m_sIEVersion stays empty. The key is opened read-only and closed.
        /// </summary>
        public void LoadFromSystem()
        {
            Init();
            m_sOperatingSystem = Win32.GetOSName();
            RegistryKey regVer = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer");
            if (null != regVer)
            {
                object oVersion = regVer.GetValue( "svcVersion" );
                if (null == oVersion)
                    oVersion = regVer.GetValue( "Version" );
                if (oVersion != null)
                    m_sIEVersion = oVersion.ToString();
                regVer.Close();
            }
            m_sMachineName = System.Environment.MachineName;
        }
    }


    /// <summary>
    /// Root object for one snapshot: platform info, the machine-only policy, the two template
    /// collections and one ZoneSettings per non-template source. Call LoadFromXml or
    /// LoadFromRegistry before anything else. Both start with Init, so each load replaces all data
    /// and clears the effective-settings cache.
    /// </summary>
    public class IESecSettings
    {
        public PlatformInformation m_PlatformInformation;

        public UseMachineSettings m_useMachineSettings;


        public TemplateSettings m_TemplateSettings;
        public TemplateWOW64Settings m_TemplateWow64Settings;

        /// <summary>
        /// Keyed by source. It stays empty until a load adds MachinePolicies through
        /// UserPreferences.
        /// </summary>
        public SortedList<eSource, ZoneSettings> m_ZoneSettings;
        /// <summary>
        /// Per-zone cache filled lazily by EffectiveSettings. Init sets it back to null.
        /// </summary>
        SortedList<eZone, SettingsList> m_EffectiveSettingsList;


        public IESecSettings()
        {
            Init();
        }

        /// <summary>
        /// m_From64bit is set to false here and recomputed only at the end of a load, once every
        /// collection is filled.
        /// </summary>
        private void Init()
        {
            m_PlatformInformation = new PlatformInformation();
            m_useMachineSettings = new UseMachineSettings();
            m_TemplateSettings = new TemplateSettings();
            m_TemplateWow64Settings = new TemplateWOW64Settings();
            m_ZoneSettings = new SortedList<eSource, ZoneSettings>();
            m_EffectiveSettingsList = null;

            m_From64bit = false;
        }

        /// <summary>
        /// The settings read from one source, templates included; null for a source not loaded.
        /// </summary>
        public SettingsCollection SourceSettings( eSource source )
        {
            if (eSource.Template == source)
                return m_TemplateSettings;
            if (eSource.TemplateWOW64 == source)
                return m_TemplateWow64Settings;
            ZoneSettings zoneSettings;
            m_ZoneSettings.TryGetValue( source, out zoneSettings );
            return zoneSettings;
        }

        /// <summary>
        /// Cached result of IsFrom64Bit, set at the end of each load. EffectiveSettings uses it to
        /// choose how machine preferences are merged.
        /// </summary>
        bool m_From64bit;
        // Settings are taken to come from a 64-bit system when
        // WOW64-specific settings are present.
        public bool IsFrom64Bit()
        {
            // if Template WOW64 High settings are nonempty, it is definitely from 64.
            SettingsList tHigh;
            // m_ZoneSettingsList exists only after a load, so this check must run after the
            // template collections are loaded.
            if (m_TemplateWow64Settings.m_ZoneSettingsList.TryGetValue( eZone.High, out tHigh ))
            {
                if (tHigh.Count > 0)
                    return true;
            }

            // Otherwise, if the WOW64 machine preferences for the Internet zone
            // are nonempty, it is also from 64.
            ZoneSettings wow64prefs;
            SettingsList internet;
            // Only the Internet zone of the WOW64 machine preferences is checked. Data present
            // only in other WOW64 zones does not count.
            if (m_ZoneSettings.TryGetValue( eSource.MachinePreferencesWOW64, out wow64prefs ))
            {
                if (wow64prefs.m_ZoneSettingsList.TryGetValue( eZone.Internet, out internet ))
                {
                    if (internet.Count > 0)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes several sibling elements, so the caller must already have an element open around
        /// them. The order is PlatformInformation, UseMachineSettings, one element per loaded
        /// source holding its zone elements, then Template and TemplateWOW64. Example:
        /// &lt;UserPreferences&gt;&lt;Internet&gt;&lt;Setting UrlAction='1201' Value='3'
        /// /&gt;&lt;/Internet&gt;&lt;/UserPreferences&gt;. LoadFromXml looks up these same names
        /// under the root it is given.
        /// </summary>
        public void WriteToXml( XmlWriter xWriter )
        {
            m_PlatformInformation.WriteToXml( xWriter );
            m_useMachineSettings.WriteToXml( xWriter );

            foreach( eSource source in m_ZoneSettings.Keys )
            {
                xWriter.WriteStartElement( source.ToString() );
                m_ZoneSettings[source].WriteToXml( xWriter );
                xWriter.WriteEndElement();
            }
            
            // The template elements are always written. Before a load they are empty, because the
            // collections have no list yet.
            xWriter.WriteStartElement( eSource.Template.ToString() );
            m_TemplateSettings.WriteToXml( xWriter );
            xWriter.WriteEndElement();

            xWriter.WriteStartElement( eSource.TemplateWOW64.ToString() );
            m_TemplateWow64Settings.WriteToXml( xWriter );
            xWriter.WriteEndElement();
        }


        /// <summary>
        /// Each part reads its own child of root, and missing children give empty collections
        /// rather than errors. The 64-bit decision is made last, because it reads the loaded WOW64
        /// template and preference lists.
        /// </summary>
        public void LoadFromXml( XmlElement root )
        {
            Init();

            m_PlatformInformation.LoadFromXml( root );
            m_useMachineSettings.LoadFromXml( root );
            m_TemplateSettings.LoadFromXml( root, eSource.Template );
            m_TemplateWow64Settings.LoadFromXml( root, eSource.TemplateWOW64 );

            // Steps through the five non-template sources in enum order.
            for (eSource source = eSource.MachinePolicies; source <= eSource.UserPreferences; source++)
            {
                ZoneSettings zoneSettings = new ZoneSettings( source );
                zoneSettings.LoadFromXml( root, source );
                m_ZoneSettings.Add( source, zoneSettings );
            }

            m_From64bit = IsFrom64Bit();
        }
        /// <summary>
        /// Follows the same order as LoadFromXml but reads the local machine. A registry error in
        /// one zone key is shown by SettingsLoader and does not stop the remaining zones or
        /// sources.
        /// </summary>
        public void LoadFromRegistry()
        {
            Init();

            m_PlatformInformation.LoadFromSystem();
            m_useMachineSettings.LoadFromRegistry();
            m_TemplateSettings.LoadFromRegistry();
            m_TemplateWow64Settings.LoadFromRegistry();

            for (eSource source = eSource.MachinePolicies; source <= eSource.UserPreferences; source++)
            {
                ZoneSettings zoneSettings = new ZoneSettings( source );
                zoneSettings.LoadFromRegistry();
                m_ZoneSettings.Add( source, zoneSettings );
            }

            m_From64bit = IsFrom64Bit();
        }
        /// <summary>
        /// Merges the sources into the setting that applies to each action in one zone, where the
        /// first source wins: machine policy, then user policy and user preferences unless the
        /// machine-only policy is set, then machine preferences. Template sources are not
        /// consulted. The result is cached per zone until the next load. Entries taken from the
        /// policy and user sources are the same objects held in the source lists, so changing them
        /// changes the loaded data too.
        /// </summary>
        public SettingsList EffectiveSettings( eZone zone )
        {
            if (m_EffectiveSettingsList == null)
                m_EffectiveSettingsList = new SortedList<eZone, SettingsList>();
            SettingsList ret = null;
            if (m_EffectiveSettingsList.TryGetValue( zone, out ret ))
                return ret;
            ret = new SettingsList();

            ZoneSettings zsettings;
            SettingsList sl;
            
            // ret is still empty here, so adding every machine policy entry cannot collide.
            if (m_ZoneSettings.TryGetValue( eSource.MachinePolicies, out zsettings ))
            {
                if (zsettings.m_ZoneSettingsList.TryGetValue( zone, out sl ))
                {
                    foreach (UrlActionSetting us in sl.Values)
                    { // everything from machine policy gets added
                        ret.Add( us.m_urlAction.m_dwValName, us );
                    }
                }
            }

            // With the machine-only policy on, both user sources are ignored, so only machine
            // policy and machine preferences decide.
            if (! m_useMachineSettings.m_bUseMachineSettings)
            {
                if (m_ZoneSettings.TryGetValue( eSource.UserPolicies, out zsettings ))
                {
                    if (zsettings.m_ZoneSettingsList.TryGetValue( zone, out sl ))
                    {
                        foreach (UrlActionSetting us in sl.Values)
                        { // everything from USER POLICY gets added if not added from machine policy
                            if (! ret.ContainsKey( us.m_urlAction.m_dwValName ) )
                            {
                                ret.Add( us.m_urlAction.m_dwValName, us );
                            }
                        }
                    }
                }

                if (m_ZoneSettings.TryGetValue( eSource.UserPreferences, out zsettings ))
                {
                    if (zsettings.m_ZoneSettingsList.TryGetValue( zone, out sl ))
                    {
                        foreach (UrlActionSetting us in sl.Values)
                        { // everything from USER PREFERENCES gets added if not added from higher sources
                            if (! ret.ContainsKey( us.m_urlAction.m_dwValName ) )
                            {
                                ret.Add( us.m_urlAction.m_dwValName, us );
                            }
                        }
                    }
                }
            }


            // With WOW64 data, machine preferences come from two views and are compared per action
            // instead of simply merged. They are added as copies, so marking bitness leaves the
            // source lists untouched.
            if (m_From64bit)
            {
                ZoneSettings wow64prefs = null;
                SettingsList om64=null, om32=null;


                if (m_ZoneSettings.TryGetValue( eSource.MachinePreferences, out zsettings ))
                {
                    zsettings.m_ZoneSettingsList.TryGetValue( zone, out om64 );
                }
                if (m_ZoneSettings.TryGetValue( eSource.MachinePreferencesWOW64, out wow64prefs ))
                {
                    wow64prefs.m_ZoneSettingsList.TryGetValue( zone, out om32 );
                }

                // A 64-bit preference that no higher source has set is added as an Only64 copy,
                // and the 32-bit pass below may upgrade it.
                if (om64 != null)
                {
                    foreach(UrlActionSetting us64 in om64.Values)
                    {
                        if (! ret.ContainsKey( us64.m_urlAction.m_dwValName ))
                        { // if it doesn't conflict with anything higher,
                          // this must be 64-only and add
                            UrlActionSetting us64_64 = new UrlActionSetting(us64) { m_bitSpecific = UrlActionSetting.eBitSpecific.Only64 };
                            ret.Add( us64_64.m_urlAction.m_dwValName, us64_64);

                        }
                    }
                }
                if (om32 != null)
                {
                    // Example with no higher entries: 64-bit 1201=3 and 32-bit 1201=3 end as one
                    // Both entry. A 32-bit 1201=1 instead leaves the Only64 entry for 3, with
                    // m_6432conflict holding an Only32 copy for 1. A 32-bit 1406 with no 64-bit
                    // match is added as Only32.
                    foreach (UrlActionSetting us32 in om32.Values)
                    {
                        if (ret.ContainsKey(us32.m_urlAction.m_dwValName))
                        {
                            UrlActionSetting us64 = ret[us32.m_urlAction.m_dwValName];
                            // Entries from a higher source are still Both and are left alone, so a
                            // policy or user value hides any 32/64 difference in the preferences.
                            if (UrlActionSetting.eBitSpecific.Only64 == us64.m_bitSpecific)
                            { // if setting exists and is identical as 64-only setting, mark as both
                                if (us32.SameSetting( us64 ))
                                {
                                    us64.m_bitSpecific = UrlActionSetting.eBitSpecific.Both;

                                }
                                else // They differ, we have a 32/64 conflict
                                {
                                    us64.m_6432conflict = new UrlActionSetting( us32 ) { m_bitSpecific = UrlActionSetting.eBitSpecific.Only32 };
                                }
                            }
                        }
                        else
                        {
                            UrlActionSetting us32_32 = new UrlActionSetting(us32) { m_bitSpecific = UrlActionSetting.eBitSpecific.Only32 };
                            ret.Add(us32_32.m_urlAction.m_dwValName, us32_32);
                        }
                    }
                }
            }
            // not 64bit - don't worry about comparing 32 and 64 bit prefs.
            else
            {
                // Without WOW64 data, only the native machine preferences are used, as plain
                // entries with no bitness marking.
                if (m_ZoneSettings.TryGetValue( eSource.MachinePreferences, out zsettings ))
                {
                    if (zsettings.m_ZoneSettingsList.TryGetValue( zone, out sl ))
                    {
                        foreach (UrlActionSetting us in sl.Values)
                        {
                            if (!ret.ContainsKey( us.m_urlAction.m_dwValName ))
                            {
                                ret.Add( us.m_urlAction.m_dwValName, us );
                            }
                        }
                    }
                }
            }
            // Cached until Init runs on the next load.
            m_EffectiveSettingsList.Add( zone, ret );
            return ret;
        }
    }


    /// <summary>
    /// One row holding the settings for a single action, one slot per compared item, with null
    /// where that item has no value. sUrlActionName is looked up once from the ID at construction.
    /// </summary>
    public class UrlActionSettingComparer : RowComparer
    {
        public int UrlActionID;
        public string sUrlActionName;
        public UrlActionSetting[] values;

        public UrlActionSettingComparer( int id, int nValues )
        {
            UrlActionID = id;
            sUrlActionName = UrlActionText.GetActionName( id );
            values = new UrlActionSetting[nValues];
        }
        public bool HasConflictingValues()
        {
            // conflict if settings do not all match
            int n = values.GetLength(0);

            // first, any identified 32/64 bit conflicts?
            for (int i = 0; i < n; i++)
            {
                // Any non-null entry marked Only32 or Only64 counts as a conflict, even in a
                // single slot, because it carries a one-bitness value or a 32/64 difference.
                if (values[i] != null && values[i].m_bitSpecific != UrlActionSetting.eBitSpecific.Both)
                    return true;
            }

            if (n < 2)
                return false;

            int firstNonNullIndex = -1; // find first nonnull; this one should exist.
            for (int i = 0; i < n; i++)
            {
                if (null != values[i])
                {
                    firstNonNullIndex = i;
                    break;
                }
            }
            if (firstNonNullIndex < 0) // all values are NULL
                return false;

            // The remaining non-null slots are compared with the first non-null one by data only,
            // and nulls are ignored. Example: {null, 3, 3} gives false, while {0, null, 3} gives
            // true.
            for (int i = firstNonNullIndex + 1; i < n; i++)
            {
                if (null != values[i] && ! values[firstNonNullIndex].SameSetting( values[i] ) )
                    return true;
            }
            return false;
        }
        public bool HasNull()
        {
            for (int i = 0; i < values.GetLength(0); i++)
            {
                if (null == values[i])
                    return true;
            }
            return false;

        }
        /// <summary>
        /// Returns false with empty text for an index outside the array or an empty slot. A slot
        /// carrying a 32/64 conflict shows only the conflict marker. Otherwise it shows the
        /// action's setting text, with a suffix for Only32 or Only64 and none for Both.
        /// </summary>
        public bool ValText( int ix, out string sText )
        {
            sText = "";
            if (ix < 0 || ix >= values.GetLength(0))
                return false;
            UrlActionSetting val = values[ix];
            if (val == null)
                return false;
            if (val.m_6432conflict != null)
            {
                sText = "[32/64 conflict]";
            }
            else
            {
                sText = UrlActionText.GetActionSettingText( val.m_urlAction.m_dwValName, val.m_dwValData );
                switch (val.m_bitSpecific)
                {
                    case UrlActionSetting.eBitSpecific.Only32:
                        sText = sText + " 32-BIT ONLY";
                        break;
                    case UrlActionSetting.eBitSpecific.Only64:
                        sText = sText + " 64-BIT ONLY";
                        break;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Row for the machine-only policy. Every slot starts as e_unspecified, which both methods
    /// treat as empty.
    /// </summary>
    public class UseMachineSettingsComparer : RowComparer
    {
        public eTristate_t[] values;
        public UseMachineSettingsComparer( int nValues )
        {
            values = new eTristate_t[nValues];
            for (int i = 0; i < nValues; i++)
                values[i] = eTristate_t.e_unspecified;
        }
        public bool HasConflictingValues()
        {
            // conflict if settings do not all match
            int n = values.GetLength(0);
            // With fewer than two slots, nothing can disagree.
            if (n < 2)
                return false;

            int firstNonNullIndex = -1; // find first nonnull; this one should exist.
            for (int i = 0; i < n; i++)
            {
                if (eTristate_t.e_unspecified != values[i])
                {
                    firstNonNullIndex = i;
                    break;
                }
            }
            if (firstNonNullIndex < 0) // all values are NULL
                return false;

            for (int i = firstNonNullIndex + 1; i < n; i++)
            {
                // e_true against e_false is a conflict, but unspecified slots never are. Example:
                // {e_unspecified, e_true, e_false} gives true.
                if (eTristate_t.e_unspecified != values[i] &&  values[firstNonNullIndex] != values[i] )
                    return true;
            }
            return false;
        }
        public bool HasNull()
        {
            for (int i = 0; i < values.GetLength(0); i++)
            {
                if (eTristate_t.e_unspecified == values[i])
                    return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Row of plain strings, where null marks an empty slot.
    /// </summary>
    public class TextValComparer : RowComparer
    {
        public string[] values;
        public TextValComparer( int nValues )
        {
            values = new string[nValues];
            for (int i = 0; i < nValues; i++ )
                values[i] = null;
        }
        public bool HasConflictingValues()
        {
            // conflict if settings do not all match
            int n = values.GetLength(0);
            if (n < 2)
                return false;

            int firstNonNullIndex = -1; // find first nonnull; this one should exist.
            for (int i = 0; i < n; i++)
            {
                if (null != values[i])
                {
                    firstNonNullIndex = i;
                    break;
                }
            }
            if (firstNonNullIndex < 0) // all values are NULL
                return false;

            for (int i = firstNonNullIndex + 1; i < n; i++)
            {
                // Because the array is typed string, != here compares text ordinally and
                // case-sensitively, not references.
                if (null != values[i] && values[firstNonNullIndex] != values[i] )
                    return true;
            }
            return false;
        }
        public bool HasNull()
        {
            for (int i = 0; i < values.GetLength(0); i++)
            {
                if (null == values[i])
                    return true;
            }
            return false;
        }
    }

}
