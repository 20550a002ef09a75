/*
 * Creates a ZoneMaps object once, in the constructor, and shows what it holds in a fixed-size
 * window. A label lists the global switches as Yes/No lines and, when there is warning text,
 * appends it in red. One grid gets a row for each effective mapping and another gets a row for
 * each overridden mapping. NewGrid builds both grids with the same read-only, full-row-select
 * settings and fill-sized columns named after their headers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZoneMappings;

namespace IEZoneAnalyzer3
{
    /// <summary>
    /// Shows the site-to-zone mappings read from the registry: the switches that choose the active
    /// lists, the effective mappings and the overridden ones.
    /// </summary>
    public class ZoneMapViewer : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblSettings;
        private Label lblEffective;
        private DataGridView dgvEffective;
        private Label lblOverridden;
        private DataGridView dgvOverridden;

        public ZoneMapViewer()
        {
            InitializeComponent();

            // All the displayed data comes from this single instance, and nothing in this class
            // rereads it while the window is open.
            ZoneMaps zoneMaps = new ZoneMaps();
            GlobalSettings gs = zoneMaps.m_gs;
            lblSettings.Text =
                "Security Zones: Use only machine settings: " + YesNo(gs.bUseMachineSettings) +
                "\r\nEnhanced Security Configuration (ESC): " + YesNo(gs.bEnhancedSecurityConfiguration) +
                "\r\n64-bit process: " + YesNo(gs.bIs64bit) +
                "\r\nComputer Site-to-Zone Assignment List present: " + YesNo(gs.bIsComputerConfigSiteToZonePresent) +
                "\r\nUser Site-to-Zone Assignment List present: " + YesNo(gs.bIsUserConfigSiteToZonePresent);
            // A non-empty warning turns the whole label red, not just the warning lines.
            if (zoneMaps.sWarningText.Length > 0)
            {
                lblSettings.Text += "\r\n\r\nWARNING: " + zoneMaps.sWarningText;
                lblSettings.ForeColor = Color.Red;
            }

            // Each effective row holds the URL, both zone values as text, and Yes/No for bFor32bit
            // and bFor64bit, in the order of dgvEffective's five headers.
            foreach (EffectiveUrlZone eff in zoneMaps.effective.Values)
                dgvEffective.Rows.Add(eff.url, eff.zoneFromRegistry.ToString(), eff.zoneFromUrlmon.ToString(),
                                      YesNo(eff.bFor32bit), YesNo(eff.bFor64bit));

            foreach (UrlZone uz in zoneMaps.overridden.Values)
                dgvOverridden.Rows.Add(uz.url, uz.zoneFromRegistry.ToString(), uz.SourceName());
        }

        private static string YesNo(bool b)
        {
            return b ? "Yes" : "No";
        }

        private static DataGridView NewGrid(string sName, string[] asHeaders)
        {
            DataGridView dgv = new DataGridView();
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToResizeRows = false;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.BackgroundColor = SystemColors.Window;
            dgv.Name = sName;
            dgv.ReadOnly = true;
            dgv.RowHeadersVisible = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (string sHeader in asHeaders)
                dgv.Columns.Add("col" + sHeader.Replace(" ", ""), sHeader);
            return dgv;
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
            this.lblSettings = new Label();
            this.lblEffective = new Label();
            this.dgvEffective = NewGrid("dgvEffective", new string[] { "URL", "Zone from registry", "Zone from urlmon", "32-bit", "64-bit" });
            this.lblOverridden = new Label();
            this.dgvOverridden = NewGrid("dgvOverridden", new string[] { "URL", "Zone", "Source" });
            this.SuspendLayout();
            // 
            // lblSettings
            // 
            this.lblSettings.Location = new Point(8, 8);
            this.lblSettings.Name = "lblSettings";
            this.lblSettings.Size = new Size(684, 100);
            // 
            // lblEffective
            // 
            this.lblEffective.AutoSize = true;
            this.lblEffective.Location = new Point(8, 112);
            this.lblEffective.Name = "lblEffective";
            this.lblEffective.Text = "Effective mappings";
            // 
            // dgvEffective
            // 
            this.dgvEffective.Location = new Point(8, 130);
            this.dgvEffective.Size = new Size(684, 220);
            this.dgvEffective.TabIndex = 0;
            // 
            // lblOverridden
            // 
            this.lblOverridden.AutoSize = true;
            this.lblOverridden.Location = new Point(8, 360);
            this.lblOverridden.Name = "lblOverridden";
            this.lblOverridden.Text = "Overridden mappings";
            // 
            // dgvOverridden
            // 
            this.dgvOverridden.Location = new Point(8, 378);
            this.dgvOverridden.Size = new Size(684, 160);
            this.dgvOverridden.TabIndex = 1;
            // 
            // ZoneMapViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 546);
            this.Controls.Add(this.lblSettings);
            this.Controls.Add(this.lblEffective);
            this.Controls.Add(this.dgvEffective);
            this.Controls.Add(this.lblOverridden);
            this.Controls.Add(this.dgvOverridden);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ZoneMapViewer";
            this.Text = "Zone Map Viewer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
