/*
 * Lists one zone's effective UrlAction settings in a read-only grid, under a label showing the
 * machine-settings policy state and the platform details. The caller supplies all of the data. The
 * constructor first builds the label text, then adds one row for each entry of settings.Values, in
 * that collection's enumeration order. Each row has an ID, a name, the setting text, a source name
 * and a 32/64-bit note.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IEZoneAnalyzer3
{
    /// <summary>
    /// Shows the effective settings of one zone, one row per UrlAction, with the source each
    /// setting came from.
    /// </summary>
    public class EffectiveSettingsViewer : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblInfo;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn colID;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colSetting;
        private DataGridViewTextBoxColumn colSource;
        private DataGridViewTextBoxColumn colBitness;

        public EffectiveSettingsViewer(string sTitle, bool bUseMachineSettings, PlatformInformation platform, SettingsList settings)
        {
            InitializeComponent();
            this.Text = sTitle;

            lblInfo.Text = UseMachineSettings.PolicyName() + ": " + (bUseMachineSettings ? "Enabled" : "Disabled") +
                "\r\nOperating System: " + platform.m_sOperatingSystem +
                "\r\nInternet Explorer version: " + platform.m_sIEVersion +
                "\r\nComputer name: " + platform.m_sMachineName;

            foreach (UrlActionSetting us in settings.Values)
            {
                // Stays empty unless the setting is bit-specific or conflicts. A conflict is
                // checked first, so it wins over Only32 and Only64, and each row shows at most one
                // note.
                string sBitness = "";
                if (us.m_6432conflict != null)
                    sBitness = "32/64 conflict: 32-bit setting is " + us.m_6432conflict.SettingText();
                else if (UrlActionSetting.eBitSpecific.Only32 == us.m_bitSpecific)
                    sBitness = "32-bit only";
                else if (UrlActionSetting.eBitSpecific.Only64 == us.m_bitSpecific)
                    sBitness = "64-bit only";

                // These five values must stay in the grid's column order of ID, Name, Setting,
                // Source and 32/64-bit.
                dataGridView1.Rows.Add(us.m_urlAction.ToString(), us.m_urlAction.ToName(), us.SettingText(),
                                       SourceInfo_t.SourceToName(us.m_source), sBitness);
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
            this.lblInfo = new Label();
            this.dataGridView1 = new DataGridView();
            this.colID = new DataGridViewTextBoxColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.colSetting = new DataGridViewTextBoxColumn();
            this.colSource = new DataGridViewTextBoxColumn();
            this.colBitness = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(4);
            this.lblInfo.Size = new Size(940, 68);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = SystemColors.Window;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.colID,
                this.colName,
                this.colSetting,
                this.colSource,
                this.colBitness});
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
            // colSetting
            // 
            this.colSetting.HeaderText = "Setting";
            this.colSetting.Name = "colSetting";
            this.colSetting.Width = 110;
            // 
            // colSource
            // 
            this.colSource.HeaderText = "Source";
            this.colSource.Name = "colSource";
            this.colSource.Width = 170;
            // 
            // colBitness
            // 
            this.colBitness.HeaderText = "32/64-bit";
            this.colBitness.Name = "colBitness";
            this.colBitness.Width = 240;
            // 
            // EffectiveSettingsViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(940, 560);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.lblInfo);
            this.Name = "EffectiveSettingsViewer";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
