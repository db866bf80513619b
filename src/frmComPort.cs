/*
 * Lets the user pick a serial port from the list held in a tComPortList object. The opener must
 * set serPorts before the form loads. The load handler fills the list box from that object, and OK
 * writes the choice back into the same object, so the opener sees the result through its own
 * reference.
 */
using System;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// Lists serPorts.strComPorts with iSelectedComPort preselected. OK sets serPorts.strPortUsed
    /// to the chosen name; Cancel leaves it as it was.
    /// </summary>
    public partial class frmComPort : Form
    {
        public tComPortList serPorts;

        public frmComPort()
        {
            InitializeComponent();
        }

        private void frmComPort_Load(object sender, EventArgs e)
        {
            lstBxComPorts.Items.Clear();
            // With no list set, the box stays empty, and OK then changes nothing.
            if (serPorts == null)
                return;
            lstBxComPorts.Items.AddRange(serPorts.strComPorts);
            // A stored index outside the list, such as -1, or 3 when there are two ports, leaves
            // no row preselected.
            if (serPorts.iSelectedComPort >= 0 && serPorts.iSelectedComPort < lstBxComPorts.Items.Count)
                lstBxComPorts.SelectedIndex = serPorts.iSelectedComPort;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // OK with no row selected just closes and leaves both the index and the name as they
            // were.
            if (serPorts != null && lstBxComPorts.SelectedIndex >= 0)
            {
                serPorts.iSelectedComPort = lstBxComPorts.SelectedIndex;
                // The index and the name come from the same selection, so they stay in step.
                serPorts.strPortUsed = (string)lstBxComPorts.SelectedItem;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public System.Windows.Forms.ListBox lstBxComPorts;
        public System.Windows.Forms.Button btnOk;
        public System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.lstBxComPorts = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //lstBxComPorts
            //
            this.lstBxComPorts.BackColor = System.Drawing.Color.Black;
            this.lstBxComPorts.ForeColor = System.Drawing.Color.Lime;
            this.lstBxComPorts.Location = new System.Drawing.Point(24, 20);
            this.lstBxComPorts.Name = "lstBxComPorts";
            this.lstBxComPorts.Size = new System.Drawing.Size(304, 120);
            //
            //btnOk
            //
            this.btnOk.BackColor = System.Drawing.Color.Lime;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOk.Location = new System.Drawing.Point(24, 151);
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
            this.btnCancel.Location = new System.Drawing.Point(203, 151);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 55);
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            //frmComPort
            //
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(360, 218);
            this.Controls.Add(this.lstBxComPorts);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComPort";
            this.Text = "GALVEFEN RDP1000 - Com Port";
            this.Load += new System.EventHandler(this.frmComPort_Load);
            this.ResumeLayout(false);
        }
    }
}
