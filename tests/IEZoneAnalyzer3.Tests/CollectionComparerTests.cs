/*
 * Checks the window that compares whole settings collections side by side. Each test calls Open,
 * which loads two IESecSettings from XML fragments through FromXml and shows a
 * SettingCollectionComparer over them as columns A and B. The test then clicks its menu items
 * through the shared helpers and reads the grid, the clipboard, a CSV file or the console output.
 * Each test disposes the window at its end. The row list above Open is what the index-based
 * asserts rely on.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static IEZoneAnalyzer3.Tests.TestHelpers;

namespace IEZoneAnalyzer3.Tests
{
    // The jobs of the collection comparer window, on two collections read from saved XML.
    public class CollectionComparerTests
    {
        /// <summary>
        /// The fragment is wrapped in one IESecZoneSettings root because XmlDocument.LoadXml
        /// rejects several top-level elements. LoadFromXml then reads that root. RulesTests also
        /// builds its settings through this method.
        /// </summary>
        public static IESecSettings FromXml(string sInner)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<IESecZoneSettings>" + sInner + "</IESecZoneSettings>");
            IESecSettings settings = new IESecSettings();
            settings.LoadFromXml(doc.DocumentElement);
            return settings;
        }

        // Rows: 0 use machine settings (conflict), 1-3 platform (computer name differs),
        // 4 Machine Policy | Internet | 1200 (conflict), 5 Machine Policy | Internet | 1400 (same),
        // 6 User Preferences | Intranet | 1001 (only in B).
        private static SettingCollectionComparer Open()
        {
            // A's computer name holds a quote, a comma and a space, so the CSV export test can
            // check quoting. It must come out as "PC ""one"", lab".
            IESecSettings a = FromXml("<PlatformInformation OSVersion='W' IEVersion='11' MachineName='PC \"one\", lab' />" +
                "<UseMachineSettings>False</UseMachineSettings>" +
                "<MachinePolicies><Internet><Setting UrlAction='1200' Value='3' /><Setting UrlAction='1400' Value='0' /></Internet></MachinePolicies>");
            // B differs from A in UseMachineSettings and in the 1200 value, and it alone has the
            // Intranet 1001 preference. That gives the two conflicts and the missing value named
            // in the row list.
            IESecSettings b = FromXml("<PlatformInformation OSVersion='W' IEVersion='11' MachineName='two' />" +
                "<UseMachineSettings>True</UseMachineSettings>" +
                "<MachinePolicies><Internet><Setting UrlAction='1200' Value='0' /><Setting UrlAction='1400' Value='0' /></Internet></MachinePolicies>" +
                "<UserPreferences><Intranet><Setting UrlAction='1001' Value='1' /></Intranet></UserPreferences>");
            // The order of the pairs sets the column order: A is cell 4 and B is cell 5, after
            // Location, Zone/Template, ID and Name.
            SettingCollectionComparer comparer = new SettingCollectionComparer(new[] {
                new SettingCollectionComparer.NameAndSettingCollection("A", a),
                new SettingCollectionComparer.NameAndSettingCollection("B", b) });
            // The window is returned already shown, and the caller owns it and must Dispose it.
            comparer.Show();
            return comparer;
        }

        /// <summary>
        /// Every test reaches the grid through this one field name, so renaming the designer field
        /// breaks them all.
        /// </summary>
        private static DataGridView Grid(SettingCollectionComparer comparer)
        {
            return Field<DataGridView>(comparer, "dataGridView1");
        }

        [Fact]
        public void SelectAllAndCopyPutTheGridOnTheClipboard()
        {
            SettingCollectionComparer comparer = Open();
            Click(comparer, "selectAllToolStripMenuItem");
            // Select All selects all seven rows of the row list.
            Assert.Equal(7, Grid(comparer).SelectedRows.Count);
            Click(comparer, "copyToolStripMenuItem");
            string sText = Clipboard.GetText();
            // Copy writes tab-separated rows of name, A and B. In the second check the empty field
            // between the two tabs is A's missing 1001 value.
            Assert.Contains("Run ActiveX controls and plug-ins\tDisable\tEnable", sText);
            Assert.Contains("Download signed ActiveX controls\t\tPrompt", sText);
            comparer.Dispose();
        }

        [Fact]
        public void HighlightAndFiltersFollowConflictsAndMissingValues()
        {
            SettingCollectionComparer comparer = Open();
            DataGridView dgv = Grid(comparer);
            // Cell 4 is A and cell 5 is B. Conflicting rows 0 and 4 are yellow, row 5 with equal
            // values is not, and row 6, missing in A, is light gray.
            Assert.Equal(System.Drawing.Color.Yellow, dgv.Rows[0].Cells[4].Style.BackColor);
            Assert.Equal(System.Drawing.Color.Yellow, dgv.Rows[4].Cells[5].Style.BackColor);
            Assert.NotEqual(System.Drawing.Color.Yellow, dgv.Rows[5].Cells[4].Style.BackColor);
            Assert.Equal(System.Drawing.Color.LightGray, dgv.Rows[6].Cells[4].Style.BackColor);

            // Turning highlighting off clears the yellow but keeps the gray for missing values.
            // The second click turns the yellow back on.
            Click(comparer, "highlightDifferencesToolStripMenuItem");
            Assert.NotEqual(System.Drawing.Color.Yellow, dgv.Rows[4].Cells[5].Style.BackColor);
            Assert.Equal(System.Drawing.Color.LightGray, dgv.Rows[6].Cells[4].Style.BackColor);
            Click(comparer, "highlightDifferencesToolStripMenuItem");
            Assert.Equal(System.Drawing.Color.Yellow, dgv.Rows[4].Cells[5].Style.BackColor);

            // Lists the indexes of the rows left visible by the current filter.
            Func<int[]> visible = () => dgv.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Index).ToArray();
            Click(comparer, "showOnlyConflictToolStripMenuItem");
            // Row 3 is the platform row whose computer name differs, so it counts as a conflict
            // alongside rows 0 and 4.
            Assert.Equal(new[] { 0, 3, 4 }, visible());
            Click(comparer, "showOnlyDifferencesToolStripMenuItem");
            // The two filters exclude each other: checking "differences" unchecks "conflicts".
            Assert.False(Field<ToolStripMenuItem>(comparer, "showOnlyConflictToolStripMenuItem").Checked);
            // Row 6 is added because a missing value counts as a difference but not as a conflict.
            Assert.Equal(new[] { 0, 3, 4, 6 }, visible());
            Click(comparer, "showOnlyDifferencesToolStripMenuItem");
            // Clicking the checked filter again turns it off and shows all seven rows.
            Assert.Equal(7, visible().Length);
            comparer.Dispose();
        }

        [Fact]
        public void FindLandsOnTheMatchingRowAndFindAgainReportsTheEnd()
        {
            SettingCollectionComparer comparer = Open();
            DataGridView dgv = Grid(comparer);

            // The handler fills in the next FindDlg that opens and presses OK. An empty search
            // string leaves no row selected.
            WhenShown(f => f is FindDlg, f => { Field<TextBox>(f, "txtFind").Text = ""; Field<Button>(f, "btnOK").PerformClick(); });
            Click(comparer, "findToolStripMenuItem");
            Assert.Empty(dgv.SelectedRows.Cast<DataGridViewRow>());

            // The upper-case text still lands on row 5, Allow active scripting, so matching
            // ignores case.
            WhenShown(f => f is FindDlg, f => { Field<TextBox>(f, "txtFind").Text = "ALLOW ACTIVE"; Field<Button>(f, "btnOK").PerformClick(); });
            Click(comparer, "findToolStripMenuItem");
            Assert.Equal(5, dgv.CurrentCell.RowIndex);

            // Message box texts are collected into this list instead of waiting for a user.
            System.Collections.Generic.List<string> messages = AnswerMessageBox();
            Click(comparer, "findAgainToolStripMenuItem");
            // No row after 5 matches, and the message shows the search text lower-cased.
            Assert.Equal("Cannot find \"allow active\"", messages.Single());
            comparer.Dispose();
        }

        [Fact]
        public void ExportToCsvWritesHeadersAndVisibleRows()
        {
            SettingCollectionComparer comparer = Open();
            // A fresh GUID name keeps runs from reading each other's files.
            string sPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            // With the conflict filter on, only visible rows 0, 3 and 4 are exported after the
            // header.
            Click(comparer, "showOnlyConflictToolStripMenuItem");
            AnswerFileDialog(sPath);
            Click(comparer, "ExportToCSVToolStripMenuItem");

            string[] asLines = File.ReadAllLines(sPath);
            // Rows that are not URL actions start with "* " and leave ID empty. The
            // UseMachineSettings values False and True are written as Disabled and Enabled.
            Assert.Equal(new[] {
                "Location,Zone/Template,ID,Name,A,B",
                "* Group Policy,Computer Config|Windows Components|Internet Explorer,,Security Zones: Use only machine settings,Disabled,Enabled",
                "* Platform Info,Computer name,,Computer name,\"PC \"\"one\"\", lab\",two",
                "Machine Policy,Internet,1200,Run ActiveX controls and plug-ins,Disable,Enable" }, asLines);
            comparer.Dispose();
        }

        [Fact]
        public void ExportToExcelFillsTheStandInsSheet()
        {
            SettingCollectionComparer comparer = Open();
            Click(comparer, "showOnlyDifferencesToolStripMenuItem");
            // The Excel export is read from what it prints to the console, so Console.Out is
            // swapped for a StringWriter here.
            TextWriter stdout = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Click(comparer, "ExportToExcelToolStripMenuItem");
            }
            finally
            {
                // Console.Out is restored in finally so a failing click does not leave later tests
                // writing into this writer.
                Console.SetOut(stdout);
            }
            string[] asLines = printed.ToString().Split('\n');
            Assert.Equal("Location\tZone/Template\tID\tName\tA\tB", asLines[0]);
            Assert.Equal("User Preferences\tIntranet\t1001\tDownload signed ActiveX controls\t\tPrompt", asLines[4]);
            // Splitting on '\n' after the last newline leaves one empty string, which proves
            // nothing follows row 6.
            Assert.Equal(new[] { "" }, asLines.Skip(5));
            comparer.Dispose();
        }
    }
}
