/*
 * Loads security zone settings from the local registry or from saved XML files, and opens viewer
 * and comparison windows over them. One IESecSettings object holds the registry settings. A sorted
 * list holds each imported file, keyed by its base file name. Three set lists show the local entry
 * at index 0 followed by imported names; handlers resolve index 0 to the local object and any
 * other index by name lookup. The comparison buttons queue name/settings entries and hand them as
 * an array to a comparer form shown modelessly. Export reloads the registry and writes the local
 * object under a root element that import later reads back.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace IEZoneAnalyzer3
{
    /// <summary>
    /// The window's state is the two settings fields plus the controls' selected indices. List item
    /// order therefore carries meaning and must match the index switches in the handlers below.
    /// </summary>
    public class IEZoneAnalyzerMainDlg : System.Windows.Forms.Form
    {
        #region Private members
    
        /// <summary>
        /// Display text for the registry-backed entry. The constructor puts it at index 0 of all
        /// three set lists, and handlers treat index 0 as the local object instead of looking this
        /// text up in m_LoadedSecSettings.
        /// </summary>
        private const string sCurrLocalSettings = "Local settings";
        /// <summary>
        /// Extension without the dot. It is used in the dialog filter pattern and as the save
        /// dialog's DefaultExt, so a name typed without an extension is saved as
        /// name.IEZoneSettings.
        /// </summary>
        private const string sSavedFileDefExt = "IEZoneSettings";
        /// <summary>
        /// Name of the root element that export writes around the local settings; import passes the
        /// loaded document's root element to LoadFromXml.
        /// </summary>
        private const string sRootElement = "IESecZoneSettings";

        private System.ComponentModel.IContainer components;
        private Button btnAddColumnToComparison;
        private ListBox lstCZSLocations;
        private ListBox lstCZSZones;
        private GroupBox groupBox1;
        private Button btnViewEffectiveSettings;
        private Label label2;
        private Label label1;
        private ListBox lstCZSColumns;
        private Button btnCompareZoneSettings;
        private ComboBox cmbCZSTypes;
        private ListBox lstCZSSets;
        private Label label3;
        private GroupBox groupBox2;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem importSavedSettingsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem refreshLocalSettingsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripTextBox txtUrlToCheck;
        private ToolStripButton btnCheckUrl;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton btnHelpAbout;
        private Label lblLocation;
        private ToolStripSeparator toolStripSeparator9;
        private ComboBox cmbVESSets;
        private ComboBox cmbVESZones;
        private ToolStripMenuItem exitToolStripMenuItem;
        private Button btnClearCZSList;
        private Label label4;
        private GroupBox groupBox3;
        private Label label6;
        private Button btnAddSetToComparison;
        private ComboBox cmbCSSets;
        private Label label5;
        private Button btnCompareSets;
        private ListBox lstCSSets;
        private Button btnClearCSList;
        private ToolStripMenuItem exportLocalSettingsToolStripMenuItem;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton btnZoneMapTool;
        private ToolStripSeparator toolStripSeparator8;

        // one of the focuses for memory management is controlling the number of
        // IESecSettings objects created.  We only ever collect 1 of these which
        // is populated by the local system.  It will never be serialized, but
        // may be selected for viewing/comparison.  The only serializable copy
        // will reside in m_LoadedSecSettings.

        private IESecSettings m_IESecLocal = new IESecSettings();
        /// <summary>
        /// Imported collections keyed by file name without extension. Keys must be unique, so
        /// importing a second file with the same base name, even from another folder, throws in Add
        /// and is reported as a failed file. Set list text at index 1 and above is exactly a key
        /// here.
        /// </summary>
        private SortedList<string, IESecSettings> m_LoadedSecSettings = new SortedList<string,IESecSettings>();

        #endregion

        #region Public methods

        /// <summary>
        /// Builds the controls, loads local settings, fills the set and zone lists and picks
        /// defaults. Order matters here: setting cmbCZSTypes.SelectedIndex raises its
        /// SelectedIndexChanged handler, which fills lstCZSZones. Only after that can
        /// lstCZSZones.SelectedIndex be set.
        /// </summary>
        public IEZoneAnalyzerMainDlg()
        {
            InitializeComponent();
            CenterToScreen();

            try
            {
                // if this fails for some reason, we may get failures later, but
                // we may be able to resolve that scenario easier by continuing on
                Directory.CreateDirectory(DefaultDataFolder());
            }
            catch (System.Exception) { }

            // Loads the registry before any viewer can run, because index 0 of every set list
            // resolves to m_IESecLocal without reloading it.
            RefreshLocalSettings();

            // locally collected settings are always assumed to be present, so
            // add them as the first entry of every set list here.

            cmbVESSets.Items.Clear();
            lstCZSSets.Items.Clear();
            cmbCSSets.Items.Clear();

            cmbVESSets.Items.Add(sCurrLocalSettings);
            lstCZSSets.Items.Add(sCurrLocalSettings);
            cmbCSSets.Items.Add(sCurrLocalSettings);

            // now fill out the dropdown(s)
            cmbVESZones.Items.Clear();
            string sZone, sZoneSubkey;
            // Lists every eZone from LocalMachine through LDRestrictedSites in enum order, so a
            // position in cmbVESZones cast to eZone gives back the zone. btnViewEffectiveSettings
            // relies on this, and its upper-bound check uses the same LDRestrictedSites limit.
            for (eZone zone = eZone.LocalMachine;
                eZone.LDRestrictedSites >= zone;
                zone = zone + 1)
            {
                // Only the display name is used here; the subkey output is discarded.
                SourceInfo_t.ZoneInfo(zone, out sZone, out sZoneSubkey);
                cmbVESZones.Items.Add(sZone);
            }

            // defaults for each, first from every dropdown
            cmbVESSets.SelectedIndex = 0;           // current local settings
            // Works only because list position equals the enum value, as filled by the loop above.
            cmbVESZones.SelectedIndex = (int)eZone.Intranet;

            // defaults for lstCZSSets
            lstCZSSets.SelectedIndex = 0;

            // defaults for cmbCZSTypes
            cmbCZSTypes.SelectedIndex = 0;          // (regular) Zones

            // defaults for lstCZSZones (matching cmbCZSTypes.Items[0])
            lstCZSZones.SelectedIndex = (int)eZone.LocalMachine;

            // defaults for the lstCZSLocations
            lstCZSLocations.SelectedIndex = 0;      // "Effective Settings"

            // defaults for the cmbCSSets
            cmbCSSets.SelectedIndex = 0;            // current local settings

            // setup fonts that are to be bolded
            Font normal_font = this.Font;
            // Bolding a group box makes its caption bold, but children without an explicitly set
            // Font inherit the container's font. The loops below therefore reset non-button
            // children to the form's normal font. Buttons in groupBox1 and groupBox2 keep the
            // fonts set in InitializeComponent. In groupBox3 only btnCompareSets is skipped, so
            // its add and clear buttons, which have no font of their own, go back to normal.
            Font usage_font = new Font(this.Font, FontStyle.Bold);

            groupBox1.Font = groupBox2.Font = groupBox3.Font = usage_font;

            // un-bold all but the buttons in the "Show Effective Settings" groupbox
            foreach (Control c in groupBox1.Controls)
                if (!(c is Button))
                    c.Font = normal_font;

            // un-bold all but the buttons in "Compare Zone Settings"
            foreach (Control c in groupBox2.Controls)
                if (!(c is Button))
                    c.Font = normal_font;

            // un-bold all but the compare button in "View/Compare Entire Collections of Settings"
            foreach (Control c in groupBox3.Controls)
                if (c != btnCompareSets)
                    c.Font = normal_font;
        }

        #endregion

        #region Main menu handlers

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Menu Handlers 2: Zone Mapping

        private void btnCheckUrl_Click(object sender, EventArgs e)
        {
            // Asks the framework's Zone.CreateFromUrl to classify the typed URL and reports the
            // resulting SecurityZone name; none of the loaded sets is consulted.
            System.Security.Policy.Zone z = System.Security.Policy.Zone.CreateFromUrl(this.txtUrlToCheck.Text);

            MessageBox.Show(
                "URL:  "  + this.txtUrlToCheck.Text +
                "\r\n\r\n" +
                "Zone:  " + z.SecurityZone.ToString(),
                "Zone Mapping",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
            );
        }

        #endregion

        #region Menu Handlers 3: Help

        private void btnHelpAbout_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog is not disposed when it closes, so Dispose is called
            // once ShowDialog returns.
            About aboutdlg = new About();
            aboutdlg.ShowDialog(this);
            aboutdlg.Dispose();
        }

        #endregion

        #region Local Settings

        /// <summary>
        /// Re-reads the registry into the one shared local object instead of creating a new one.
        /// Any later view, comparison or export that resolves index 0 sees the refreshed values.
        /// </summary>
        private void RefreshLocalSettings()
        {
            m_IESecLocal.LoadFromRegistry();
        }

        private void refreshLocalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshLocalSettings();
        }

        #endregion

        #region Import/export saved settings

        /// <summary>
        /// Filter pairs are description|pattern: saved-settings files first, then all files.
        /// </summary>
        private String sFilter
        {
            get { return "IE Zone Settings|*." + sSavedFileDefExt + "|All files|*.*"; }
        }

        /// <summary>
        /// Imports one or more saved files. FileNames is read before the dialog is disposed and
        /// only used after OK. Each file is loaded on its own, and any failure in parsing, in
        /// LoadFromXml or in adding the key is caught. Its base name and message are appended to
        /// one report and the loop goes on, so one bad file doesn't stop the rest.
        /// </summary>
        private void importSavedSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Multiselect = true;
            ofd.Title = "Load saved IE security zone settings";
            ofd.Filter = sFilter;
            ofd.InitialDirectory = DefaultDataFolder();

            DialogResult dr = ofd.ShowDialog(this);
            String[] as_LoadFiles = ofd.FileNames;
            ofd.Dispose();

            if (DialogResult.OK != dr)
                return;

            // I expect multiple failures at once to be rare, and a message per failure could get out of hand.

            StringBuilder failedfiles = new StringBuilder();

            foreach (string sFilepath in as_LoadFiles)
            {
                try
                {
                    XmlDocument xdoc = new XmlDocument();
                    // With no resolver, the loader does not fetch external resources such as a
                    // referenced DTD or external entities.
                    xdoc.XmlResolver = null;
                    xdoc.Load(sFilepath);

                    IESecSettings settingsGroup = new IESecSettings();
                    settingsGroup.LoadFromXml(xdoc.DocumentElement);

                    String sFilename = Path.GetFileNameWithoutExtension(sFilepath);
                    // Add runs before the three list insertions. If it throws on a duplicate name,
                    // no list gets an entry, so the lists stay in step with the sorted list.
                    m_LoadedSecSettings.Add(sFilename,settingsGroup);

                    cmbVESSets.Items.Add(sFilename);
                    lstCZSSets.Items.Add(sFilename);
                    cmbCSSets.Items.Add(sFilename);
                }
                catch (XmlException xe)
                {
                    failedfiles.Append(
                        Path.GetFileNameWithoutExtension(sFilepath) +
                        "\r\n" +
                        "XML exception: " + xe.Message +
                        "\r\n\r\n"
                    );
                }
                catch (System.Exception se)
                {
                    failedfiles.Append(
                        Path.GetFileNameWithoutExtension(sFilepath) +
                        "\r\n" +
                        se.Message +
                        "\r\n\r\n"
                    );
                }
            }

            // Any appended failure makes the builder non-empty; if every file loaded, no box is
            // shown.
            if (failedfiles.ToString().Length > 0)
            {
                MessageBox.Show(
                    "Error loading the following file(s):\r\n\r\n" + failedfiles.ToString(),
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        /// <summary>
        /// Saves the local registry settings to a file the user picks. The file name is captured
        /// before the dialog is disposed; on Cancel nothing is written.
        /// </summary>
        private void exportLocalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.DefaultExt = sSavedFileDefExt;
            sfd.Filter = sFilter;
            sfd.InitialDirectory = DefaultDataFolder();
            sfd.OverwritePrompt = true;
            sfd.Title = "Save local settings";

            DialogResult dr = sfd.ShowDialog(this);
            String sOutFile = sfd.FileName;
            sfd.Dispose();

            if (DialogResult.OK != dr)
                return;

            // Reloads the registry so the file reflects the current state rather than the state at
            // startup or at the last refresh. This also updates the object that every index-0
            // selection uses.
            RefreshLocalSettings();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // CloseOutput makes Close release the file stream the writer opened from the path.
            settings.CloseOutput = true;

            XmlWriter w = XmlWriter.Create(sOutFile, settings);
            w.WriteStartDocument();
            w.WriteComment(" *** IE Security Zone Settings saved by IEZoneAnalyzer ***");
            // File layout: a comment, then this root element carrying an AppVersion attribute,
            // with whatever WriteToXml emits inside it.
            w.WriteStartElement(sRootElement);
            w.WriteAttributeString("AppVersion",Utils.AppVersionString());

            m_IESecLocal.WriteToXml(w);

            w.WriteEndElement();
            w.WriteEndDocument();

            // releases all resources allocated to the XmlWriter
            w.Flush();
            w.Close();
        }
        #endregion

        /// <summary>
        /// Resolves to an IEZoneAnalyzer folder under the user's Personal (Documents) folder. The
        /// constructor creates it and both file dialogs start there, though they can browse
        /// elsewhere.
        /// </summary>
        private string DefaultDataFolder()
        {
            string sMyDocs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            return Path.Combine(sMyDocs,"IEZoneAnalyzer");
        }

        #region 1.  View Effective Machine/User Settings Per Zone

        /// <summary>
        /// Opens a modeless viewer of effective settings for one set and zone. The zone index is
        /// cast straight to eZone, which works because cmbVESZones was filled in enum order.
        /// Example: set "Local settings" with Intranet selected gives a window titled "Local
        /// settings | " plus the zone's display name.
        /// </summary>
        private void btnViewEffectiveSettings_Click(object sender, EventArgs e)
        {
            int iSelectedIndex_Set = cmbVESSets.SelectedIndex;
            if(iSelectedIndex_Set < 0)
            {
                MessageBox.Show("No collection selected");
                return;
            }

            string sSelectedSet = cmbVESSets.SelectedItem.ToString();

            // get the IESecSettings object for the selected set
            IESecSettings iesecSettings = m_IESecLocal;
            if (iSelectedIndex_Set > 0)
            {
                iesecSettings = m_LoadedSecSettings[sSelectedSet];
            }

            // now get the zone
            int iSelectedIndex_Zone = cmbVESZones.SelectedIndex;
            if(iSelectedIndex_Zone < 0)
            {
                MessageBox.Show("Zone not selected");
                return;
            }
            // Rejects any index beyond the range the constructor filled the list with.
            if((eZone)iSelectedIndex_Zone > eZone.LDRestrictedSites)
            {
                MessageBox.Show("Invalid zone selected");
                return;
            }

            string sZone, sZoneSubkey;
            SourceInfo_t.ZoneInfo((eZone)iSelectedIndex_Zone, out sZone, out sZoneSubkey);

            // Effective settings are computed by the IESecSettings object. The viewer also
            // receives the same set's use-machine-settings flag and platform information.
            SettingsList rgsettings = iesecSettings.EffectiveSettings((eZone)iSelectedIndex_Zone);
            
            EffectiveSettingsViewer ppv = new EffectiveSettingsViewer(
                sSelectedSet + " | " + sZone,
                iesecSettings.m_useMachineSettings.m_bUseMachineSettings,
                iesecSettings.m_PlatformInformation,
                rgsettings
            );

            // Show rather than ShowDialog, so several viewers can stay open beside the main
            // window.
            ppv.Show();
        }

        #endregion

        #region 2.  Compare Zones/Zone Templates/Locked-Down Zones for a Single Collection
 
        /// <summary>
        /// Refills the zone list whenever the comparison type changes. Each type maps to a
        /// contiguous eZone range, and btnAddColumnToComparison turns a list position back into an
        /// enum value by adding the range's first zone, so the ranges here must match the offsets
        /// there. Templates have no location, so the location list and its label are disabled for
        /// both template types.
        /// </summary>
        private void cmbCZSTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstCZSZones.Items.Clear();

            eZone ezFirstZone;
            eZone ezLastZone;
            
            switch (cmbCZSTypes.SelectedIndex)
            {
                case 0: // Zones
                    ezFirstZone = eZone.LocalMachine;
                    ezLastZone = eZone.RestrictedSites;
                    lstCZSLocations.Enabled = true;
                    break;
                case 1: // "Locked-Down" Zones
                    ezFirstZone = eZone.LDLocalMachine;
                    ezLastZone = eZone.LDRestrictedSites;
                    lstCZSLocations.Enabled = true;
                    break;
                case 2: // Zone Templates
                case 3: // Zone Templates (WOW64)
                    ezFirstZone = eZone.High;
                    ezLastZone = eZone.Low;
                    lstCZSLocations.Enabled = false;
                    break;
                default:
                    MessageBox.Show("Invalid");
                    return;
            }

            for (eZone zone = ezFirstZone; zone <= ezLastZone; ++zone)
            {
                string sZone, sZoneSubkey;
                SourceInfo_t.ZoneInfo(zone, out sZone, out sZoneSubkey);
                lstCZSZones.Items.Add(sZone);
            }

            // Selecting the first entry keeps a zone selected after every type change.
            lstCZSZones.SelectedIndex = 0;
            lblLocation.Enabled = lstCZSLocations.Enabled;
        }

        /// <summary>
        /// Adds one column to the zone comparison list: a display name, the set's platform
        /// information and a settings list. After the set is resolved, the type picks the zone and
        /// template kind, and the location picks effective settings or one source. Example: type
        /// "Templates" with zone index 1 gives eZone.High + 1, read from m_TemplateSettings. Type
        /// "Zones" with location index 2 reads m_ZoneSettings[MachinePreferences] for that zone.
        /// </summary>
        private void btnAddColumnToComparison_Click(object sender, EventArgs e)
        {
            int iSelectedIndex_Set = lstCZSSets.SelectedIndex;
            if (iSelectedIndex_Set < 0)
            {
                MessageBox.Show("No collection selected");
                return;
            }

            string sSelectedSet = lstCZSSets.SelectedItem.ToString();

            IESecSettings iesecSettings = m_IESecLocal;
            if (iSelectedIndex_Set > 0)
            {
                iesecSettings = m_LoadedSecSettings[sSelectedSet];
            }

            bool bEffectivePolicy = false;
            bool bTemplate = false;
            bool bTemplate_WOW64 = false;
            eZone ezCurZone;
            eSource curSource = eSource.Template;

            SettingsList rgSettings;
            string sDispText;

            int iSelectedIndex_Zone = lstCZSZones.SelectedIndex;
            int iSelectedIndex_Loc = lstCZSLocations.SelectedIndex;

            // shift the selection by 5 (LD zones) or 10 (Templates) if needed
            switch (cmbCZSTypes.SelectedIndex)
            {
                case 0:	// Zones
                    // The zone list is filled from a contiguous range of eZone values (see
                    // cmbCZSTypes_SelectedIndexChanged), so the list index plus the first value of
                    // that range gives the enum value: LocalMachine for Zones, LDLocalMachine for
                    // "Locked-Down" Zones, High for both template kinds. Example: the third
                    // locked-down entry, index 2, becomes LDTrustedSites.
                    ezCurZone = (eZone)(iSelectedIndex_Zone);
                    break;

                case 1:	// "Locked-Down" Zones
                    ezCurZone = eZone.LDLocalMachine + iSelectedIndex_Zone;
                    break;
                
                case 2:	// Templates
                    ezCurZone = eZone.High + iSelectedIndex_Zone;
                    bTemplate = true;
                    break;

                case 3:	// Templates (WOW64)
                    ezCurZone = eZone.High + iSelectedIndex_Zone;
                    bTemplate_WOW64 = true;
                    break;

                default:
                    MessageBox.Show("Invalid");
                    return;
            }

            // templates have no location
            if (!bTemplate && !bTemplate_WOW64)
            {
                // Positions follow the item order of lstCZSLocations in InitializeComponent: 0 is
                // effective settings and 1 to 5 are registry sources. No selection (-1) falls to
                // the default and aborts.
                switch (iSelectedIndex_Loc)
                {
                    case 0:	// Effectively Applied Policy
                        bEffectivePolicy = true;
                        break;

                    case 1:	// Machine Policy
                        curSource = eSource.MachinePolicies;
                        break;

                    case 2:	// Machine Preferences
                        curSource = eSource.MachinePreferences;
                        break;

                    case 3:	// Machine Preferences (WOW64)
                        curSource = eSource.MachinePreferencesWOW64;
                        break;

                    case 4:	// User Policy
                        curSource = eSource.UserPolicies;
                        break;

                    case 5:	// User Preferences
                        curSource = eSource.UserPreferences;
                        break;

                    default:
                        MessageBox.Show("Invalid");
                        return;
                }
            }

            rgSettings = null;	// in case it isn't handled out below

            if (bTemplate || bTemplate_WOW64)
            {
                sDispText = lstCZSSets.SelectedItem.ToString()
                          + " | "
                          + cmbCZSTypes.Text
                          + " | "
                          + lstCZSZones.SelectedItem.ToString();

                if (bTemplate)
                    rgSettings = iesecSettings.m_TemplateSettings.m_ZoneSettingsList[ezCurZone];
                else
                    rgSettings = iesecSettings.m_TemplateWow64Settings.m_ZoneSettingsList[ezCurZone];
            }
            else
            {
                sDispText = lstCZSSets.SelectedItem.ToString()
                          + " | "
                          + lstCZSZones.SelectedItem.ToString()
                          + " | "
                          + lstCZSLocations.SelectedItem.ToString();

                // Effective settings are computed from the set; any other location reads the list
                // stored for that source and zone as loaded.
                if (bEffectivePolicy)
                    rgSettings = iesecSettings.EffectiveSettings(ezCurZone);
                else
                    rgSettings = iesecSettings.m_ZoneSettings[curSource].m_ZoneSettingsList[ezCurZone];
            }

            // put these bits together into an add-able structure setting
            SettingsComparer.NameAndSettings ns = new SettingsComparer.NameAndSettings(
                sDispText,
                iesecSettings.m_PlatformInformation, 
                rgSettings
            );

            // add to the list
            this.lstCZSColumns.Items.Add(ns);
            // Both buttons follow whether the list is non-empty; the Delete-key and clear handlers
            // turn them off again when it empties.
            btnCompareZoneSettings.Enabled = btnClearCZSList.Enabled = true;
        }

        /// <summary>
        /// The Delete key removes the selected column and selects the item that slid into its
        /// place, or else the new last item. Example: with three items, deleting index 2 leaves
        /// two; 2 is not below the count, so index 1 is selected. Deleting the only item leaves
        /// nothing selected.
        /// </summary>
        private void lstCZSColumns_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.Delete == e.KeyCode)
            {
                int iSelectedIndex = this.lstCZSColumns.SelectedIndex;

                if (iSelectedIndex >= 0)
                {
                    this.lstCZSColumns.Items.RemoveAt(iSelectedIndex);

                    // now make sure some item is displayed (now that this one is removed) in the list
                    int cItems = this.lstCZSColumns.Items.Count;

                    if (cItems > iSelectedIndex)
                    {
                        // we should be able to just select the one we removed
                        this.lstCZSColumns.SelectedIndex = iSelectedIndex;
                    }
                    else
                    {
                        // removed the last one, select the element before it (which becomes last)
                        if (cItems > 0)
                            this.lstCZSColumns.SelectedIndex = cItems - 1;
                    }
                }

                // Set on every Delete press, even with no selection, so the buttons always match
                // whether the list has items.
                btnCompareZoneSettings.Enabled = btnClearCZSList.Enabled = this.lstCZSColumns.Items.Count > 0;
            }
        }

        /// <summary>
        /// Copies the columns in list order into an array and opens a modeless comparer over them;
        /// an empty list does nothing.
        /// </summary>
        private void btnCompareZoneSettings_Click(object sender, EventArgs e)
        {
            int cItems = lstCZSColumns.Items.Count;
            if (cItems == 0)
                return;

            SettingsComparer.NameAndSettings[] aNSList
                = new SettingsComparer.NameAndSettings[cItems];
            for (int i = 0; i < cItems; ++i)
                aNSList[i] = (SettingsComparer.NameAndSettings)
                            lstCZSColumns.Items[i];

            // display the comparison form
            SettingsComparer sc = new SettingsComparer(aNSList);
            sc.Show();
        }

        private void btnClearCZSList_Click(object sender, EventArgs e)
        {
            // Comparing needs at least one column, so both buttons are disabled along with the
            // clear.
            btnCompareZoneSettings.Enabled = btnClearCZSList.Enabled = false;
            lstCZSColumns.Items.Clear();
        }
        #endregion

        #region 3.  View/Compare Entire "Collections of Settings"

        /// <summary>
        /// Queues a whole collection for comparison, resolving index 0 to the local object and
        /// other indices by name. Nothing stops the same set being added more than once.
        /// </summary>
        private void btnAddSetToComparison_Click(object sender, EventArgs e)
        {
            int iSelectedIndex_Set = this.cmbCSSets.SelectedIndex;
            if (iSelectedIndex_Set < 0)
            {
                MessageBox.Show("No collected selected");
                return;
            }

            String sSelectedSet = this.cmbCSSets.SelectedItem.ToString();

            IESecSettings iesecSettings = m_IESecLocal;
            if (iSelectedIndex_Set > 0)
            {
                iesecSettings = m_LoadedSecSettings[sSelectedSet];
            }

            SettingCollectionComparer.NameAndSettingCollection nas
                = new SettingCollectionComparer.NameAndSettingCollection(
                    sSelectedSet,
                    iesecSettings
                    );

            lstCSSets.Items.Add(nas);
            btnCompareSets.Enabled = btnClearCSList.Enabled = true;
        }

        private void btnClearCSList_Click(object sender, EventArgs e)
        {
            btnCompareSets.Enabled = btnClearCSList.Enabled = false;
            lstCSSets.Items.Clear();
        }

        /// <summary>
        /// Same removal and reselection rule as lstCZSColumns_KeyUp, applied to the set list and
        /// its two buttons.
        /// </summary>
        private void lstCSSets_KeyUp(object sender, KeyEventArgs e)
        {
            if (Keys.Delete == e.KeyCode)
            {
                int iSelectedIndex = this.lstCSSets.SelectedIndex;

                if (iSelectedIndex >= 0)
                {
                    this.lstCSSets.Items.RemoveAt(iSelectedIndex);

                    // now make sure some item is displayed (now that this one is removed) in the list
                    int cItems = this.lstCSSets.Items.Count;

                    if (cItems > iSelectedIndex)
                    {
                        // we should be able to just select the one we removed
                        this.lstCSSets.SelectedIndex = iSelectedIndex;
                    }
                    else
                    {
                        // removed the last one, select the element before it (which becomes last)
                        if (cItems > 0)
                            this.lstCSSets.SelectedIndex = cItems - 1;
                    }
                }

                btnCompareSets.Enabled = btnClearCSList.Enabled = this.lstCSSets.Items.Count > 0;
            }
        }

        /// <summary>
        /// Passes the queued sets in list order to a modeless collection comparer.
        /// </summary>
        private void btnCompareSets_Click(object sender, EventArgs e)
        {
            int cItems = this.lstCSSets.Items.Count;
            if (cItems == 0)
                return;

            SettingCollectionComparer.NameAndSettingCollection[] arNS 
                = new SettingCollectionComparer.NameAndSettingCollection[cItems];

            for (int i = 0; i < cItems; ++i)
                arNS[i] = (SettingCollectionComparer.NameAndSettingCollection)
                          this.lstCSSets.Items[i];

            // display the comparison form
            SettingCollectionComparer sc = new SettingCollectionComparer(arNS);
            sc.Show();
        }
        #endregion

        /// <summary>
        /// Opens a modeless zone map viewer; it receives no set from this window.
        /// </summary>
        private void btnZoneMapTool_Click(object sender, EventArgs e)
        {
            ZoneMapViewer zmv = new ZoneMapViewer();
            zmv.Show();

        }

        #region Designer

        /// <summary>
        /// Disposes the designer's component container when called from Dispose, then lets the base
        /// form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The item order of lstCZSLocations and cmbCZSTypes must match the
        /// index cases in btnAddColumnToComparison and cmbCZSTypes_SelectedIndexChanged. The
        /// compare and clear buttons start disabled and are enabled by the add handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IEZoneAnalyzerMainDlg));
            this.btnAddColumnToComparison = new Button();
            this.lstCZSLocations = new ListBox();
            this.lstCZSZones = new ListBox();
            this.groupBox1 = new GroupBox();
            this.cmbVESSets = new ComboBox();
            this.cmbVESZones = new ComboBox();
            this.btnViewEffectiveSettings = new Button();
            this.label2 = new Label();
            this.label1 = new Label();
            this.lstCZSColumns = new ListBox();
            this.btnCompareZoneSettings = new Button();
            this.cmbCZSTypes = new ComboBox();
            this.lstCZSSets = new ListBox();
            this.label3 = new Label();
            this.groupBox2 = new GroupBox();
            this.btnClearCZSList = new Button();
            this.label4 = new Label();
            this.lblLocation = new Label();
            this.toolStrip1 = new ToolStrip();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.importSavedSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.exportLocalSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.refreshLocalSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripLabel1 = new ToolStripLabel();
            this.txtUrlToCheck = new ToolStripTextBox();
            this.btnCheckUrl = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.btnZoneMapTool = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.btnHelpAbout = new ToolStripButton();
            this.groupBox3 = new GroupBox();
            this.btnCompareSets = new Button();
            this.lstCSSets = new ListBox();
            this.btnClearCSList = new Button();
            this.label6 = new Label();
            this.btnAddSetToComparison = new Button();
            this.cmbCSSets = new ComboBox();
            this.label5 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddColumnToComparison
            // 
            this.btnAddColumnToComparison.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnAddColumnToComparison.Location = new Point(10, 132);
            this.btnAddColumnToComparison.Name = "btnAddColumnToComparison";
            this.btnAddColumnToComparison.Size = new Size(514, 28);
            this.btnAddColumnToComparison.TabIndex = 6;
            this.btnAddColumnToComparison.Text = "Add Column to Comparison List";
            this.btnAddColumnToComparison.UseVisualStyleBackColor = true;
            this.btnAddColumnToComparison.Click += new EventHandler(this.btnAddColumnToComparison_Click);
            // 
            // lstCZSLocations
            // 
            this.lstCZSLocations.FormattingEnabled = true;
            this.lstCZSLocations.Items.AddRange(new object[] {
                "Effective Settings",
                "Machine Policies",
                "Machine Preferences",
                "Machine Prefs (WOW64)",
                "User Policies",
                "User Preferences"});
            this.lstCZSLocations.Location = new Point(397, 33);
            this.lstCZSLocations.Name = "lstCZSLocations";
            this.lstCZSLocations.Size = new Size(127, 82);
            this.lstCZSLocations.TabIndex = 5;
            // 
            // lstCZSZones
            // 
            this.lstCZSZones.FormattingEnabled = true;
            this.lstCZSZones.Location = new Point(223, 36);
            this.lstCZSZones.Name = "lstCZSZones";
            this.lstCZSZones.Size = new Size(168, 82);
            this.lstCZSZones.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbVESSets);
            this.groupBox1.Controls.Add(this.cmbVESZones);
            this.groupBox1.Controls.Add(this.btnViewEffectiveSettings);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(8, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(238, 206);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Show &Effective Settings";
            // 
            // cmbVESSets
            // 
            this.cmbVESSets.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVESSets.FormattingEnabled = true;
            this.cmbVESSets.Location = new Point(10, 37);
            this.cmbVESSets.Name = "cmbVESSets";
            this.cmbVESSets.Size = new Size(222, 21);
            this.cmbVESSets.TabIndex = 1;
            // 
            // cmbVESZones
            // 
            this.cmbVESZones.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVESZones.FormattingEnabled = true;
            this.cmbVESZones.Location = new Point(10, 83);
            this.cmbVESZones.Name = "cmbVESZones";
            this.cmbVESZones.Size = new Size(222, 21);
            this.cmbVESZones.TabIndex = 3;
            // 
            // btnViewEffectiveSettings
            // 
            this.btnViewEffectiveSettings.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnViewEffectiveSettings.Location = new Point(10, 160);
            this.btnViewEffectiveSettings.Name = "btnViewEffectiveSettings";
            this.btnViewEffectiveSettings.Size = new Size(222, 38);
            this.btnViewEffectiveSettings.TabIndex = 4;
            this.btnViewEffectiveSettings.Text = "View Effective Settings";
            this.btnViewEffectiveSettings.UseVisualStyleBackColor = true;
            this.btnViewEffectiveSettings.Click += new EventHandler(this.btnViewEffectiveSettings_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(7, 66);
            this.label2.Name = "label2";
            this.label2.Size = new Size(71, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Security zone";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(23, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Set";
            // 
            // lstCZSColumns
            // 
            this.lstCZSColumns.FormattingEnabled = true;
            this.lstCZSColumns.Location = new Point(10, 199);
            this.lstCZSColumns.Name = "lstCZSColumns";
            this.lstCZSColumns.Size = new Size(514, 69);
            this.lstCZSColumns.TabIndex = 9;
            this.lstCZSColumns.KeyUp += new KeyEventHandler(this.lstCZSColumns_KeyUp);
            // 
            // btnCompareZoneSettings
            // 
            this.btnCompareZoneSettings.Enabled = false;
            this.btnCompareZoneSettings.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCompareZoneSettings.Location = new Point(10, 272);
            this.btnCompareZoneSettings.Name = "btnCompareZoneSettings";
            this.btnCompareZoneSettings.Size = new Size(514, 43);
            this.btnCompareZoneSettings.TabIndex = 10;
            this.btnCompareZoneSettings.Text = "Compare Zone Settings";
            this.btnCompareZoneSettings.UseVisualStyleBackColor = true;
            this.btnCompareZoneSettings.Click += new EventHandler(this.btnCompareZoneSettings_Click);
            // 
            // cmbCZSTypes
            // 
            this.cmbCZSTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCZSTypes.FormattingEnabled = true;
            this.cmbCZSTypes.Items.AddRange(new object[] {
                "Zones",
                "\"Locked-Down\" Zones",
                "Templates",
                "Templates (WOW64)"});
            this.cmbCZSTypes.Location = new Point(223, 12);
            this.cmbCZSTypes.Name = "cmbCZSTypes";
            this.cmbCZSTypes.Size = new Size(168, 21);
            this.cmbCZSTypes.TabIndex = 2;
            this.cmbCZSTypes.SelectedIndexChanged += new EventHandler(this.cmbCZSTypes_SelectedIndexChanged);
            // 
            // lstCZSSets
            // 
            this.lstCZSSets.FormattingEnabled = true;
            this.lstCZSSets.HorizontalScrollbar = true;
            this.lstCZSSets.Location = new Point(10, 36);
            this.lstCZSSets.Name = "lstCZSSets";
            this.lstCZSSets.Size = new Size(207, 82);
            this.lstCZSSets.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(7, 20);
            this.label3.Name = "label3";
            this.label3.Size = new Size(23, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Set";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnClearCZSList);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.lblLocation);
            this.groupBox2.Controls.Add(this.lstCZSColumns);
            this.groupBox2.Controls.Add(this.btnAddColumnToComparison);
            this.groupBox2.Controls.Add(this.btnCompareZoneSettings);
            this.groupBox2.Controls.Add(this.lstCZSLocations);
            this.groupBox2.Controls.Add(this.lstCZSZones);
            this.groupBox2.Controls.Add(this.cmbCZSTypes);
            this.groupBox2.Controls.Add(this.lstCZSSets);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new Point(8, 250);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(534, 326);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Compare &Zone Settings";
            // 
            // btnClearCZSList
            // 
            this.btnClearCZSList.Enabled = false;
            this.btnClearCZSList.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnClearCZSList.Location = new Point(449, 175);
            this.btnClearCZSList.Name = "btnClearCZSList";
            this.btnClearCZSList.Size = new Size(75, 23);
            this.btnClearCZSList.TabIndex = 8;
            this.btnClearCZSList.Text = "Clear list";
            this.btnClearCZSList.UseVisualStyleBackColor = true;
            this.btnClearCZSList.Click += new EventHandler(this.btnClearCZSList_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(7, 180);
            this.label4.Name = "label4";
            this.label4.Size = new Size(133, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "List of settings to compare:";
            // 
            // lblLocation
            // 
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new Point(394, 17);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new Size(48, 13);
            this.lblLocation.TabIndex = 4;
            this.lblLocation.Text = "Location";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripDropDownButton1,
                this.toolStripSeparator2,
                this.toolStripSeparator4,
                this.toolStripLabel1,
                this.txtUrlToCheck,
                this.btnCheckUrl,
                this.toolStripSeparator5,
                this.btnZoneMapTool,
                this.toolStripSeparator8,
                this.toolStripSeparator7,
                this.btnHelpAbout});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(550, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
                this.importSavedSettingsToolStripMenuItem,
                this.exportLocalSettingsToolStripMenuItem,
                this.toolStripSeparator1,
                this.refreshLocalSettingsToolStripMenuItem,
                this.toolStripSeparator9,
                this.exitToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new Size(36, 22);
            this.toolStripDropDownButton1.Text = "&File";
            // 
            // importSavedSettingsToolStripMenuItem
            // 
            this.importSavedSettingsToolStripMenuItem.Name = "importSavedSettingsToolStripMenuItem";
            this.importSavedSettingsToolStripMenuItem.Size = new Size(191, 22);
            this.importSavedSettingsToolStripMenuItem.Text = "Import saved settings...";
            this.importSavedSettingsToolStripMenuItem.Click += new EventHandler(this.importSavedSettingsToolStripMenuItem_Click);
            // 
            // exportLocalSettingsToolStripMenuItem
            // 
            this.exportLocalSettingsToolStripMenuItem.Name = "exportLocalSettingsToolStripMenuItem";
            this.exportLocalSettingsToolStripMenuItem.Size = new Size(191, 22);
            this.exportLocalSettingsToolStripMenuItem.Text = "Export local settings...";
            this.exportLocalSettingsToolStripMenuItem.Click += new EventHandler(this.exportLocalSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(188, 6);
            // 
            // refreshLocalSettingsToolStripMenuItem
            // 
            this.refreshLocalSettingsToolStripMenuItem.Name = "refreshLocalSettingsToolStripMenuItem";
            this.refreshLocalSettingsToolStripMenuItem.Size = new Size(191, 22);
            this.refreshLocalSettingsToolStripMenuItem.Text = "Refresh local settings";
            this.refreshLocalSettingsToolStripMenuItem.Click += new EventHandler(this.refreshLocalSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new Size(188, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(191, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(26, 22);
            this.toolStripLabel1.Text = "&URL";
            // 
            // txtUrlToCheck
            // 
            this.txtUrlToCheck.AutoSize = false;
            this.txtUrlToCheck.Name = "txtUrlToCheck";
            this.txtUrlToCheck.Size = new Size(160, 25);
            this.txtUrlToCheck.Text = "http://www.microsoft.com";
            this.txtUrlToCheck.ToolTipText = "Enter a URL to verify its zone";
            // 
            // btnCheckUrl
            // 
            this.btnCheckUrl.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnCheckUrl.Image = ((Image)(resources.GetObject("btnCheckUrl.Image")));
            this.btnCheckUrl.ImageTransparentColor = Color.Magenta;
            this.btnCheckUrl.Name = "btnCheckUrl";
            this.btnCheckUrl.Size = new Size(93, 22);
            this.btnCheckUrl.Text = "&Map URL to Zone";
            this.btnCheckUrl.Click += new EventHandler(this.btnCheckUrl_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            // 
            // btnZoneMapTool
            // 
            this.btnZoneMapTool.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnZoneMapTool.Image = ((Image)(resources.GetObject("btnZoneMapTool.Image")));
            this.btnZoneMapTool.ImageTransparentColor = Color.Magenta;
            this.btnZoneMapTool.Name = "btnZoneMapTool";
            this.btnZoneMapTool.Size = new Size(93, 22);
            this.btnZoneMapTool.Text = "Zone Map &Viewer";
            this.btnZoneMapTool.Click += new EventHandler(this.btnZoneMapTool_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new Size(6, 25);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(6, 25);
            // 
            // btnHelpAbout
            // 
            this.btnHelpAbout.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnHelpAbout.Image = ((Image)(resources.GetObject("btnHelpAbout.Image")));
            this.btnHelpAbout.ImageTransparentColor = Color.Magenta;
            this.btnHelpAbout.Name = "btnHelpAbout";
            this.btnHelpAbout.Size = new Size(65, 22);
            this.btnHelpAbout.Text = "&Help/About";
            this.btnHelpAbout.Click += new EventHandler(this.btnHelpAbout_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnCompareSets);
            this.groupBox3.Controls.Add(this.lstCSSets);
            this.groupBox3.Controls.Add(this.btnClearCSList);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.btnAddSetToComparison);
            this.groupBox3.Controls.Add(this.cmbCSSets);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new Point(260, 38);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(282, 206);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "View/Compare Entire &Collections of Settings";
            // 
            // btnCompareSets
            // 
            this.btnCompareSets.Enabled = false;
            this.btnCompareSets.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCompareSets.Location = new Point(10, 160);
            this.btnCompareSets.Name = "btnCompareSets";
            this.btnCompareSets.Size = new Size(262, 40);
            this.btnCompareSets.TabIndex = 6;
            this.btnCompareSets.Text = "View/Compare Sets";
            this.btnCompareSets.UseVisualStyleBackColor = true;
            this.btnCompareSets.Click += new EventHandler(this.btnCompareSets_Click);
            // 
            // lstCSSets
            // 
            this.lstCSSets.FormattingEnabled = true;
            this.lstCSSets.Location = new Point(10, 109);
            this.lstCSSets.Name = "lstCSSets";
            this.lstCSSets.Size = new Size(262, 43);
            this.lstCSSets.TabIndex = 5;
            this.lstCSSets.KeyUp += new KeyEventHandler(this.lstCSSets_KeyUp);
            // 
            // btnClearCSList
            // 
            this.btnClearCSList.Enabled = false;
            this.btnClearCSList.Location = new Point(197, 66);
            this.btnClearCSList.Name = "btnClearCSList";
            this.btnClearCSList.Size = new Size(75, 23);
            this.btnClearCSList.TabIndex = 3;
            this.btnClearCSList.Text = "Clear list";
            this.btnClearCSList.UseVisualStyleBackColor = true;
            this.btnClearCSList.Click += new EventHandler(this.btnClearCSList_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(10, 93);
            this.label6.Name = "label6";
            this.label6.Size = new Size(118, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "List of Sets to compare:";
            // 
            // btnAddSetToComparison
            // 
            this.btnAddSetToComparison.Location = new Point(10, 66);
            this.btnAddSetToComparison.Name = "btnAddSetToComparison";
            this.btnAddSetToComparison.Size = new Size(180, 23);
            this.btnAddSetToComparison.TabIndex = 2;
            this.btnAddSetToComparison.Text = "Add Set to Comparison List";
            this.btnAddSetToComparison.UseVisualStyleBackColor = true;
            this.btnAddSetToComparison.Click += new EventHandler(this.btnAddSetToComparison_Click);
            // 
            // cmbCSSets
            // 
            this.cmbCSSets.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCSSets.FormattingEnabled = true;
            this.cmbCSSets.Location = new Point(10, 37);
            this.cmbCSSets.Name = "cmbCSSets";
            this.cmbCSSets.Size = new Size(262, 21);
            this.cmbCSSets.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(7, 20);
            this.label5.Name = "label5";
            this.label5.Size = new Size(23, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Set";
            // 
            // IEZoneAnalyzerMainDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(550, 584);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IEZoneAnalyzerMainDlg";
            this.Text = "IE Zone Analyzer";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
