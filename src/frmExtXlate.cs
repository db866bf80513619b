/*
 * Translates a file the user picks into a CSV file. btnTranslate_Click picks the source and
 * destination with dialogs and passes both paths to tExtTranslate. It then either shows the
 * translator's Status or loads the output into a new frmSpreadsheetEditor through FillDataBox.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace GALVEFEN.RDP
{
    public partial class frmExtXlate : System.Windows.Forms.Form
    {
        public frmExtXlate()
        {
            InitializeComponent();
        }

        private void btnTranslate_Click(object sender, System.EventArgs e)
        {
            try
            {
                string sSource;
                string sDest;               

                OpenFileDialog open = new OpenFileDialog();               

                SaveFileDialog save = new SaveFileDialog();

                open.InitialDirectory = "c:\\";
                open.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                // Index 2 preselects the second filter, All files, so files with any extension are
                // listed at first.
                open.FilterIndex = 2;
                open.RestoreDirectory = true;

                save.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                save.FilterIndex = 2;
                save.RestoreDirectory = true;

                if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    sSource = open.FileName;
                    // The tests look at the extension, in the order bin, hex, txt. If none
                    // matches, the save dialog starts with no proposed name. An example: "log.hex"
                    // becomes "log_xlt.csv".
                    if (sSource.EndsWith(".bin"))
                        save.FileName = sSource.Replace(".bin", "_xlt.csv");
                    else if (sSource.EndsWith(".hex"))
                        save.FileName = sSource.Replace(".hex", "_xlt.csv");
                    else if (sSource.EndsWith(".txt"))
                        save.FileName = sSource.Replace(".txt", "_xlt.csv");

                    // When no extension matched, no name is proposed. EndsWith is case-sensitive,
                    // so "LOG.BIN" gets no proposal.
                    if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        sDest = save.FileName;

                        open.Dispose();
                        save.Dispose();

                        // Status is read right after construction. Any Status without "Done" is
                        // shown to the user and the editor is not opened.
                        GALVEFEN.Translates.tExtTranslate Xlt = new GALVEFEN.Translates.tExtTranslate(sSource, sDest);

                        if (!Xlt.Status.Contains("Done"))
                        {
                            MessageBox.Show(Xlt.Status, tRdpInfo.csStatusBox);
                        }
                        else
                        {
                            // Here the editor is only created and filled; this code does not call
                            // Show on it.
                            frmSpreadsheetEditor SpreadsheetEditor = new frmSpreadsheetEditor();
                            SpreadsheetEditor.FillDataBox(sDest);
                        }

                    }
                }
            }
            catch (Exception x)
            {
                // Any exception from the dialogs, the translator or the editor is reported with
                // code 2100, and the form stays open for another try.
                MessageBox.Show("Error ExtXlate 2100: " + x.Message, tRdpInfo.csStatusBox);
            }
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        #pragma warning disable 1591
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblDescription;
        internal System.Windows.Forms.Button btnTranslate;

        internal System.Windows.Forms.Button btnExit;
#pragma warning restore 1591        

        #region Windows Form Designer generated code

        /// <summary>
        /// initialize
        /// </summary>
        /// <remarks>
        /// Required by the Windows Form Designer
        /// </remarks>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExtXlate));
			this.lblDescription = new System.Windows.Forms.Label();
			this.btnTranslate = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//lblDescription
			//
			this.lblDescription.Location = new System.Drawing.Point(28, 27);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(433, 53);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "This translates the compressed data produced from the R4500 Model\'s external data output option.";
			//
			//btnTranslate
			//
			this.btnTranslate.BackColor = System.Drawing.Color.LimeGreen;
			this.btnTranslate.ForeColor = System.Drawing.Color.Black;
			this.btnTranslate.Location = new System.Drawing.Point(32, 105);
			this.btnTranslate.Name = "btnTranslate";
			this.btnTranslate.Size = new System.Drawing.Size(187, 55);
			this.btnTranslate.TabIndex = 3;
			this.btnTranslate.Text = "Translate Data";
			this.btnTranslate.UseVisualStyleBackColor = false;
			this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
			//
			//btnExit
			//
			this.btnExit.BackColor = System.Drawing.Color.Red;
			this.btnExit.ForeColor = System.Drawing.Color.Black;
			this.btnExit.Location = new System.Drawing.Point(318, 105);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(125, 55);
			this.btnExit.TabIndex = 4;
			this.btnExit.Text = "Exit";
			this.btnExit.UseVisualStyleBackColor = false;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			//
			//frmExtXlate
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(10f, 19f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(473, 175);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnTranslate);
			this.Controls.Add(this.lblDescription);
			this.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.ForeColor = System.Drawing.Color.Yellow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExtXlate";
			this.Text = "External Data Output File Translator";
			this.ResumeLayout(false);
		}
        #endregion
    }
}
