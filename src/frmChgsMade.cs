/*
 * A modal yes/no question whose answer is left in the public flag fContinue for the opener to read
 * once the form has closed.
 */
using System;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// Asks whether to leave without sending the changes: Yes sets fContinue, No clears it.
    /// </summary>
    public partial class frmChgsMade : Form
    {
        public bool fContinue;

        public frmChgsMade()
        {
            InitializeComponent();
            // Starting false means closing with the title bar's close box counts as No.
            fContinue = false;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            fContinue = true;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            fContinue = false;
            this.Close();
        }

        private System.Windows.Forms.Label lblQuestion;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnNo;

        private void InitializeComponent()
        {
            this.lblQuestion = new System.Windows.Forms.Label();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //lblQuestion
            //
            this.lblQuestion.Location = new System.Drawing.Point(24, 20);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(390, 50);
            this.lblQuestion.Text = "Changes were made and not sent to the RDP. Leave without sending them?";
            //
            //btnYes
            //
            this.btnYes.BackColor = System.Drawing.Color.Lime;
            this.btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnYes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnYes.Location = new System.Drawing.Point(24, 85);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(125, 55);
            this.btnYes.Text = "&Yes";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            //
            //btnNo
            //
            this.btnNo.BackColor = System.Drawing.Color.Red;
            this.btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnNo.Location = new System.Drawing.Point(289, 85);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(125, 55);
            this.btnNo.Text = "&No";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            //
            //frmChgsMade
            //
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(440, 160);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChgsMade";
            this.Text = "GALVEFEN RDP1000 - Changes Made";
            this.ResumeLayout(false);
        }
    }
}
