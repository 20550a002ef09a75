/*
 * Builds a side-by-side comparison grid from an array of named settings lists. The constructor
 * adds one column per list after the fixed ID and Name columns. It fills three platform comparers
 * and a SortedDictionary of UrlAction comparers keyed by each action's numeric value. It then
 * writes the platform rows, followed by the action rows in ascending key order. AddRow shades the
 * cells: gray where a list has no value, and yellow for every present value when the row's
 * comparer reports conflicting values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IEZoneAnalyzer3
{
    /// <summary>
    /// Compares single settings lists side by side: the platform rows first, then one row per
    /// UrlAction found in any of the lists.
    /// </summary>
    public class SettingsComparer : Form
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn colID;
        private DataGridViewTextBoxColumn colName;

        public SettingsComparer(NameAndSettings[] aNameAndSettings)
        {
            InitializeComponent();

            // n sets both the number of added columns and the size of every comparer's values
            // array, and index i refers to the same list everywhere.
            int n = aNameAndSettings.Length;
            string[] asPlatformNames = { "Operating System", "Internet Explorer version", "Computer name" };
            TextValComparer[] platformComparers = { new TextValComparer(n), new TextValComparer(n), new TextValComparer(n) };
            SortedDictionary<int, UrlActionSettingComparer> rowComparers = new SortedDictionary<int, UrlActionSettingComparer>();

            for (int i = 0; i < n; i++)
            {
                NameAndSettings ns = aNameAndSettings[i];
                // Columns.Add returns the new column's index, which is i + 2 because ID and Name
                // come first. AddRow relies on that offset.
                dataGridView1.Columns[dataGridView1.Columns.Add("colCompare" + i.ToString(), ns.m_sName)].Width = 200;

                // Empty strings count as missing, as in SettingCollectionComparer.
                string[] asPlatform = { ns.m_platform.m_sOperatingSystem, ns.m_platform.m_sIEVersion, ns.m_platform.m_sMachineName };
                for (int p = 0; p < asPlatform.Length; p++)
                    platformComparers[p].values[i] = asPlatform[p].Length > 0 ? asPlatform[p] : null;

                foreach (UrlActionSetting us in ns.m_settings.Values)
                {
                    UrlActionSettingComparer comparer;
                    // When an action first appears in a later list, it gets a new comparer, and
                    // the slots of the earlier lists are never assigned here.
                    if (!rowComparers.TryGetValue(us.m_urlAction.m_dwValName, out comparer))
                    {
                        comparer = new UrlActionSettingComparer(us.m_urlAction.m_dwValName, n);
                        rowComparers.Add(us.m_urlAction.m_dwValName, comparer);
                    }
                    // If one list holds two settings with the same m_dwValName, the later one
                    // replaces the earlier in slot i.
                    comparer.values[i] = us;
                }
            }

            for (int p = 0; p < platformComparers.Length; p++)
                AddRow(platformComparers[p], "", asPlatformNames[p], platformComparers[p].values);

            foreach (UrlActionSettingComparer comparer in rowComparers.Values)
            {
                string[] asValues = new string[n];
                for (int i = 0; i < n; i++)
                {
                    string sText;
                    // When ValText returns false, null is stored, and AddRow treats null as a
                    // missing, gray cell.
                    asValues[i] = comparer.ValText(i, out sText) ? sText : null;
                }
                // The ID column shows the action number in hexadecimal, so 4096 becomes "1000".
                // Platform rows leave the ID empty.
                AddRow(comparer, comparer.UrlActionID.ToString("X"), comparer.sUrlActionName, asValues);
            }
        }

        // A missing value is grayed; every value of a conflicting row is yellow.
        private void AddRow(RowComparer comparer, string sID, string sName, string[] asValues)
        {
            DataGridViewRow row = dataGridView1.Rows[dataGridView1.Rows.Add(sID, sName)];
            // Checked once per row. Conflict coloring applies only to present values, so missing
            // cells stay gray.
            bool bConflict = comparer.HasConflictingValues();
            for (int i = 0; i < asValues.Length; i++)
            {
                DataGridViewCell cell = row.Cells[i + 2];
                if (asValues[i] == null)
                {
                    cell.Style.BackColor = Color.LightGray;
                }
                else
                {
                    cell.Value = asValues[i];
                    if (bConflict)
                        cell.Style.BackColor = Color.Yellow;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.colID = new DataGridViewTextBoxColumn();
            this.colName = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = SystemColors.Window;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.colID,
                this.colName});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.TabIndex = 0;
            // 
            // colID
            // 
            this.colID.HeaderText = "ID";
            this.colID.Name = "colID";
            this.colID.Width = 45;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 360;
            // 
            // SettingsComparer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(900, 560);
            this.Controls.Add(this.dataGridView1);
            this.Name = "SettingsComparer";
            this.Text = "Zone Settings Comparer";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One column of the comparison: its name, used as the column header and by ToString, the
        /// platform it came from and its settings.
        /// </summary>
        public struct NameAndSettings
        {
            public string m_sName;
            public PlatformInformation m_platform;
            public SettingsList m_settings;

            public NameAndSettings(string sName, PlatformInformation platform, SettingsList settings)
            {
                m_sName = sName;
                m_platform = platform;
                m_settings = settings;
            }

            public override string ToString()
            {
                return m_sName;
            }
        }
    }
}
