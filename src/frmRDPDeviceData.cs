/*
 * Shows all device rows from a SQL database in a read-only grid, sorted by serial number. The
 * constructor opens a DataContext on the connection string from the application settings and binds
 * the query's list to the grid.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// Lists the rows of the production table, read through LINQ to SQL.
    /// </summary>
    public partial class frmRDPDeviceData : Form
    {
        public frmRDPDeviceData()
        {
            InitializeComponent();

            try
            {
                System.Data.Linq.DataContext db = new System.Data.Linq.DataContext(Properties.Settings.Default.SalesProductionBomConnectionString);

                // ToList runs the query here, inside the try, so connection or mapping errors are
                // caught below rather than later when the grid binds.
                dgvDevices.DataSource = (from device in db.GetTable<tRDP1000Device>()
                                         orderby device.iSerialNum
                                         select device).ToList();
            }
            catch (Exception f)
            {
                // After this message the form still opens, with an empty grid.
                MessageBox.Show("Error RDPDeviceData 100: " + f.Message, tRdpInfo.csStatusBox);
            }
        }

        public System.Windows.Forms.DataGridView dgvDevices;

        private void InitializeComponent()
        {
            this.dgvDevices = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).BeginInit();
            this.SuspendLayout();
            //
            //dgvDevices
            //
            this.dgvDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDevices.ForeColor = System.Drawing.Color.Black;
            this.dgvDevices.Name = "dgvDevices";
            this.dgvDevices.ReadOnly = true;
            //
            //frmRDPDeviceData
            //
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(900, 400);
            this.Controls.Add(this.dgvDevices);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.Name = "frmRDPDeviceData";
            this.Text = "GALVEFEN RDP1000 - Device Data";
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
