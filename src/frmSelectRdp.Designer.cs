using System;

namespace GALVEFEN.RDP
{


    public partial class frmSelectRdp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectRdp));

            this.lblReceiver = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpBoxUSB = new System.Windows.Forms.GroupBox();
            this.comboBox_Device = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.grpBoxUSB.SuspendLayout();
            this.SuspendLayout();



            this.lblReceiver.ForeColor = System.Drawing.Color.Yellow;
            this.lblReceiver.Location = new System.Drawing.Point(23, 32);
            this.lblReceiver.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblReceiver.Name = "lblReceiver";
            this.lblReceiver.Size = new System.Drawing.Size(250, 23);
            this.lblReceiver.TabIndex = 1;
            this.lblReceiver.Text = "RDP1000  Serial Number:";
            // 
            // cmdOk
            // 
            this.cmdOk.BackColor = System.Drawing.Color.Lime;
            this.cmdOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdOk.Location = new System.Drawing.Point(24, 151);
            this.cmdOk.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(125, 55);
            this.cmdOk.TabIndex = 2;
            this.cmdOk.Text = "&OK";
            this.cmdOk.UseVisualStyleBackColor = false;
            this.cmdOk.Click += new System.EventHandler(this.btnCmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = System.Drawing.Color.Red;
            this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdCancel.Location = new System.Drawing.Point(203, 151);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(125, 55);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "&Skip";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.btnCmdCancel_Click);
            // 
            // grpBoxUSB
            // 
            this.grpBoxUSB.Controls.Add(this.comboBox_Device);
            this.grpBoxUSB.Controls.Add(this.lblReceiver);
            this.grpBoxUSB.ForeColor = System.Drawing.Color.Orange;
            this.grpBoxUSB.Location = new System.Drawing.Point(24, 25);
            this.grpBoxUSB.Name = "grpBoxUSB";
            this.grpBoxUSB.Size = new System.Drawing.Size(304, 106);
            this.grpBoxUSB.TabIndex = 8;
            this.grpBoxUSB.TabStop = false;
            this.grpBoxUSB.Text = "USB ";
            // 
            // comboBox_Device
            // 
            this.comboBox_Device.BackColor = System.Drawing.Color.Black;
            this.comboBox_Device.ForeColor = System.Drawing.Color.Lime;
            this.comboBox_Device.FormattingEnabled = true;
            this.comboBox_Device.Location = new System.Drawing.Point(27, 59);
            this.comboBox_Device.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.comboBox_Device.Name = "comboBox_Device";
            this.comboBox_Device.Size = new System.Drawing.Size(246, 27);
            this.comboBox_Device.TabIndex = 3;
            this.comboBox_Device.Text = "None Available";
            this.comboBox_Device.SelectedIndexChanged += new System.EventHandler(this.comboBox_Device_SelectedIndexChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmSelectRdp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(360, 218);
            this.Controls.Add(this.grpBoxUSB);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectRdp";
            this.Text = "GALVEFEN RDP1000 - Select Device";
            this.Load += new System.EventHandler(this.SelectScreen_Load);
            this.grpBoxUSB.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblReceiver;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.GroupBox grpBoxUSB;
        private System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.ComboBox comboBox_Device;
    }
}
