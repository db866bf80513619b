namespace GALVEFEN.RDP
{
    partial class frmMainWinRDP
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Button NewButton(string _Name, string _Text, System.Drawing.Color _Color, int _X, int _Y, System.EventHandler _Click)
        {
            System.Windows.Forms.Button btn = new System.Windows.Forms.Button();
            btn.BackColor = _Color;
            btn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            btn.ForeColor = System.Drawing.SystemColors.ControlText;
            btn.Location = new System.Drawing.Point(_X, _Y);
            btn.Name = _Name;
            btn.Size = new System.Drawing.Size(125, 55);
            btn.Text = _Text;
            btn.UseVisualStyleBackColor = false;
            btn.Click += _Click;
            this.Controls.Add(btn);
            return btn;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.btnSelectDevice = NewButton("btnSelectDevice", "Select Device", System.Drawing.Color.Orange, 24, 20, new System.EventHandler(this.btnSelectDevice_Click));
            this.btnConfigure = NewButton("btnConfigure", "Configure", System.Drawing.Color.Fuchsia, 164, 20, new System.EventHandler(this.btnConfigure_Click));
            this.btnOffload = NewButton("btnOffload", "Offload Data", System.Drawing.Color.LimeGreen, 304, 20, new System.EventHandler(this.btnOffload_Click));
            this.btnTranslate = NewButton("btnTranslate", "Translate External Data", System.Drawing.Color.Turquoise, 24, 90, new System.EventHandler(this.btnTranslate_Click));
            this.btnRemotePC = NewButton("btnRemotePC", "Remote PC Mode", System.Drawing.Color.Cyan, 164, 90, new System.EventHandler(this.btnRemotePC_Click));
            this.btnExit = NewButton("btnExit", "E&xit", System.Drawing.Color.Red, 304, 90, new System.EventHandler(this.btnExit_Click));
            //
            // chkBxFactory
            //
            this.chkBxFactory = new System.Windows.Forms.CheckBox();
            this.chkBxFactory.Location = new System.Drawing.Point(24, 160);
            this.chkBxFactory.Name = "chkBxFactory";
            this.chkBxFactory.Size = new System.Drawing.Size(200, 30);
            this.chkBxFactory.Text = "Factory Setup";
            this.Controls.Add(this.chkBxFactory);
            //
            // frmMainWinRDP
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(453, 205);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.MaximizeBox = false;
            this.Name = "frmMainWinRDP";
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.Button btnSelectDevice;
        public System.Windows.Forms.Button btnConfigure;
        public System.Windows.Forms.Button btnOffload;
        public System.Windows.Forms.Button btnTranslate;
        public System.Windows.Forms.Button btnRemotePC;
        public System.Windows.Forms.Button btnExit;
        public System.Windows.Forms.CheckBox chkBxFactory;
    }
}
