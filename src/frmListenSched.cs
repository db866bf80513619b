/*
 * Edits a 24-byte hour schedule that lives inside a page-zero buffer. The public constructor uses
 * the listening schedule offset. The protected one accepts any offset and title, so a subclass can
 * reuse the form for another schedule. The check boxes are built in code from the bytes, and Save
 * writes them back into the caller's own page-zero object.
 */
using System;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// Shows one schedule of page zero as a check box per hour 00-23. Save writes the boxes back
    /// into the page zero it was given and sets bSave; Cancel changes nothing.
    /// </summary>
    public partial class frmListenSched : Form
    {
        public bool bSave;

        private tRDP1000_PageZero RDP1000_PageZero;
        private int iSchedStart;
        /// <summary>
        /// Box iHr maps to byte iSchedStart + iHr.
        /// </summary>
        private CheckBox[] chkBxHours = new CheckBox[24];

        public frmListenSched(tRDP1000_PageZero _PageZero, bool _Edit)
            : this(_PageZero, _Edit, tRDP1000_PageZero.ciListenSched, "Listening Schedule")
        {
        }

        protected frmListenSched(tRDP1000_PageZero _PageZero, bool _Edit, int _SchedStart, string _Title)
        {
            InitializeComponent();

            RDP1000_PageZero = _PageZero;
            iSchedStart = _SchedStart;
            bSave = false;
            this.Text = "GALVEFEN RDP1000 - " + _Title;

            for (int iHr = 0; iHr < 24; iHr++)
            {
                chkBxHours[iHr] = new CheckBox();
                chkBxHours[iHr].Text = iHr.ToString("D2");
                // The boxes form six columns and four rows. For example, hour 14 goes to column 2
                // (14 % 6) and row 2 (14 / 6), which places it at x 194 and y 90.
                chkBxHours[iHr].Location = new System.Drawing.Point(24 + (iHr % 6) * 85, 20 + (iHr / 6) * 35);
                chkBxHours[iHr].Size = new System.Drawing.Size(80, 30);
                // Only a byte of exactly 1 shows checked. Any other value, 0 or 2 alike, shows
                // clear and is stored as 0 if saved.
                chkBxHours[iHr].Checked = RDP1000_PageZero.bPage[iSchedStart + iHr] == 1;
                chkBxHours[iHr].Enabled = _Edit;
                this.Controls.Add(chkBxHours[iHr]);
            }
            // In view mode Save is hidden, so only Cancel or the close box can end the dialog, and
            // bSave stays false.
            btnSave.Visible = _Edit;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            for (int iHr = 0; iHr < 24; iHr++)
            {
                RDP1000_PageZero.bPage[iSchedStart + iHr] = (byte)(chkBxHours[iHr].Checked ? 1 : 0);
            }
            bSave = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //btnSave
            //
            this.btnSave.BackColor = System.Drawing.Color.Lime;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSave.Location = new System.Drawing.Point(24, 165);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(125, 55);
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            //btnCancel
            //
            this.btnCancel.BackColor = System.Drawing.Color.Red;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(409, 165);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 55);
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            //frmListenSched
            //
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(560, 235);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmListenSched";
            this.ResumeLayout(false);
        }
    }
}
