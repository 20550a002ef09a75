/*
 * Drives the main window through its own controls and handlers and checks what they load, show or
 * open. Each test resets the registry and writes the values it needs with SetValue before Start,
 * because the window reads the local settings when it is created. RefreshShowsARegistryChange
 * shows that a later change is only seen after a refresh. Private fields and child forms are read
 * back through the shared helpers, and each test disposes the window at its end.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xunit;
using static IEZoneAnalyzer3.Tests.TestHelpers;

namespace IEZoneAnalyzer3.Tests
{
    // One test a job of the main window, driven through its own controls and handlers.
    public class MainWindowTests
    {
        /// <summary>
        /// Creates and shows the main window. The caller must Dispose it.
        /// </summary>
        private static IEZoneAnalyzerMainDlg Start()
        {
            IEZoneAnalyzerMainDlg dlg = new IEZoneAnalyzerMainDlg();
            dlg.Show();
            return dlg;
        }

        private static string[] Row(DataGridView dgv, int iRow)
        {
            // A null cell value is kept as null rather than "", so the asserts can tell an empty
            // cell from a cell with an empty string.
            return dgv.Rows[iRow].Cells.Cast<DataGridViewCell>().Select(c => c.Value == null ? null : c.Value.ToString()).ToArray();
        }

        [Fact]
        public void StartReadsLocalSettingsFromRegistry()
        {
            ResetRegistry();
            // Policy zone key 3 is read as eZone.Internet, as the assert on 0x1200 shows.
            SetValue(Registry.LocalMachine, sPolicySettings + @"\Zones\3", "1200", 3);
            SetValue(Registry.LocalMachine, sInternetSettings + @"\TemplatePolicies\High", "1001", 3);
            // The IE version shown in the platform information comes from this svcVersion string.
            SetValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer", "svcVersion", "11.0", RegistryValueKind.String);

            IEZoneAnalyzerMainDlg dlg = Start();
            IESecSettings local = Field<IESecSettings>(dlg, "m_IESecLocal");

            Assert.Equal(3, local.EffectiveSettings(eZone.Internet)[0x1200].m_dwValData);
            Assert.Equal(3, local.m_TemplateSettings.m_ZoneSettingsList[eZone.High][0x1001].m_dwValData);
            Assert.Equal("11.0", local.m_PlatformInformation.m_sIEVersion);
            // With nothing chosen, the effective settings zone list shows Intranet.
            Assert.Equal("Intranet", Field<ComboBox>(dlg, "cmbVESZones").Text);
            dlg.Dispose();
        }

        [Fact]
        public void ViewEffectiveSettingsShowsTheChosenZone()
        {
            ResetRegistry();
            SetValue(Registry.LocalMachine, sPolicySettings + @"\Zones\3", "1200", 3);
            SetValue(Registry.CurrentUser, sInternetSettings + @"\Zones\3", "1200", 0);
            SetValue(Registry.LocalMachine, sInternetSettings + @"\Zones\3", "2600", 0);
            IEZoneAnalyzerMainDlg dlg = Start();

            // The index is the eZone number, so the combo's item order must follow the enum.
            Field<ComboBox>(dlg, "cmbVESZones").SelectedIndex = (int)eZone.Internet;
            Click(dlg, "btnViewEffectiveSettings");

            EffectiveSettingsViewer viewer = OpenForm<EffectiveSettingsViewer>();
            Assert.Equal("Local settings | Internet", viewer.Text);
            DataGridView dgv = Field<DataGridView>(viewer, "dataGridView1");
            // User preference 1200=0 is left out: machine policy 1200=3 wins. The 2600 value comes
            // from machine preferences, so there are two rows.
            Assert.Equal(2, dgv.Rows.Count);
            // Columns are ID, name, setting text, source and a last column that is empty here.
            Assert.Equal(new[] { "1200", "Run ActiveX controls and plug-ins", "Disable", "Machine Policy", "" }, Row(dgv, 0));
            Assert.Equal(new[] { "2600", "Enable .NET Framework setup", "Enable", "Machine Preferences", "" }, Row(dgv, 1));
            dlg.Dispose();
        }

        [Fact]
        public void CompareZoneSettingsAddsDeletesClearsAndCompares()
        {
            ResetRegistry();
            SetValue(Registry.LocalMachine, sPolicySettings + @"\Zones\3", "1200", 3);
            SetValue(Registry.CurrentUser, sInternetSettings + @"\Zones\3", "1200", 0);
            SetValue(Registry.CurrentUser, sInternetSettings + @"\Zones\3", "1400", 1);
            IEZoneAnalyzerMainDlg dlg = Start();
            ComboBox types = Field<ComboBox>(dlg, "cmbCZSTypes");
            ListBox zones = Field<ListBox>(dlg, "lstCZSZones");
            ListBox locations = Field<ListBox>(dlg, "lstCZSLocations");
            ListBox columns = Field<ListBox>(dlg, "lstCZSColumns");

            // The indexes are the positions of the named items in the two lists, as the inline
            // comments record.
            zones.SelectedIndex = 3;            // Internet
            locations.SelectedIndex = 1;        // Machine Policies
            Click(dlg, "btnAddColumnToComparison");
            locations.SelectedIndex = 5;        // User Preferences
            Click(dlg, "btnAddColumnToComparison");
            // After the type switches to Templates, the added column is named for the High
            // template, as the next assert shows.
            types.SelectedIndex = 2;            // Templates
            Click(dlg, "btnAddColumnToComparison");
            Assert.Equal("Local settings | Templates | High", columns.Items[2].ToString());

            // Pressing Delete on the selected third column removes it, and the selection moves
            // back to index 1, the new last item.
            columns.SelectedIndex = 2;
            Call(dlg, "lstCZSColumns_KeyUp", columns, new KeyEventArgs(Keys.Delete));
            Assert.Equal(new[] { "Local settings | Internet | Machine Policies", "Local settings | Internet | User Preferences" },
                         columns.Items.Cast<object>().Select(o => o.ToString()));
            Assert.Equal(1, columns.SelectedIndex);

            Click(dlg, "btnCompareZoneSettings");
            DataGridView dgv = Field<DataGridView>(OpenForm<SettingsComparer>(), "dataGridView1");
            // The grid has three platform rows, then one row for each URL action found in either
            // column.
            Assert.Equal(5, dgv.Rows.Count);    // three platform rows, 1200 and 1400
            Assert.Equal("Local settings | Internet | Machine Policies", dgv.Columns[2].HeaderText);
            Assert.Equal(new[] { "1200", "Run ActiveX controls and plug-ins", "Disable", "Enable" }, Row(dgv, 3));
            // Machine policy 1200=3 (Disable) against user preference 1200=0 (Enable) is a
            // conflict, so the first setting cell is yellow.
            Assert.Equal(System.Drawing.Color.Yellow, dgv.Rows[3].Cells[2].Style.BackColor);
            Assert.Equal(new[] { "1400", "Allow active scripting", null, "Prompt" }, Row(dgv, 4));
            // 1400 exists only in user preferences. The empty machine policy cell is gray, and the
            // lone value is not marked as a conflict.
            Assert.Equal(System.Drawing.Color.LightGray, dgv.Rows[4].Cells[2].Style.BackColor);
            Assert.NotEqual(System.Drawing.Color.Yellow, dgv.Rows[4].Cells[3].Style.BackColor);

            // Clearing empties the column list and disables Compare until columns are added again.
            Click(dlg, "btnClearCZSList");
            Assert.Equal(0, columns.Items.Count);
            Assert.False(Field<Button>(dlg, "btnCompareZoneSettings").Enabled);
            dlg.Dispose();
        }

        [Fact]
        public void CompareSetsAddsDeletesClearsAndOpensTheCollectionComparer()
        {
            ResetRegistry();
            SetValue(Registry.LocalMachine, sPolicySettings + @"\Zones\3", "1200", 3);
            SetValue(Registry.LocalMachine, sInternetSettings + @"\TemplatePolicies\Low", "1400", 0);
            IEZoneAnalyzerMainDlg dlg = Start();
            ListBox sets = Field<ListBox>(dlg, "lstCSSets");

            // Each click adds the currently chosen set, here the local settings, so the list holds
            // three copies before one is deleted.
            for (int i = 0; i < 3; i++)
                Click(dlg, "btnAddSetToComparison");
            sets.SelectedIndex = 0;
            Call(dlg, "lstCSSets_KeyUp", sets, new KeyEventArgs(Keys.Delete));
            Assert.Equal(2, sets.Items.Count);

            Click(dlg, "btnCompareSets");
            DataGridView dgv = Field<DataGridView>(OpenForm<SettingCollectionComparer>(), "dataGridView1");
            // The grid has the four fixed columns plus one for each of the two sets left in the
            // list.
            Assert.Equal(6, dgv.Columns.Count);
            // Rows 0 to 3 are the machine settings and platform rows, so URL actions start at row
            // 4. Both columns are the same local settings and agree.
            Assert.Equal(new[] { "Machine Policy", "Internet", "1200", "Run ActiveX controls and plug-ins", "Disable", "Disable" }, Row(dgv, 4));
            // Template Low 1400=0 reads as Enable.
            Assert.Equal(new[] { "Templates", "Low", "1400", "Allow active scripting", "Enable", "Enable" }, Row(dgv, 5));

            Click(dlg, "btnClearCSList");
            Assert.Equal(0, sets.Items.Count);
            Assert.False(Field<Button>(dlg, "btnCompareSets").Enabled);
            dlg.Dispose();
        }

        [Fact]
        public void ExportedSettingsComeBackOnImportAndBadFilesAreReportedTogether()
        {
            ResetRegistry();
            // Security_HKLM_only=1 is what later appears as UseMachineSettings True in the
            // exported XML and in the loaded set.
            SetValue(Registry.LocalMachine, sPolicySettings, "Security_HKLM_only", 1);
            SetValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer", "Version", "9.0", RegistryValueKind.String);
            // Writes 1200 under every source, with the source's own enum number as its value, so
            // the imported data can show which source each value came from.
            for (eSource source = eSource.MachinePolicies; source <= eSource.TemplateWOW64; source++)
            {
                RegistryKey hive;
                string sKey, sZone, sZoneKey;
                SourceInfo_t.SourceToRegLocation(source, out hive, out sKey);
                // Template sources use the Low template. The others use a zone computed from the
                // source number.
                eZone zone = source >= eSource.Template ? eZone.Low : (eZone)((int)source % 2 * 5 + (int)source);
                SourceInfo_t.ZoneInfo(zone, out sZone, out sZoneKey);
                SetValue(hive, sKey + "\\" + sZoneKey, "1200", (int)source);
            }
            // The open dialog starts in the program's data folder, where the files are named.
            string sDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "IEZoneAnalyzer");
            // The data folder is created if needed. The saved file is deleted so the export is the
            // only thing that writes it.
            Directory.CreateDirectory(sDir);
            string sSaved = Path.Combine(sDir, "saved.IEZoneSettings");
            File.Delete(sSaved);
            // Two unreadable files: one is not XML at all and one has an unclosed element.
            File.WriteAllText(Path.Combine(sDir, "bad1.IEZoneSettings"), "not xml");
            File.WriteAllText(Path.Combine(sDir, "bad2.IEZoneSettings"), "<a>");
            IEZoneAnalyzerMainDlg dlg = Start();

            AnswerFileDialog(sSaved);
            Click(dlg, "exportLocalSettingsToolStripMenuItem");
            string sXml = File.ReadAllText(sSaved);
            // The exported XML must contain a user source, both WOW64 sources, the Low template, a
            // zone-map element and the machine-settings flag.
            foreach (string sElement in new[] { "<UserPreferences>", "<MachinePreferencesWOW64>", "<TemplateWOW64>", "<Low>", "<LDIntranet>", "<UseMachineSettings>True<" })
                Assert.Contains(sElement, sXml);

            // The open dialog is answered with three quoted names, as a multi-select dialog
            // returns them, with the good file between the two bad ones.
            AnswerFileDialog("\"bad1.IEZoneSettings\" \"saved.IEZoneSettings\" \"bad2.IEZoneSettings\"");
            System.Collections.Generic.List<string> messages = AnswerMessageBox();
            Field<ToolStripMenuItem>(dlg, "importSavedSettingsToolStripMenuItem").PerformClick();
            // Both failures are reported in one message, and the good file in between still loads.
            Assert.Single(messages);
            Assert.Contains("bad1", messages[0]);
            Assert.Contains("bad2", messages[0]);
            Assert.DoesNotContain("saved", messages[0]);
            // A loaded file appears in every set list under its name without the extension.
            foreach (string sList in new[] { "cmbVESSets", "cmbCSSets" })
                Assert.Equal(new object[] { "Local settings", "saved" }, Field<ComboBox>(dlg, sList).Items.Cast<object>());
            Assert.Equal(new object[] { "Local settings", "saved" }, Field<ListBox>(dlg, "lstCZSSets").Items.Cast<object>());

            IESecSettings loaded = Field<System.Collections.Generic.SortedList<string, IESecSettings>>(dlg, "m_LoadedSecSettings")["saved"];
            // A round trip through the file gives the same XML as the live local settings.
            Assert.Equal(ToXml(Field<IESecSettings>(dlg, "m_IESecLocal")), ToXml(loaded));
            Assert.True(loaded.m_useMachineSettings.m_bUseMachineSettings);
            // The TemplateWOW64 Low value equals that source's enum number, as written in the
            // setup loop.
            Assert.Equal((int)eSource.TemplateWOW64, loaded.SourceSettings(eSource.TemplateWOW64).m_ZoneSettingsList[eZone.Low][0x1200].m_dwValData);
            dlg.Dispose();
        }

        /// <summary>
        /// WriteToXml writes inside an open element, so a root is opened first. The using block
        /// disposes the writer, which flushes it before the StringWriter is read.
        /// </summary>
        private static string ToXml(IESecSettings settings)
        {
            StringWriter sw = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(sw))
            {
                w.WriteStartElement("root");
                settings.WriteToXml(w);
                w.WriteEndElement();
            }
            return sw.ToString();
        }

        [Fact]
        public void RefreshShowsARegistryChange()
        {
            ResetRegistry();
            IEZoneAnalyzerMainDlg dlg = Start();
            // The value is written after Start, so the settings already loaded do not have it yet.
            SetValue(Registry.CurrentUser, sInternetSettings + @"\Zones\1", "1400", 3);
            Assert.Empty(Field<IESecSettings>(dlg, "m_IESecLocal").EffectiveSettings(eZone.Intranet));

            Click(dlg, "refreshLocalSettingsToolStripMenuItem");
            Assert.Equal(3, Field<IESecSettings>(dlg, "m_IESecLocal").EffectiveSettings(eZone.Intranet)[0x1400].m_dwValData);
            dlg.Dispose();
        }

        [Fact]
        public void ExitClosesTheMainWindow()
        {
            ResetRegistry();
            IEZoneAnalyzerMainDlg dlg = Start();
            // Exit closes the form, and closing a shown form disposes it.
            Click(dlg, "exitToolStripMenuItem");
            Assert.True(dlg.IsDisposed);
        }

        [Fact]
        public void MapUrlToZoneShowsTheZoneOfTheUrl()
        {
            ResetRegistry();
            IEZoneAnalyzerMainDlg dlg = Start();
            Field<ToolStripTextBox>(dlg, "txtUrlToCheck").Text = "http://localhost/";
            System.Collections.Generic.List<string> messages = AnswerMessageBox();
            Click(dlg, "btnCheckUrl");
            Assert.Equal("URL:  http://localhost/\r\n\r\nZone:  Intranet", messages.Single());
            dlg.Dispose();
        }

        [Fact]
        public void ZoneMapViewerShowsEffectiveAndOverriddenMappings()
        {
            ResetRegistry();
            SetValue(Registry.CurrentUser, sInternetSettings + @"\ZoneMap\Domains\example.com\www", "http", 2);
            SetValue(Registry.LocalMachine, sPolicySettings + @"\ZoneMap\Domains\example.com\www", "http", 4);
            IEZoneAnalyzerMainDlg dlg = Start();

            Click(dlg, "btnZoneMapTool");
            ZoneMapViewer viewer = OpenForm<ZoneMapViewer>();
            Assert.Contains("Computer Site-to-Zone Assignment List present: Yes", Field<Label>(viewer, "lblSettings").Text);
            DataGridView effective = Field<DataGridView>(viewer, "dgvEffective");
            // The machine policy mapping wins, so the effective row shows Untrusted. The columns
            // after the zone hold the values the viewer shows.
            Assert.Equal(new[] { "http://www.example.com", "Untrusted", "Internet", "Yes", "Yes" }, Row(effective, 0));
            DataGridView overridden = Field<DataGridView>(viewer, "dgvOverridden");
            // The losing user preference mapping is listed as overridden, with its source.
            Assert.Equal(new[] { "http://www.example.com", "Trusted", "User Preferences" }, Row(overridden, 0));
            dlg.Dispose();
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            ResetRegistry();
            IEZoneAnalyzerMainDlg dlg = Start();
            string sVersion = null;
            // The label is read before OK is pressed, while the About dialog is still open.
            WhenShown(f => f is About, f => { sVersion = Field<Label>(f, "lblVersion").Text; Field<Button>(f, "btnOK").PerformClick(); });
            Click(dlg, "btnHelpAbout");
            Assert.Equal("Version 3.0.0.0", sVersion);
            dlg.Dispose();
        }
    }
}
