/*
 * Shows a small tool window that centers a caller-supplied message. ControlBox is off, so the user
 * can't close it from the title bar, and nothing here shows or closes it; the caller must do both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IEZoneAnalyzer3
{
    /// <summary>
    /// A small modeless window that shows a message while a long task runs.
    /// </summary>
    public class ProcessRunning : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblMessage;

        public ProcessRunning(string sCaption, string sMessage)
        {
            InitializeComponent();
            this.Text = sCaption;
            lblMessage.Text = sMessage;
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
            this.lblMessage = new Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ProcessRunning
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 70);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ProcessRunning";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
