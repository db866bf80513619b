/*
 * Collects four production details in a modal form and leaves them in public controls. The
 * constructor takes one flag that locks every input for viewing. OK only closes the form, and the
 * controls keep their contents after closing, so the opener reads the email, frequency, notes and
 * job number from them afterwards.
 */
using System;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// Asks the production details of a new device: email address and frequency, notes and job
    /// number. The caller reads the boxes after the dialog closes.
    /// </summary>
    public partial class frmAddlData : Form
    {
        /// <summary>
        /// With _ReadOnly the boxes only show what they hold.
        /// </summary>
        public frmAddlData(bool _ReadOnly)
        {
            InitializeComponent();

            txtBxEmail.ReadOnly = _ReadOnly;
            // The spinner is disabled rather than made read-only, which blocks both typing and its
            // arrow buttons.
            numUpDnEmailFreq.Enabled = !_ReadOnly;
            txtNotes.ReadOnly = _ReadOnly;
            txtJobNum.ReadOnly = _ReadOnly;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing is checked or copied here, so whatever the boxes hold, including empty text,
            // is what the caller reads.
            this.Close();
        }

        /// <summary>
        /// These are public so code outside the form can read the values after it closes.
        /// </summary>
        public System.Windows.Forms.TextBox txtBxEmail;
        public System.Windows.Forms.NumericUpDown numUpDnEmailFreq;
        public System.Windows.Forms.TextBox txtNotes;
        public System.Windows.Forms.TextBox txtJobNum;
        public System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblEmailFreq;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.Label lblJobNum;

        /// <summary>
        /// Labels sit in a column at x 12 and inputs at x 190, with rows 40 pixels apart; each
        /// input is 3 pixels higher than its label.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBxEmail = new System.Windows.Forms.TextBox();
            this.numUpDnEmailFreq = new System.Windows.Forms.NumericUpDown();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.txtJobNum = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblEmailFreq = new System.Windows.Forms.Label();
            this.lblNotes = new System.Windows.Forms.Label();
            this.lblJobNum = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            //labels
            //
            this.lblEmail.Location = new System.Drawing.Point(12, 20);
            this.lblEmail.Size = new System.Drawing.Size(170, 26);
            this.lblEmail.Text = "Email Address:";
            this.lblEmailFreq.Location = new System.Drawing.Point(12, 60);
            this.lblEmailFreq.Size = new System.Drawing.Size(170, 26);
            this.lblEmailFreq.Text = "Email Frequency:";
            this.lblNotes.Location = new System.Drawing.Point(12, 100);
            this.lblNotes.Size = new System.Drawing.Size(170, 26);
            this.lblNotes.Text = "Notes:";
            this.lblJobNum.Location = new System.Drawing.Point(12, 140);
            this.lblJobNum.Size = new System.Drawing.Size(170, 26);
            this.lblJobNum.Text = "Job Number:";
            //
            //boxes
            //
            this.txtBxEmail.BackColor = System.Drawing.Color.Black;
            this.txtBxEmail.ForeColor = System.Drawing.Color.Lime;
            this.txtBxEmail.Location = new System.Drawing.Point(190, 17);
            this.txtBxEmail.Name = "txtBxEmail";
            this.txtBxEmail.Size = new System.Drawing.Size(300, 26);
            this.numUpDnEmailFreq.BackColor = System.Drawing.Color.Black;
            this.numUpDnEmailFreq.ForeColor = System.Drawing.Color.Lime;
            this.numUpDnEmailFreq.Location = new System.Drawing.Point(190, 57);
            this.numUpDnEmailFreq.Name = "numUpDnEmailFreq";
            this.numUpDnEmailFreq.Size = new System.Drawing.Size(80, 26);
            this.txtNotes.BackColor = System.Drawing.Color.Black;
            this.txtNotes.ForeColor = System.Drawing.Color.Lime;
            this.txtNotes.Location = new System.Drawing.Point(190, 97);
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(300, 26);
            this.txtJobNum.BackColor = System.Drawing.Color.Black;
            this.txtJobNum.ForeColor = System.Drawing.Color.Lime;
            this.txtJobNum.Location = new System.Drawing.Point(190, 137);
            this.txtJobNum.Name = "txtJobNum";
            this.txtJobNum.Size = new System.Drawing.Size(100, 26);
            //
            //btnOk
            //
            this.btnOk.BackColor = System.Drawing.Color.Lime;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOk.Location = new System.Drawing.Point(365, 180);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(125, 55);
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            //
            //frmAddlData
            //
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(510, 250);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblEmail, this.txtBxEmail, this.lblEmailFreq, this.numUpDnEmailFreq,
                this.lblNotes, this.txtNotes, this.lblJobNum, this.txtJobNum, this.btnOk });
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddlData";
            this.Text = "GALVEFEN RDP1000 - Production Data";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
