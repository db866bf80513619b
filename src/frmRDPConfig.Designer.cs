namespace GALVEFEN.RDP
{
    partial class frmRDPConfig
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRDPConfig));
            this.btnSetClock = new System.Windows.Forms.Button();
            this.lblDateRetrievallbl = new System.Windows.Forms.Label();
            this.lblSite = new System.Windows.Forms.Label();
            this.txtSite = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblRecSerNum = new System.Windows.Forms.Label();
            this.lblFirmwareVer = new System.Windows.Forms.Label();
            this.btnGet = new System.Windows.Forms.Button();
            this.txtSerNum = new System.Windows.Forms.TextBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblCurrDate = new System.Windows.Forms.Label();
            this.lblCurrDateTimeLbl = new System.Windows.Forms.Label();
            this.txtBxSerPrefix = new System.Windows.Forms.TextBox();
            this.btnViewData = new System.Windows.Forms.Button();
            this.btnGetNewSerNo = new System.Windows.Forms.Button();
            this.lblNewMinCountDown = new System.Windows.Forms.Label();
            this.lblWaitingForNewMin = new System.Windows.Forms.Label();
            this.lblCurrTime = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnStartStopClockRd = new System.Windows.Forms.Button();
            this.btnListenSched = new System.Windows.Forms.Button();
            this.btnXmitSched = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSetClock
            // 
            this.btnSetClock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetClock.BackColor = System.Drawing.Color.Turquoise;
            this.btnSetClock.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSetClock.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnSetClock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetClock.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetClock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSetClock.Location = new System.Drawing.Point(527, 175);
            this.btnSetClock.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.btnSetClock.Name = "btnSetClock";
            this.btnSetClock.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSetClock.Size = new System.Drawing.Size(265, 55);
            this.btnSetClock.TabIndex = 58;
            this.btnSetClock.Text = "Set RDP Clock to PC Clock";
            this.btnSetClock.UseVisualStyleBackColor = false;
            this.btnSetClock.Click += new System.EventHandler(this.btnSetClock_Click);
            // 
            // lblDateRetrievallbl
            // 
            this.lblDateRetrievallbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDateRetrievallbl.AutoSize = true;
            this.lblDateRetrievallbl.BackColor = System.Drawing.Color.Black;
            this.lblDateRetrievallbl.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDateRetrievallbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateRetrievallbl.ForeColor = System.Drawing.Color.Yellow;
            this.lblDateRetrievallbl.Location = new System.Drawing.Point(12, 343);
            this.lblDateRetrievallbl.Name = "lblDateRetrievallbl";
            this.lblDateRetrievallbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDateRetrievallbl.Size = new System.Drawing.Size(208, 19);
            this.lblDateRetrievallbl.TabIndex = 60;
            this.lblDateRetrievallbl.Text = "PC Date/Time of Retrieval:";
            this.lblDateRetrievallbl.Visible = false;
            // 
            // lblSite
            // 
            this.lblSite.AutoSize = true;
            this.lblSite.Location = new System.Drawing.Point(15, 178);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(92, 19);
            this.lblSite.TabIndex = 61;
            this.lblSite.Text = "Site Name:";
            this.lblSite.Visible = false;
            // 
            // txtSite
            // 
            this.txtSite.BackColor = System.Drawing.Color.Black;
            this.txtSite.ForeColor = System.Drawing.Color.Lime;
            this.txtSite.Location = new System.Drawing.Point(123, 175);
            this.txtSite.MaxLength = 25;
            this.txtSite.Name = "txtSite";
            this.txtSite.Size = new System.Drawing.Size(242, 26);
            this.txtSite.TabIndex = 62;
            this.txtSite.Text = "Site A";
            this.txtSite.Visible = false;
            this.txtSite.TextChanged += new System.EventHandler(this.txtSite_TextChanged);
            // 
            // btnSend
            // 
            this.btnSend.AutoSize = true;
            this.btnSend.BackColor = System.Drawing.Color.Orange;
            this.btnSend.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSend.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSend.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSend.Location = new System.Drawing.Point(227, 264);
            this.btnSend.Name = "btnSend";
            this.btnSend.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSend.Size = new System.Drawing.Size(204, 55);
            this.btnSend.TabIndex = 63;
            this.btnSend.Text = "Send to RDP";
            this.btnSend.UseVisualStyleBackColor = false;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.BackColor = System.Drawing.Color.Lime;
            this.btnOk.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOk.Location = new System.Drawing.Point(642, 264);
            this.btnOk.Name = "btnOk";
            this.btnOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnOk.Size = new System.Drawing.Size(150, 55);
            this.btnOk.TabIndex = 64;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Visible = false;
            this.btnOk.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblRecSerNum
            // 
            this.lblRecSerNum.AutoSize = true;
            this.lblRecSerNum.Location = new System.Drawing.Point(12, 21);
            this.lblRecSerNum.Name = "lblRecSerNum";
            this.lblRecSerNum.Size = new System.Drawing.Size(127, 19);
            this.lblRecSerNum.TabIndex = 65;
            this.lblRecSerNum.Text = "Serial Number: ";
            // 
            // lblFirmwareVer
            // 
            this.lblFirmwareVer.AutoSize = true;
            this.lblFirmwareVer.ForeColor = System.Drawing.Color.Cyan;
            this.lblFirmwareVer.Location = new System.Drawing.Point(15, 138);
            this.lblFirmwareVer.Name = "lblFirmwareVer";
            this.lblFirmwareVer.Size = new System.Drawing.Size(258, 19);
            this.lblFirmwareVer.TabIndex = 67;
            this.lblFirmwareVer.Text = "GALVEFEN RDP1000 Firmware Version:";
            // 
            // btnGet
            // 
            this.btnGet.AutoSize = true;
            this.btnGet.BackColor = System.Drawing.Color.Fuchsia;
            this.btnGet.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnGet.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGet.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnGet.Location = new System.Drawing.Point(17, 264);
            this.btnGet.Name = "btnGet";
            this.btnGet.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnGet.Size = new System.Drawing.Size(204, 55);
            this.btnGet.TabIndex = 70;
            this.btnGet.Text = "Get from RDP";
            this.btnGet.UseVisualStyleBackColor = false;
            this.btnGet.Click += new System.EventHandler(this.btnGet_Click);
            // 
            // txtSerNum
            // 
            this.txtSerNum.BackColor = System.Drawing.Color.Black;
            this.txtSerNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSerNum.ForeColor = System.Drawing.Color.Lime;
            this.txtSerNum.Location = new System.Drawing.Point(164, 21);
            this.txtSerNum.MaxLength = 3;
            this.txtSerNum.MinimumSize = new System.Drawing.Size(5, 4);
            this.txtSerNum.Name = "txtSerNum";
            this.txtSerNum.Size = new System.Drawing.Size(34, 19);
            this.txtSerNum.TabIndex = 66;
            this.txtSerNum.Text = "000";
            this.txtSerNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblTime
            // 
            this.lblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTime.AutoSize = true;
            this.lblTime.BackColor = System.Drawing.Color.Black;
            this.lblTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.ForeColor = System.Drawing.Color.Cyan;
            this.lblTime.Location = new System.Drawing.Point(315, 343);
            this.lblTime.Name = "lblTime";
            this.lblTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblTime.Size = new System.Drawing.Size(87, 19);
            this.lblTime.TabIndex = 78;
            this.lblTime.Text = "hh:mm:ss";
            this.lblTime.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Cyan;
            this.label2.Location = new System.Drawing.Point(160, 192);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label2.Size = new System.Drawing.Size(0, 19);
            this.label2.TabIndex = 79;
            // 
            // lblDate
            // 
            this.lblDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDate.AutoSize = true;
            this.lblDate.BackColor = System.Drawing.Color.Black;
            this.lblDate.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.ForeColor = System.Drawing.Color.Cyan;
            this.lblDate.Location = new System.Drawing.Point(226, 343);
            this.lblDate.Name = "lblDate";
            this.lblDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDate.Size = new System.Drawing.Size(83, 19);
            this.lblDate.TabIndex = 80;
            this.lblDate.Text = "mm/dd/yy";
            this.lblDate.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Black;
            this.lblStatus.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.Yellow;
            this.lblStatus.Location = new System.Drawing.Point(21, 403);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblStatus.Size = new System.Drawing.Size(0, 19);
            this.lblStatus.TabIndex = 82;
            // 
            // lblCurrDate
            // 
            this.lblCurrDate.AutoSize = true;
            this.lblCurrDate.ForeColor = System.Drawing.Color.Cyan;
            this.lblCurrDate.Location = new System.Drawing.Point(151, 84);
            this.lblCurrDate.Name = "lblCurrDate";
            this.lblCurrDate.Size = new System.Drawing.Size(87, 19);
            this.lblCurrDate.TabIndex = 84;
            this.lblCurrDate.Text = "MM/DD/YY";
            // 
            // lblCurrDateTimeLbl
            // 
            this.lblCurrDateTimeLbl.AutoSize = true;
            this.lblCurrDateTimeLbl.ForeColor = System.Drawing.Color.Yellow;
            this.lblCurrDateTimeLbl.Location = new System.Drawing.Point(15, 84);
            this.lblCurrDateTimeLbl.Name = "lblCurrDateTimeLbl";
            this.lblCurrDateTimeLbl.Size = new System.Drawing.Size(130, 19);
            this.lblCurrDateTimeLbl.TabIndex = 83;
            this.lblCurrDateTimeLbl.Text = "RDP Date/Time:";
            // 
            // txtBxSerPrefix
            // 
            this.txtBxSerPrefix.BackColor = System.Drawing.Color.Black;
            this.txtBxSerPrefix.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxSerPrefix.ForeColor = System.Drawing.Color.Lime;
            this.txtBxSerPrefix.Location = new System.Drawing.Point(140, 21);
            this.txtBxSerPrefix.MaxLength = 2;
            this.txtBxSerPrefix.MinimumSize = new System.Drawing.Size(5, 4);
            this.txtBxSerPrefix.Name = "txtBxSerPrefix";
            this.txtBxSerPrefix.Size = new System.Drawing.Size(26, 19);
            this.txtBxSerPrefix.TabIndex = 88;
            this.txtBxSerPrefix.Text = "13";
            this.txtBxSerPrefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnViewData
            // 
            this.btnViewData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewData.BackColor = System.Drawing.Color.Gainsboro;
            this.btnViewData.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnViewData.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewData.ForeColor = System.Drawing.Color.Black;
            this.btnViewData.Location = new System.Drawing.Point(527, 10);
            this.btnViewData.Name = "btnViewData";
            this.btnViewData.Size = new System.Drawing.Size(265, 55);
            this.btnViewData.TabIndex = 91;
            this.btnViewData.Text = "View RDP Database";
            this.btnViewData.UseVisualStyleBackColor = false;
            this.btnViewData.Click += new System.EventHandler(this.btnViewData_Click);
            // 
            // btnGetNewSerNo
            // 
            this.btnGetNewSerNo.BackColor = System.Drawing.Color.Gainsboro;
            this.btnGetNewSerNo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGetNewSerNo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGetNewSerNo.ForeColor = System.Drawing.Color.Black;
            this.btnGetNewSerNo.Location = new System.Drawing.Point(341, 10);
            this.btnGetNewSerNo.Name = "btnGetNewSerNo";
            this.btnGetNewSerNo.Size = new System.Drawing.Size(151, 55);
            this.btnGetNewSerNo.TabIndex = 92;
            this.btnGetNewSerNo.Text = "Get New Serial ID";
            this.btnGetNewSerNo.UseVisualStyleBackColor = false;
            this.btnGetNewSerNo.Click += new System.EventHandler(this.btnGetNewSerNo_Click);
            // 
            // lblNewMinCountDown
            // 
            this.lblNewMinCountDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNewMinCountDown.AutoSize = true;
            this.lblNewMinCountDown.BackColor = System.Drawing.Color.Black;
            this.lblNewMinCountDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblNewMinCountDown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewMinCountDown.ForeColor = System.Drawing.Color.Cyan;
            this.lblNewMinCountDown.Location = new System.Drawing.Point(765, 343);
            this.lblNewMinCountDown.Name = "lblNewMinCountDown";
            this.lblNewMinCountDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblNewMinCountDown.Size = new System.Drawing.Size(27, 19);
            this.lblNewMinCountDown.TabIndex = 132;
            this.lblNewMinCountDown.Text = "55";
            this.lblNewMinCountDown.Visible = false;
            // 
            // lblWaitingForNewMin
            // 
            this.lblWaitingForNewMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWaitingForNewMin.AutoSize = true;
            this.lblWaitingForNewMin.BackColor = System.Drawing.Color.Black;
            this.lblWaitingForNewMin.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblWaitingForNewMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWaitingForNewMin.ForeColor = System.Drawing.Color.Violet;
            this.lblWaitingForNewMin.Location = new System.Drawing.Point(511, 343);
            this.lblWaitingForNewMin.Name = "lblWaitingForNewMin";
            this.lblWaitingForNewMin.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblWaitingForNewMin.Size = new System.Drawing.Size(248, 19);
            this.lblWaitingForNewMin.TabIndex = 131;
            this.lblWaitingForNewMin.Text = "Waiting for new configuration ...";
            this.lblWaitingForNewMin.Visible = false;
            // 
            // lblCurrTime
            // 
            this.lblCurrTime.AutoSize = true;
            this.lblCurrTime.ForeColor = System.Drawing.Color.Cyan;
            this.lblCurrTime.Location = new System.Drawing.Point(244, 84);
            this.lblCurrTime.Name = "lblCurrTime";
            this.lblCurrTime.Size = new System.Drawing.Size(87, 19);
            this.lblCurrTime.TabIndex = 133;
            this.lblCurrTime.Text = "hh:mm:ss";
            this.lblCurrTime.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnStartStopClockRd
            // 
            this.btnStartStopClockRd.BackColor = System.Drawing.Color.MediumSpringGreen;
            this.btnStartStopClockRd.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnStartStopClockRd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStartStopClockRd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnStartStopClockRd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartStopClockRd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStartStopClockRd.Location = new System.Drawing.Point(341, 65);
            this.btnStartStopClockRd.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.btnStartStopClockRd.Name = "btnStartStopClockRd";
            this.btnStartStopClockRd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnStartStopClockRd.Size = new System.Drawing.Size(151, 55);
            this.btnStartStopClockRd.TabIndex = 134;
            this.btnStartStopClockRd.Text = "Start Clock Read";
            this.btnStartStopClockRd.UseVisualStyleBackColor = false;
            this.btnStartStopClockRd.Click += new System.EventHandler(this.btnStartStopClockRd_Click);
            // 
            // btnListenSched
            // 
            this.btnListenSched.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnListenSched.BackColor = System.Drawing.Color.PaleTurquoise;
            this.btnListenSched.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnListenSched.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnListenSched.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnListenSched.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnListenSched.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnListenSched.Location = new System.Drawing.Point(527, 65);
            this.btnListenSched.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.btnListenSched.Name = "btnListenSched";
            this.btnListenSched.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnListenSched.Size = new System.Drawing.Size(265, 55);
            this.btnListenSched.TabIndex = 135;
            this.btnListenSched.Text = "Input Device Listening Schedule";
            this.btnListenSched.UseVisualStyleBackColor = false;
            this.btnListenSched.Click += new System.EventHandler(this.btnListenSched_Click);
            // 
            // btnXmitSched
            // 
            this.btnXmitSched.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnXmitSched.BackColor = System.Drawing.Color.Cyan;
            this.btnXmitSched.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnXmitSched.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnXmitSched.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnXmitSched.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnXmitSched.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnXmitSched.Location = new System.Drawing.Point(527, 120);
            this.btnXmitSched.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.btnXmitSched.Name = "btnXmitSched";
            this.btnXmitSched.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnXmitSched.Size = new System.Drawing.Size(265, 55);
            this.btnXmitSched.TabIndex = 136;
            this.btnXmitSched.Text = "Data Output Transmit Schedule";
            this.btnXmitSched.UseVisualStyleBackColor = false;
            this.btnXmitSched.Click += new System.EventHandler(this.btnXmitSched_Click);
            // 
            // frmRDPConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(804, 371);
            this.Controls.Add(this.btnXmitSched);
            this.Controls.Add(this.btnListenSched);
            this.Controls.Add(this.btnStartStopClockRd);
            this.Controls.Add(this.lblCurrTime);
            this.Controls.Add(this.lblNewMinCountDown);
            this.Controls.Add(this.lblWaitingForNewMin);
            this.Controls.Add(this.btnGetNewSerNo);
            this.Controls.Add(this.btnViewData);
            this.Controls.Add(this.txtBxSerPrefix);
            this.Controls.Add(this.lblCurrDate);
            this.Controls.Add(this.lblCurrDateTimeLbl);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.btnGet);
            this.Controls.Add(this.lblFirmwareVer);
            this.Controls.Add(this.txtSerNum);
            this.Controls.Add(this.lblRecSerNum);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtSite);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.lblDateRetrievallbl);
            this.Controls.Add(this.btnSetClock);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Yellow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRDPConfig";
            this.Text = "Remote Data Platform: GALVEFEN RDP1000 - Edit  Configuration";
            this.Load += new System.EventHandler(this.frmRDPConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button btnSetClock;
        public System.Windows.Forms.Label lblDateRetrievallbl;
        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.TextBox txtSite;
        public System.Windows.Forms.Button btnSend;
        public System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblRecSerNum;
        private System.Windows.Forms.Label lblFirmwareVer;
        public System.Windows.Forms.Button btnGet;
        public System.Windows.Forms.Label lblTime;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label lblDate;
        public System.Windows.Forms.TextBox txtSerNum;
        public System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblCurrDate;
        private System.Windows.Forms.Label lblCurrDateTimeLbl;
        public System.Windows.Forms.TextBox txtBxSerPrefix;
        private System.Windows.Forms.Button btnViewData;
        private System.Windows.Forms.Button btnGetNewSerNo;
        public System.Windows.Forms.Label lblNewMinCountDown;
        public System.Windows.Forms.Label lblWaitingForNewMin;
        private System.Windows.Forms.Label lblCurrTime;
        private System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.Button btnStartStopClockRd;
        public System.Windows.Forms.Button btnListenSched;
        public System.Windows.Forms.Button btnXmitSched;
    }
}
