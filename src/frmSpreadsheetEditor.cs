/*
 * Loads a comma-separated text file into a grid and shows it as a modeless window. The caller
 * constructs the form and then calls FillDataBox.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GALVEFEN.RDP
{
    /// <summary>
    /// Shows a translated CSV file in a grid: one row per line, one cell per comma-separated field.
    /// </summary>
    public partial class frmSpreadsheetEditor : Form
    {
        public frmSpreadsheetEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads _File into the grid and shows the window.
        /// </summary>
        public void FillDataBox(string _File)
        {
            // This is a plain split on commas: a comma inside quotes also splits the field, and an
            // empty line becomes one empty cell.
            string[][] sRows = File.ReadAllLines(_File).Select(l => l.Split(',')).ToArray();

            dgvData.Rows.Clear();
            // The column count is the widest row, with a minimum of 1. For example, lines with 3
            // and 5 fields give 5 columns, and the shorter row leaves its last two cells blank. An
            // empty file gives 1 column and no rows.
            dgvData.ColumnCount = Math.Max(1, sRows.Select(r => r.Length).DefaultIfEmpty(0).Max());
            foreach (string[] sRow in sRows)
            {
                dgvData.Rows.Add(sRow);
            }
            this.Text = "GALVEFEN RDP1000 - " + Path.GetFileName(_File);
            // Show is used rather than ShowDialog, so this method returns at once.
            this.Show();
        }

        public System.Windows.Forms.DataGridView dgvData;

        private void InitializeComponent()
        {
            this.dgvData = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.SuspendLayout();
            //
            //dgvData
            //
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvData.ForeColor = System.Drawing.Color.Black;
            this.dgvData.Name = "dgvData";
            //
            //frmSpreadsheetEditor
            //
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.dgvData);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.Name = "frmSpreadsheetEditor";
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
