/*
 * Builds a read-only grid that sets several named Internet Explorer security setting collections
 * side by side, with one value column per collection after four fixed columns for location, zone,
 * ID and name. The constructor fills rows for the machine-settings policy, three platform facts,
 * and each URL action found in any collection for each source and zone. Each row gets a comparer
 * object in its Tag, and each value cell in a conflicting row gets a highlight color in its Tag.
 * HighlightDifferences turns those cell tags into back colors, ShowOrHideRows filters rows through
 * their comparers, and FindText searches visible cell text forward from the selected row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IEZoneAnalyzer3
{
    /// <summary>
    /// Window that shows the comparison. Every grid row's Tag must hold a comparer that can be cast
    /// to RowComparer, because ShowOrHideRows casts each one and calls it to decide visibility.
    /// </summary>
    public class SettingCollectionComparer : Form
    {
        /// <summary>
        /// Current row filter, recomputed from the two menu check states each time ShowOrHideRows
        /// runs.
        /// </summary>
        private eShowCompare_t m_show = eShowCompare_t.esc_ShowAll;
        /// <summary>
        /// When true, conflicting cells are painted with the color stored in their Tag; when false
        /// they get the grid's default back color.
        /// </summary>
        private bool m_bHighlightDifferences = true;
        /// <summary>
        /// Lowercased text from the last accepted Find dialog; while it is empty, FindText returns
        /// at once, so Find again does nothing before a first search.
        /// </summary>
        private string m_searchText = "";

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButton4;
        private ToolStripMenuItem highlightDifferencesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem showOnlyDifferencesToolStripMenuItem;
        private ToolStripMenuItem showOnlyConflictToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripMenuItem findToolStripMenuItem;
        private ToolStripMenuItem findAgainToolStripMenuItem;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripMenuItem ExportToCSVToolStripMenuItem;
        private ToolStripMenuItem ExportToExcelToolStripMenuItem;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn colLocation;
        private DataGridViewTextBoxColumn colZone;
        private DataGridViewTextBoxColumn colID;
        private DataGridViewTextBoxColumn colName;

        public SettingCollectionComparer(NameAndSettingCollection[] nameAndSettingCollection)
        {
            // Length of the first dimension, which for this one-dimensional array is the number of
            // collections and so the number of value columns added below.
            int iCollectionCount = nameAndSettingCollection.GetLength(0);

            InitializeComponent();

            // With no collections the form keeps only the four fixed columns and no rows, and none
            // of the later setup runs.
            if (iCollectionCount == 0)
            {
                return;
            }

            highlightDifferencesToolStripMenuItem.Checked = m_bHighlightDifferences;

            int iCollectionIndex;
            NameAndSettingCollection nameAndCollection;

            // Add one grid column per setting collection
            for (iCollectionIndex = 0; iCollectionIndex < iCollectionCount; iCollectionIndex++)
            {
                nameAndCollection = nameAndSettingCollection[iCollectionIndex];

                // Collection i goes to grid column i + 4, after the four designer columns. Every
                // value-cell index below depends on this offset; with two collections, for
                // example, their values sit in cells 4 and 5.
                dataGridView1.Columns.Add("colCompare" + iCollectionIndex.ToString(), nameAndCollection.m_sName);
            }

            // the UseMachineSettings comparison row
            DataGridViewRow row0 = (DataGridViewRow)dataGridView1.RowTemplate.Clone();
            // CreateCells sizes the cloned row to the grid's current column count, so it has to
            // run after the per-collection columns above are added.
            row0.CreateCells(dataGridView1);

            UseMachineSettingsComparer useMachineSettingsComparer = new UseMachineSettingsComparer(iCollectionCount);

            row0.Tag = useMachineSettingsComparer;

            for (iCollectionIndex = 0; iCollectionIndex < iCollectionCount; iCollectionIndex++)
            {
                nameAndCollection = nameAndSettingCollection[iCollectionIndex];

                // A collection without a machine-settings entry leaves its slot as the comparer
                // created it; the loop below grays the cell when it finds e_unspecified.
                if (nameAndCollection.m_collection.m_useMachineSettings != null)
                {
                    useMachineSettingsComparer.values[iCollectionIndex] = nameAndCollection.m_collection.m_useMachineSettings.m_bUseMachineSettings ? eTristate_t.e_true : eTristate_t.e_false;
                }
            }

            // Conflict is decided once for the whole row, so when it is true every non-empty value
            // cell in the row is tagged, not just the odd one out.
            bool bUseMachineSettingsConflict = useMachineSettingsComparer.HasConflictingValues();

            row0.Cells[0].Value = "* Group Policy";
            row0.Cells[1].Value = @"Computer Config|Windows Components|Internet Explorer";
            row0.Cells[2].Value = "";
            row0.Cells[3].Value = UseMachineSettings.PolicyName();

            for (iCollectionIndex = 0; iCollectionIndex < iCollectionCount; iCollectionIndex++)
            {
                // Value cells only; the first four cells carry the labels set just above.
                DataGridViewCell cell = row0.Cells[iCollectionIndex + 4];

                if (eTristate_t.e_unspecified == useMachineSettingsComparer.values[iCollectionIndex])
                {
                    cell.Style.BackColor = System.Drawing.Color.LightGray;
                }
                else
                {
                    cell.Value = useMachineSettingsComparer.values[iCollectionIndex] == eTristate_t.e_true ? "Enabled" : "Disabled";

                    if (bUseMachineSettingsConflict)
                    {
                        // Only the color is stored here. The cell is actually painted when
                        // HighlightDifferences runs at the end of the constructor or when the menu
                        // toggles it.
                        cell.Tag = System.Drawing.Color.Yellow;
                    }
                }
            }

            dataGridView1.Rows.Add(row0);

            // The "Operating system" comparison row
            DataGridViewRow row1 = (DataGridViewRow)dataGridView1.RowTemplate.Clone();
            DataGridViewRow row2 = (DataGridViewRow)dataGridView1.RowTemplate.Clone();
            DataGridViewRow row3 = (DataGridViewRow)dataGridView1.RowTemplate.Clone();

            row1.CreateCells(dataGridView1);
            row2.CreateCells(dataGridView1);
            row3.CreateCells(dataGridView1);

            TextValComparer opSysComparer = new TextValComparer(iCollectionCount);
            TextValComparer ieVerComparer = new TextValComparer(iCollectionCount);
            TextValComparer compNameComparer = new TextValComparer(iCollectionCount);

            row1.Tag = opSysComparer;
            row2.Tag = ieVerComparer;
            row3.Tag = compNameComparer;

            for (iCollectionIndex = 0; iCollectionIndex < iCollectionCount; iCollectionIndex++)
            {
                nameAndCollection = nameAndSettingCollection[iCollectionIndex];
                PlatformInformation platform = nameAndCollection.m_collection.m_PlatformInformation;

                if (platform != null)
                {
                    // Empty strings are stored as null so the three platform rows treat a blank
                    // field like a missing one and gray the cell rather than count it as a value.
                    opSysComparer.values[iCollectionIndex] = platform.m_sOperatingSystem.Length > 0 ? platform.m_sOperatingSystem : null;
                    ieVerComparer.values[iCollectionIndex] = platform.m_sIEVersion.Length > 0 ? platform.m_sIEVersion : null;
                    compNameComparer.values[iCollectionIndex] = platform.m_sMachineName.Length > 0 ? platform.m_sMachineName : null;
                }
            }

            bool bOpSysConflict = opSysComparer.HasConflictingValues();
            bool bIeVerConflict = ieVerComparer.HasConflictingValues();
            bool bCompNameConflict = compNameComparer.HasConflictingValues();

            // Column 3, the Name column, repeats the label also shown in the Zone/Template column.
            row1.Cells[0].Value = row2.Cells[0].Value = row3.Cells[0].Value = @"* Platform Info";
            row1.Cells[1].Value = row1.Cells[3].Value = @"Operating System";
            row2.Cells[1].Value = row2.Cells[3].Value = @"Internet Explorer version";
            row3.Cells[1].Value = row3.Cells[3].Value = @"Computer name";

            for (iCollectionIndex = 0; iCollectionIndex < iCollectionCount; iCollectionIndex++)
            {
                DataGridViewCell cell;

                cell = row1.Cells[iCollectionIndex + 4];

                if (opSysComparer.values[iCollectionIndex] == null)
                {
                    cell.Style.BackColor = System.Drawing.Color.LightGray;
                }
                else
                {
                    cell.Value = opSysComparer.values[iCollectionIndex];

                    if (bOpSysConflict)
                    {
                        cell.Tag = System.Drawing.Color.Yellow;
                    }
                }


                cell = row2.Cells[iCollectionIndex + 4];

                if (null == ieVerComparer.values[iCollectionIndex])
                {
                    cell.Style.BackColor = System.Drawing.Color.LightGray;
                }
                else
                {
                    cell.Value = ieVerComparer.values[iCollectionIndex];

                    if (bIeVerConflict)
                    {
                        cell.Tag = System.Drawing.Color.Yellow;
                    }
                }

                cell = row3.Cells[iCollectionIndex + 4];

                if (null == compNameComparer.values[iCollectionIndex])
                {
                    cell.Style.BackColor = System.Drawing.Color.LightGray;
                }
                else
                {
                    cell.Value = compNameComparer.values[iCollectionIndex];

                    if (bCompNameConflict)
                    {
                        cell.Tag = System.Drawing.Color.Yellow;
                    }
                }
            }

            dataGridView1.Rows.Add(row1);
            dataGridView1.Rows.Add(row2);
            dataGridView1.Rows.Add(row3);

            // The IE security setting rows
            for (eSource source = eSource.MachinePolicies; source <= eSource.TemplateWOW64; source++)
            {
                string sourceName = SourceInfo_t.SourceToName(source);

                // This assumes the eZone values from LocalMachine to Low are contiguous.
                for (eZone zone = eZone.LocalMachine; zone <= eZone.Low; zone++)
                {
                    string sZoneName;
                    string sZoneSubkey;

                    // Returns the zone's display name, used in the Zone/Template column; the
                    // subkey output is not used here.
                    SourceInfo_t.ZoneInfo(zone, out sZoneName, out sZoneSubkey);

                    // Built once per source and zone and keyed by URL action value name. The
                    // sorted key order is the order the rows are added, so actions appear in
                    // ascending ID order within each source and zone.
                    SortedDictionary<int, UrlActionSettingComparer> rowComparer = new SortedDictionary<int, UrlActionSettingComparer>();

                    // Go thru each setting collection
                    for (iCollectionIndex = 0; iCollectionIndex < iCollectionCount; iCollectionIndex++)
                    {
                        // A collection that is null, lacks this source, or lacks this zone adds
                        // nothing. Its slot in every comparer stays unset, and ValText later
                        // reports it as having no value.
                        if (nameAndSettingCollection[iCollectionIndex].m_collection != null)
                        {
                            if (nameAndSettingCollection[iCollectionIndex].m_collection.SourceSettings(source) != null)
                            {
                                if (nameAndSettingCollection[iCollectionIndex].m_collection.SourceSettings(source).m_ZoneSettingsList.ContainsKey(zone))
                                {
                                    foreach (UrlActionSetting zoneSetting in nameAndSettingCollection[iCollectionIndex].m_collection.SourceSettings(source).m_ZoneSettingsList[zone].Values)
                                    {
                                        int iActValName = zoneSetting.m_urlAction.m_dwValName;

                                        // The first collection that has an action creates its
                                        // comparer, and later collections fill their own slot in
                                        // it. As a result a row exists for any action present in
                                        // at least one collection.
                                        if (rowComparer.ContainsKey(iActValName))
                                        {
                                            UrlActionSettingComparer existingUrlActComparer = rowComparer[iActValName];

                                            existingUrlActComparer.values[iCollectionIndex] = zoneSetting;
                                        }
                                        else
                                        {
                                            UrlActionSettingComparer newUrlActComparer = new UrlActionSettingComparer(iActValName, iCollectionCount);

                                            newUrlActComparer.values[iCollectionIndex] = zoneSetting;

                                            rowComparer.Add(iActValName, newUrlActComparer);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    foreach (UrlActionSettingComparer urlActComparer in rowComparer.Values)
                    {
                        // Every action found for this source and zone becomes one row, so the grid
                        // can hold many rows per source and zone.
                        DataGridViewRow row = (DataGridViewRow)dataGridView1.RowTemplate.Clone();

                        row.Tag = urlActComparer;
                        row.CreateCells(dataGridView1);

                        bool bConflict = urlActComparer.HasConflictingValues();

                        row.Cells[0].Value = sourceName;
                        row.Cells[1].Value = sZoneName;
                        // The ID column shows the action number in uppercase hex without a prefix;
                        // 4608, for example, is shown as "1200".
                        row.Cells[2].Value = urlActComparer.UrlActionID.ToString("X");
                        row.Cells[3].Value = urlActComparer.sUrlActionName;

                        for (int cindex = 0; cindex < iCollectionCount; cindex++)
                        {
                            DataGridViewCell cell = row.Cells[cindex + 4];
                            string sVal = "";

                            // ValText returns false when this collection has no setting for the
                            // action; the cell is then left empty and grayed instead of showing
                            // text.
                            if (urlActComparer.ValText(cindex, out sVal))
                            {
                                cell.Value = sVal;

                                if (bConflict)
                                {
                                    cell.Tag = System.Drawing.Color.Yellow;
                                }
                            }
                            else
                            {
                                cell.Style.BackColor = System.Drawing.Color.LightGray;
                            }
                        }
                        dataGridView1.Rows.Add(row);
                    }
                }
            }

            // Applies the yellow Tags set above, since the constructor itself only records them
            // and does not paint them.
            HighlightDifferences();
        }

        /// <summary>
        /// Clearing the initial selection also means the first FindText starts from row 0, because
        /// FindText begins after the selected row when there is one.
        /// </summary>
        private void SettingCollectionComparer_Shown(object sender, EventArgs e)
        {
            // Unselect default selected text.
            dataGridView1.ClearSelection();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.SelectAll();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selection is full-row, so this count is non-zero whenever anything is selected; with
            // nothing selected the clipboard is left unchanged.
            if (dataGridView1.SelectedRows.Count > 0)
            {
                Clipboard.SetDataObject(dataGridView1.GetClipboardContent());
            }
        }

        private void ExportToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sFilePath;

            if (CsvWriter.GetOutputFilePath("Export to CSV", out sFilePath))
            {
                CsvWriter.WriteDataGridViewToCSV(dataGridView1, sFilePath);
            }
        }

        /// <summary>
        /// The progress window is shown modeless and repainted at once with Update, because the
        /// Excel export runs on the UI thread and would otherwise block the window from drawing. It
        /// is disposed when the export returns.
        /// </summary>
        private void ExportToExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessRunning pr = new ProcessRunning(this.Text, "Exporting to Microsoft Excel...");

            pr.Show(this);
            pr.Update();

            ExcelWriter.WriteDataGridViewToExcel(dataGridView1);

            pr.Dispose();
        }

        private void highlightDifferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_bHighlightDifferences = !m_bHighlightDifferences;
            highlightDifferencesToolStripMenuItem.Checked = m_bHighlightDifferences;
            HighlightDifferences();
        }

        /// <summary>
        /// Only visible rows are repainted, so rows hidden by a filter keep whatever color they had
        /// at the time. Cells without a Tag, such as the grayed missing-value cells and the label
        /// cells, are never touched here.
        /// </summary>
        private void HighlightDifferences()
        {
            System.Drawing.Color defaultBackColor = dataGridView1.RowTemplate.DefaultCellStyle.BackColor;

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.Tag != null)
                        {
                            cell.Style.BackColor = m_bHighlightDifferences ? (System.Drawing.Color)cell.Tag : defaultBackColor;
                        }
                    }
                }
            }
        }

        private void showOnlyDifferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The assignment inside the condition toggles the check and then tests the new state.
            // Turning this option on clears the conflicts option, so at most one filter is active;
            // turning it off leaves both unchecked, which means show all.
            if (showOnlyDifferencesToolStripMenuItem.Checked = !showOnlyDifferencesToolStripMenuItem.Checked)
            {
                showOnlyConflictToolStripMenuItem.Checked = false;
            }

            ShowOrHideRows();
        }

        private void showOnlyConflictToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same toggle pattern as the differences option, with the two roles swapped.
            if (showOnlyConflictToolStripMenuItem.Checked = !showOnlyConflictToolStripMenuItem.Checked)
            {
                showOnlyDifferencesToolStripMenuItem.Checked = false;
            }

            ShowOrHideRows();
        }

        /// <summary>
        /// Works out the filter mode from the two check states, then sets each row's Visible flag.
        /// It does not call HighlightDifferences.
        /// </summary>
        private void ShowOrHideRows()
        {
            if (showOnlyDifferencesToolStripMenuItem.Checked)
            {
                m_show = eShowCompare_t.esc_ShowOnlyDifferences;
            }
            else if (showOnlyConflictToolStripMenuItem.Checked)
            {
                m_show = eShowCompare_t.esc_ShowOnlyConflicts;
            }
            else
            {
                m_show = eShowCompare_t.esc_ShowAll;
            }

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                bool bShow = true;

                if (eShowCompare_t.esc_ShowAll != m_show)
                {
                    RowComparer compRow = (RowComparer)row.Tag;

                    if (eShowCompare_t.esc_ShowOnlyConflicts == m_show)
                    {
                        bShow = compRow.HasConflictingValues();
                    }
                    else
                    {
                        // A row counts as different when its values conflict or when at least one
                        // collection has no value for it, which HasNull reports.
                        bShow = compRow.HasConflictingValues() || compRow.HasNull();
                    }
                }

                row.Visible = bShow;
            }
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.Rows.Count == 0)
            {
                return;
            }

            FindDlg finddlg = new FindDlg();

            if (DialogResult.OK != finddlg.ShowDialog())
            {
                return;
            }

            // The search text is lowercased once here, and FindText lowercases each cell's text,
            // so matching ignores case.
            m_searchText = finddlg.m_sFindText.ToLower();

            FindText();
        }

        private void findAgainToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.Rows.Count == 0)
            {
                return;
            }

            FindText();
        }

        private void FindText()
        {
            if (m_searchText.Length == 0)
            {
                return;
            }

            // Starts on the row after SelectedRows[0], or on row 0 when nothing is selected. The
            // scan runs forward to the last row without wrapping, so once the last match is
            // passed, Find again shows the not-found message.
            for (int row = dataGridView1.SelectedRows.Count > 0 ? dataGridView1.SelectedRows[0].Index + 1 : 0; row < dataGridView1.Rows.Count; row++)
            {
                DataGridViewRow searchRow = dataGridView1.Rows[row];

                // Hidden rows are skipped, so matches only come from rows the current filter
                // shows. All cells are searched, including the location, zone, ID and name
                // columns.
                if (searchRow.Visible)
                {
                    foreach (DataGridViewCell cell in searchRow.Cells)
                    {
                        if (cell.Value != null)
                        {
                            if (cell.Value.ToString().ToLower().Contains(m_searchText))
                            {
                                dataGridView1.ClearSelection();
                                // With full-row selection, setting the current cell selects its
                                // row, and that row is where the next Find again starts.
                                dataGridView1.CurrentCell = cell;

                                return;
                            }
                        }
                    }
                }
            }

            MessageBox.Show("Cannot find \"" + m_searchText + "\"", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Disposes the designer component container, then lets the base form release its controls.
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
        /// Designer-generated setup of the toolbar menus, the grid with its four fixed columns, and
        /// the event wiring. The constructor depends on it running first, because the value columns
        /// and rows are appended to the columns created here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingCollectionComparer));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.toolStrip1 = new ToolStrip();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.selectAllToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripDropDownButton4 = new ToolStripDropDownButton();
            this.highlightDifferencesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.showOnlyDifferencesToolStripMenuItem = new ToolStripMenuItem();
            this.showOnlyConflictToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripDropDownButton3 = new ToolStripDropDownButton();
            this.findToolStripMenuItem = new ToolStripMenuItem();
            this.findAgainToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripDropDownButton2 = new ToolStripDropDownButton();
            this.ExportToCSVToolStripMenuItem = new ToolStripMenuItem();
            this.ExportToExcelToolStripMenuItem = new ToolStripMenuItem();
            this.dataGridView1 = new DataGridView();
            this.colLocation = new DataGridViewTextBoxColumn();
            this.colZone = new DataGridViewTextBoxColumn();
            this.colID = new DataGridViewTextBoxColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripDropDownButton1,
                this.toolStripDropDownButton4,
                this.toolStripDropDownButton3,
                this.toolStripDropDownButton2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(942, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
                this.selectAllToolStripMenuItem,
                this.copyToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(65, 22);
            this.toolStripDropDownButton1.Text = "&Clipboard";
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton4.DropDownItems.AddRange(new ToolStripItem[] {
                this.highlightDifferencesToolStripMenuItem,
                this.toolStripSeparator1,
                this.showOnlyDifferencesToolStripMenuItem,
                this.showOnlyConflictToolStripMenuItem});
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(42, 22);
            this.toolStripDropDownButton4.Text = "&View";
            // 
            // highlightDifferencesToolStripMenuItem
            // 
            this.highlightDifferencesToolStripMenuItem.Name = "highlightDifferencesToolStripMenuItem";
            this.highlightDifferencesToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.highlightDifferencesToolStripMenuItem.Text = "Highlight Conflicts";
            this.highlightDifferencesToolStripMenuItem.Click += new EventHandler(this.highlightDifferencesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // showOnlyDifferencesToolStripMenuItem
            // 
            this.showOnlyDifferencesToolStripMenuItem.Name = "showOnlyDifferencesToolStripMenuItem";
            this.showOnlyDifferencesToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.showOnlyDifferencesToolStripMenuItem.Text = "Show only Differences";
            this.showOnlyDifferencesToolStripMenuItem.Click += new EventHandler(this.showOnlyDifferencesToolStripMenuItem_Click);
            // 
            // showOnlyConflictToolStripMenuItem
            // 
            this.showOnlyConflictToolStripMenuItem.Name = "showOnlyConflictToolStripMenuItem";
            this.showOnlyConflictToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.showOnlyConflictToolStripMenuItem.Text = "Show only Conflicts";
            this.showOnlyConflictToolStripMenuItem.Click += new EventHandler(this.showOnlyConflictToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new ToolStripItem[] {
                this.findToolStripMenuItem,
                this.findAgainToolStripMenuItem});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(29, 22);
            this.toolStripDropDownButton3.Text = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.ToolTipText = "Find options";
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
            this.findToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.findToolStripMenuItem.Text = "Find...";
            this.findToolStripMenuItem.Click += new EventHandler(this.findToolStripMenuItem_Click);
            // 
            // findAgainToolStripMenuItem
            // 
            this.findAgainToolStripMenuItem.Name = "findAgainToolStripMenuItem";
            this.findAgainToolStripMenuItem.ShortcutKeys = Keys.F3;
            this.findAgainToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.findAgainToolStripMenuItem.Text = "Find again...";
            this.findAgainToolStripMenuItem.Click += new EventHandler(this.findAgainToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new ToolStripItem[] {
                this.ExportToCSVToolStripMenuItem,
                this.ExportToExcelToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(52, 22);
            this.toolStripDropDownButton2.Text = "&Export";
            // 
            // ExportToCSVToolStripMenuItem
            // 
            this.ExportToCSVToolStripMenuItem.Name = "ExportToCSVToolStripMenuItem";
            this.ExportToCSVToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.ExportToCSVToolStripMenuItem.Text = "to CSV...";
            this.ExportToCSVToolStripMenuItem.Click += new EventHandler(this.ExportToCSVToolStripMenuItem_Click);
            // 
            // ExportToExcelToolStripMenuItem
            // 
            this.ExportToExcelToolStripMenuItem.Name = "ExportToExcelToolStripMenuItem";
            this.ExportToExcelToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.ExportToExcelToolStripMenuItem.Text = "to Excel...";
            this.ExportToExcelToolStripMenuItem.Click += new EventHandler(this.ExportToExcelToolStripMenuItem_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.colLocation,
                this.colZone,
                this.colID,
                this.colName});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 25);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            // 17 is the least height at which Mono draws the 8-point cell text.
            this.dataGridView1.RowTemplate.Height = 17;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(942, 548);
            this.dataGridView1.TabIndex = 3;
            // 
            // colLocation
            // 
            this.colLocation.HeaderText = "Location";
            this.colLocation.Name = "colLocation";
            this.colLocation.ReadOnly = true;
            this.colLocation.Width = 115;
            // 
            // colZone
            // 
            this.colZone.HeaderText = "Zone/Template";
            this.colZone.Name = "colZone";
            this.colZone.ReadOnly = true;
            this.colZone.Width = 125;
            // 
            // colID
            // 
            this.colID.HeaderText = "ID";
            this.colID.Name = "colID";
            this.colID.ReadOnly = true;
            this.colID.Width = 45;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 400;
            // 
            // SettingCollectionComparer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(942, 573);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingCollectionComparer";
            this.Text = "Setting Collection Comparer";
            this.Shown += new EventHandler(this.SettingCollectionComparer_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Pairs a collection with the name used as its column header. A null collection is skipped
        /// by the security-setting rows.
        /// </summary>
        public struct NameAndSettingCollection
        {
            public string m_sName;
            public IESecSettings m_collection;

            public NameAndSettingCollection(string sName, IESecSettings coll)
            {
                m_sName = sName;
                m_collection = coll;
            }

            /// <summary>
            /// Returns only the name, leaving out the settings.
            /// </summary>
            public override string ToString()
            {
                return m_sName;
            }
        }

        /// <summary>
        /// The three row filters. ShowOrHideRows chooses one from the menu checks and shows every
        /// row only for esc_ShowAll.
        /// </summary>
        private enum eShowCompare_t
        {
            esc_ShowAll,
            esc_ShowOnlyDifferences,
            esc_ShowOnlyConflicts
        }
    }
}
