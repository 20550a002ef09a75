/*
 * Asks for a search string. Only the OK button's click handler fills m_sFindText, so callers
 * should read it after ShowDialog returns OK; otherwise the field keeps its earlier value, which
 * starts as empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IEZoneAnalyzer3
{
    public class FindDlg : Form
    {
        // The text to find, set when the dialog is closed with OK.
        public string m_sFindText = "";

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtFind;
        private Button btnOK;
        private Button btnCancel;

        public FindDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pressing Enter also runs this, because btnOK is the AcceptButton. Cancel and Esc leave
        /// m_sFindText unchanged.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            m_sFindText = txtFind.Text;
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
            this.label1 = new Label();
            this.txtFind = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Find &what:";
            // 
            // txtFind
            // 
            this.txtFind.Location = new Point(75, 12);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new Size(230, 20);
            this.txtFind.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(149, 42);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(230, 42);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FindDlg
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(317, 75);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
