/*
 * Shows a fixed-size dialog that loads the custom ELF path setting into a text box. Clicking OK
 * writes the text back and saves the settings. Each button's DialogResult closes the form, so
 * Cancel discards any edit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PSXVCD.Properties;

namespace PSXVCD
{
    /// <summary>
    /// The "Custom ELF Path" dialog: edits the folder on the console's device that holds the ELF
    /// files. OK stores and saves the setting, Cancel leaves it as it was.
    /// </summary>
    public class CustomPaths : Form
    {
        private IContainer components = null;
        private Label lblCustomPathElf;
        private TextBox txtCustomPathElf;
        private Button btnOk;
        private Button btnCancel;

        public CustomPaths()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates the text box; before that
            // call the field is still null.
            txtCustomPathElf.Text = Settings.Default.customPathElf;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Settings.Default.customPathElf = txtCustomPathElf.Text;
            Settings.Default.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCustomPathElf = new Label();
            this.txtCustomPathElf = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblCustomPathElf
            // 
            this.lblCustomPathElf.AutoSize = true;
            this.lblCustomPathElf.Location = new System.Drawing.Point(12, 15);
            this.lblCustomPathElf.Name = "lblCustomPathElf";
            this.lblCustomPathElf.Size = new System.Drawing.Size(87, 13);
            this.lblCustomPathElf.TabIndex = 0;
            this.lblCustomPathElf.Text = "Custom ELF Path";
            // 
            // txtCustomPathElf
            // 
            this.txtCustomPathElf.Location = new System.Drawing.Point(105, 12);
            this.txtCustomPathElf.Name = "txtCustomPathElf";
            this.txtCustomPathElf.Size = new System.Drawing.Size(227, 20);
            this.txtCustomPathElf.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(176, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(257, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CustomPaths
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 79);
            this.Controls.Add(this.lblCustomPathElf);
            this.Controls.Add(this.txtCustomPathElf);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomPaths";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Custom ELF Path";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
