/*
 * Edits three email settings, stored as strings in the current user's registry. The constructor
 * loads them into the text boxes. OK writes all three back and closes, and Cancel closes without
 * writing. Both paths reach the key through OpenSettings, which creates any missing level of the
 * key path, so a first run shows empty boxes.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// Shows and saves the email settings that frmRemotePC reads from the registry: EmailAddress,
    /// EmailSender and SmtpServer under the same Settings key.
    /// </summary>
    public partial class frmEmail : Form
    {
        public frmEmail()
        {
            InitializeComponent();

            RegistryKey rkSettings = OpenSettings();
            // A value that does not exist yet reads as an empty string through the GetValue
            // default.
            txtBxEmailAddress.Text = (string)rkSettings.GetValue("EmailAddress", "");
            txtBxEmailSender.Text = (string)rkSettings.GetValue("EmailSender", "");
            txtBxSmtpServer.Text = (string)rkSettings.GetValue("SmtpServer", "");
            rkSettings.Close();
        }

        /// <summary>
        /// This is internal so other classes in the assembly open the same key. CreateSubKey opens
        /// a key that already exists, so repeated calls reuse it.
        /// </summary>
        internal static RegistryKey OpenSettings()
        {
            RegistryKey rkCU = Registry.CurrentUser.OpenSubKey("Software", true);
            return rkCU.CreateSubKey("Example Instruments, Inc").CreateSubKey("GALVEFEN RDP1000").CreateSubKey("Settings");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            RegistryKey rkSettings = OpenSettings();
            // All three values are written even when unchanged, and an empty box stores an empty
            // string rather than removing the value.
            rkSettings.SetValue("EmailAddress", txtBxEmailAddress.Text);
            rkSettings.SetValue("EmailSender", txtBxEmailSender.Text);
            rkSettings.SetValue("SmtpServer", txtBxSmtpServer.Text);
            rkSettings.Close();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public System.Windows.Forms.TextBox txtBxEmailAddress;
        public System.Windows.Forms.TextBox txtBxEmailSender;
        public System.Windows.Forms.TextBox txtBxSmtpServer;
        public System.Windows.Forms.Button btnOk;
        public System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.txtBxEmailAddress = new System.Windows.Forms.TextBox();
            this.txtBxEmailSender = new System.Windows.Forms.TextBox();
            this.txtBxSmtpServer = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //boxes and their labels
            //
            System.Windows.Forms.TextBox[] txtBoxes = { this.txtBxEmailAddress, this.txtBxEmailSender, this.txtBxSmtpServer };
            string[] sLabels = { "Send To:", "Sender:", "SMTP Server:" };
            for (int i = 0; i < txtBoxes.Length; i++)
            {
                System.Windows.Forms.Label lbl = new System.Windows.Forms.Label();
                lbl.Location = new System.Drawing.Point(12, 20 + i * 40);
                lbl.Size = new System.Drawing.Size(140, 26);
                lbl.Text = sLabels[i];
                txtBoxes[i].BackColor = System.Drawing.Color.Black;
                txtBoxes[i].ForeColor = System.Drawing.Color.Lime;
                txtBoxes[i].Location = new System.Drawing.Point(160, 17 + i * 40);
                txtBoxes[i].Size = new System.Drawing.Size(330, 26);
                this.Controls.Add(lbl);
                this.Controls.Add(txtBoxes[i]);
            }
            //
            //btnOk
            //
            this.btnOk.BackColor = System.Drawing.Color.Lime;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOk.Location = new System.Drawing.Point(24, 140);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(125, 55);
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            //
            //btnCancel
            //
            this.btnCancel.BackColor = System.Drawing.Color.Red;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(365, 140);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 55);
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            //frmEmail
            //
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(510, 210);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEmail";
            this.Text = "GALVEFEN RDP1000 - Email Settings";
            this.ResumeLayout(false);
        }
    }
}
