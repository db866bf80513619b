namespace GALVEFEN.RDP
{
    partial class frmRemotePC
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemotePC));
            this.lblWaitingForData = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cmdCancel = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuComPort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIncomingDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRdp1000Item = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuR4500Item = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOutgoingMethod = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDirectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoteServerItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEmailSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.RdpSerPort = new System.IO.Ports.SerialPort(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLblComPort = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLblComStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLblSocket = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLblXmitStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.textBxData = new System.Windows.Forms.TextBox();
            this.lblErr = new System.Windows.Forms.Label();
            this.txtBxLogData = new System.Windows.Forms.TextBox();
            this.lblLog = new System.Windows.Forms.Label();
            this.lblRecStnNum = new System.Windows.Forms.Label();
            this.numUpDnStnNum = new System.Windows.Forms.NumericUpDown();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnStnNum)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWaitingForData
            // 
            this.lblWaitingForData.ForeColor = System.Drawing.Color.Aqua;
            this.lblWaitingForData.Location = new System.Drawing.Point(27, 48);
            this.lblWaitingForData.Name = "lblWaitingForData";
            this.lblWaitingForData.Size = new System.Drawing.Size(409, 24);
            this.lblWaitingForData.TabIndex = 0;
            this.lblWaitingForData.Text = "Waiting for Data";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // cmdCancel
            // 
            this.cmdCancel.AutoSize = true;
            this.cmdCancel.BackColor = System.Drawing.Color.Red;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(558, 455);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(96, 55);
            this.cmdCancel.TabIndex = 65;
            this.cmdCancel.Text = "Close";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuComPort,
            this.mnuIncomingDevice,
            this.mnuOutgoingMethod,
            this.mnuEmailSettings});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(687, 24);
            this.menuStrip1.TabIndex = 66;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuComPort
            // 
            this.mnuComPort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuComPort.Name = "mnuComPort";
            this.mnuComPort.Size = new System.Drawing.Size(71, 20);
            this.mnuComPort.Text = "Com Port";
            this.mnuComPort.Click += new System.EventHandler(this.comPortToolStripMenuItem_Click);
            // 
            // mnuIncomingDevice
            // 
            this.mnuIncomingDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRdp1000Item,
            this.mnuR4500Item});
            this.mnuIncomingDevice.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuIncomingDevice.Name = "mnuIncomingDevice";
            this.mnuIncomingDevice.Size = new System.Drawing.Size(113, 20);
            this.mnuIncomingDevice.Text = "Incoming Device";
            // 
            // mnuRdp1000Item
            // 
            this.mnuRdp1000Item.CheckOnClick = true;
            this.mnuRdp1000Item.Name = "mnuRdp1000Item";
            this.mnuRdp1000Item.Size = new System.Drawing.Size(126, 22);
            this.mnuRdp1000Item.Text = "RDP1000";
            this.mnuRdp1000Item.Click += new System.EventHandler(this.mnuRdp1000Item_Click);
            // 
            // mnuR4500Item
            // 
            this.mnuR4500Item.CheckOnClick = true;
            this.mnuR4500Item.Name = "mnuR4500Item";
            this.mnuR4500Item.Size = new System.Drawing.Size(126, 22);
            this.mnuR4500Item.Text = "R4500";
            this.mnuR4500Item.Click += new System.EventHandler(this.mnuR4500Item_Click);
            // 
            // mnuOutgoingMethod
            // 
            this.mnuOutgoingMethod.CheckOnClick = true;
            this.mnuOutgoingMethod.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDirectItem,
            this.mnuRemoteServerItem});
            this.mnuOutgoingMethod.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuOutgoingMethod.Name = "mnuOutgoingMethod";
            this.mnuOutgoingMethod.Size = new System.Drawing.Size(118, 20);
            this.mnuOutgoingMethod.Text = "Outgoing Method";
            // 
            // mnuDirectItem
            // 
            this.mnuDirectItem.Name = "mnuDirectItem";
            this.mnuDirectItem.Size = new System.Drawing.Size(160, 22);
            this.mnuDirectItem.Text = "Direct";
            this.mnuDirectItem.Click += new System.EventHandler(this.mnuDirectItem_Click);
            // 
            // mnuRemoteServerItem
            // 
            this.mnuRemoteServerItem.Name = "mnuRemoteServerItem";
            this.mnuRemoteServerItem.Size = new System.Drawing.Size(160, 22);
            this.mnuRemoteServerItem.Text = "Remote Server";
            this.mnuRemoteServerItem.Click += new System.EventHandler(this.mnuRemoteServerItem_Click);
            // 
            // mnuEmailSettings
            // 
            this.mnuEmailSettings.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuEmailSettings.Name = "mnuEmailSettings";
            this.mnuEmailSettings.Size = new System.Drawing.Size(97, 20);
            this.mnuEmailSettings.Text = "Email Settings";
            this.mnuEmailSettings.Click += new System.EventHandler(this.mnuEmailSettings_Click);
            // 
            // RdpSerPort
            // 
            this.RdpSerPort.ReadBufferSize = 4096000;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLblComPort,
            this.toolStripStatusLblComStatus,
            this.toolStripStatusLblSocket,
            this.toolStripStatusLblXmitStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 518);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(687, 26);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 67;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLblComPort
            // 
            this.toolStripStatusLblComPort.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLblComPort.ForeColor = System.Drawing.Color.Yellow;
            this.toolStripStatusLblComPort.Name = "toolStripStatusLblComPort";
            this.toolStripStatusLblComPort.Size = new System.Drawing.Size(56, 21);
            this.toolStripStatusLblComPort.Text = "COM1";
            // 
            // toolStripStatusLblComStatus
            // 
            this.toolStripStatusLblComStatus.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLblComStatus.ForeColor = System.Drawing.Color.Lime;
            this.toolStripStatusLblComStatus.Name = "toolStripStatusLblComStatus";
            this.toolStripStatusLblComStatus.Size = new System.Drawing.Size(61, 21);
            this.toolStripStatusLblComStatus.Text = "Closed";
            // 
            // toolStripStatusLblSocket
            // 
            this.toolStripStatusLblSocket.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLblSocket.Name = "toolStripStatusLblSocket";
            this.toolStripStatusLblSocket.Size = new System.Drawing.Size(144, 21);
            this.toolStripStatusLblSocket.Text = "Server Connected";
            // 
            // toolStripStatusLblXmitStatus
            // 
            this.toolStripStatusLblXmitStatus.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLblXmitStatus.ForeColor = System.Drawing.Color.Lime;
            this.toolStripStatusLblXmitStatus.Name = "toolStripStatusLblXmitStatus";
            this.toolStripStatusLblXmitStatus.Size = new System.Drawing.Size(181, 21);
            this.toolStripStatusLblXmitStatus.Text = "200 bytes sent at 12:00";
            // 
            // textBxData
            // 
            this.textBxData.BackColor = System.Drawing.Color.Black;
            this.textBxData.ForeColor = System.Drawing.Color.Lime;
            this.textBxData.Location = new System.Drawing.Point(31, 75);
            this.textBxData.Multiline = true;
            this.textBxData.Name = "textBxData";
            this.textBxData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBxData.Size = new System.Drawing.Size(622, 74);
            this.textBxData.TabIndex = 68;
            // 
            // lblErr
            // 
            this.lblErr.ForeColor = System.Drawing.Color.Red;
            this.lblErr.Location = new System.Drawing.Point(32, 456);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new System.Drawing.Size(520, 54);
            this.lblErr.TabIndex = 69;
            this.lblErr.Text = "Error";
            // 
            // txtBxLogData
            // 
            this.txtBxLogData.BackColor = System.Drawing.Color.Black;
            this.txtBxLogData.ForeColor = System.Drawing.Color.Lime;
            this.txtBxLogData.Location = new System.Drawing.Point(31, 188);
            this.txtBxLogData.Multiline = true;
            this.txtBxLogData.Name = "txtBxLogData";
            this.txtBxLogData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBxLogData.Size = new System.Drawing.Size(622, 256);
            this.txtBxLogData.TabIndex = 70;
            // 
            // lblLog
            // 
            this.lblLog.ForeColor = System.Drawing.Color.Yellow;
            this.lblLog.Location = new System.Drawing.Point(32, 161);
            this.lblLog.Name = "lblLog";
            this.lblLog.Size = new System.Drawing.Size(128, 24);
            this.lblLog.TabIndex = 71;
            this.lblLog.Text = "Log Window";
            // 
            // lblRecStnNum
            // 
            this.lblRecStnNum.Font = new System.Drawing.Font("Arial Narrow", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecStnNum.ForeColor = System.Drawing.Color.Yellow;
            this.lblRecStnNum.Location = new System.Drawing.Point(359, 40);
            this.lblRecStnNum.Name = "lblRecStnNum";
            this.lblRecStnNum.Size = new System.Drawing.Size(181, 32);
            this.lblRecStnNum.TabIndex = 72;
            this.lblRecStnNum.Text = "Station Number:";
            // 
            // numUpDnStnNum
            // 
            this.numUpDnStnNum.BackColor = System.Drawing.Color.Black;
            this.numUpDnStnNum.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numUpDnStnNum.ForeColor = System.Drawing.Color.Lime;
            this.numUpDnStnNum.Location = new System.Drawing.Point(555, 38);
            this.numUpDnStnNum.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numUpDnStnNum.Name = "numUpDnStnNum";
            this.numUpDnStnNum.Size = new System.Drawing.Size(98, 35);
            this.numUpDnStnNum.TabIndex = 73;
            this.numUpDnStnNum.Value = new decimal(new int[] {
            13000,
            0,
            0,
            0});
            // 
            // frmRemotePC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(687, 544);
            this.Controls.Add(this.numUpDnStnNum);
            this.Controls.Add(this.lblRecStnNum);
            this.Controls.Add(this.lblLog);
            this.Controls.Add(this.txtBxLogData);
            this.Controls.Add(this.lblErr);
            this.Controls.Add(this.textBxData);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.lblWaitingForData);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximizeBox = false;
            this.Name = "frmRemotePC";
            this.Text = "Remote PC Mode";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnStnNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblWaitingForData;
        private System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuComPort;
        private System.IO.Ports.SerialPort RdpSerPort;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLblComPort;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLblComStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLblSocket;
        private System.Windows.Forms.TextBox textBxData;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLblXmitStatus;
        private System.Windows.Forms.Label lblErr;
        private System.Windows.Forms.ToolStripMenuItem mnuIncomingDevice;
        private System.Windows.Forms.ToolStripMenuItem mnuRdp1000Item;
        private System.Windows.Forms.ToolStripMenuItem mnuR4500Item;
        private System.Windows.Forms.ToolStripMenuItem mnuOutgoingMethod;
        private System.Windows.Forms.ToolStripMenuItem mnuDirectItem;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoteServerItem;
        private System.Windows.Forms.ToolStripMenuItem mnuEmailSettings;
        private System.Windows.Forms.TextBox txtBxLogData;
        private System.Windows.Forms.Label lblLog;
        private System.Windows.Forms.Label lblRecStnNum;
        private System.Windows.Forms.NumericUpDown numUpDnStnNum;
    }
}
