namespace MIRETOR.Refund
{
    partial class frmRefundTicketSector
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRefundTicketSector));
            this.grdSector = new System.Windows.Forms.DataGridView();
            this.panImageLogos = new System.Windows.Forms.Panel();
            this.SOLSARIALogo = new System.Windows.Forms.PictureBox();
            this.lblImageMessage = new System.Windows.Forms.Label();
            this.agencyLogo = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpOCardDetail = new System.Windows.Forms.GroupBox();
            this.txtOrgCCExp = new System.Windows.Forms.TextBox();
            this.dtpOrgFopExp = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.txtOrgFopCardNo = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtOrgFopCCCode = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grdSector)).BeginInit();
            this.panImageLogos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SOLSARIALogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.agencyLogo)).BeginInit();
            this.grpOCardDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdSector
            // 
            this.grdSector.AllowUserToAddRows = false;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.grdSector.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdSector.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.grdSector.BackgroundColor = System.Drawing.Color.White;
            this.grdSector.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdSector.Location = new System.Drawing.Point(3, 76);
            this.grdSector.Name = "grdSector";
            this.grdSector.ReadOnly = true;
            this.grdSector.RowHeadersVisible = false;
            this.grdSector.Size = new System.Drawing.Size(703, 238);
            this.grdSector.TabIndex = 0;
            // 
            // panImageLogos
            // 
            this.panImageLogos.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panImageLogos.Controls.Add(this.SOLSARIALogo);
            this.panImageLogos.Controls.Add(this.lblImageMessage);
            this.panImageLogos.Controls.Add(this.agencyLogo);
            this.panImageLogos.Location = new System.Drawing.Point(0, 4);
            this.panImageLogos.Name = "panImageLogos";
            this.panImageLogos.Size = new System.Drawing.Size(706, 61);
            this.panImageLogos.TabIndex = 9;
            // 
            // SOLSARIALogo
            // 
            this.SOLSARIALogo.BackColor = System.Drawing.Color.Transparent;
            this.SOLSARIALogo.Image = ((System.Drawing.Image)(resources.GetObject("SOLSARIALogo.Image")));
            this.SOLSARIALogo.Location = new System.Drawing.Point(600, 4);
            this.SOLSARIALogo.Name = "SOLSARIALogo";
            this.SOLSARIALogo.Size = new System.Drawing.Size(103, 53);
            this.SOLSARIALogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.SOLSARIALogo.TabIndex = 33;
            this.SOLSARIALogo.TabStop = false;
            // 
            // lblImageMessage
            // 
            this.lblImageMessage.AutoSize = true;
            this.lblImageMessage.Location = new System.Drawing.Point(396, 28);
            this.lblImageMessage.Name = "lblImageMessage";
            this.lblImageMessage.Size = new System.Drawing.Size(50, 13);
            this.lblImageMessage.TabIndex = 7;
            this.lblImageMessage.Text = "Message";
            this.lblImageMessage.Visible = false;
            // 
            // agencyLogo
            // 
            this.agencyLogo.BackColor = System.Drawing.Color.Transparent;
            this.agencyLogo.Image = ((System.Drawing.Image)(resources.GetObject("agencyLogo.Image")));
            this.agencyLogo.Location = new System.Drawing.Point(5, 3);
            this.agencyLogo.Name = "agencyLogo";
            this.agencyLogo.Size = new System.Drawing.Size(372, 55);
            this.agencyLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.agencyLogo.TabIndex = 6;
            this.agencyLogo.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(608, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 30);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpOCardDetail
            // 
            this.grpOCardDetail.Controls.Add(this.txtOrgCCExp);
            this.grpOCardDetail.Controls.Add(this.dtpOrgFopExp);
            this.grpOCardDetail.Controls.Add(this.label5);
            this.grpOCardDetail.Controls.Add(this.txtOrgFopCardNo);
            this.grpOCardDetail.Controls.Add(this.label6);
            this.grpOCardDetail.Controls.Add(this.txtOrgFopCCCode);
            this.grpOCardDetail.Controls.Add(this.label7);
            this.grpOCardDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.grpOCardDetail.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.grpOCardDetail.Location = new System.Drawing.Point(12, 356);
            this.grpOCardDetail.Name = "grpOCardDetail";
            this.grpOCardDetail.Size = new System.Drawing.Size(647, 51);
            this.grpOCardDetail.TabIndex = 37;
            this.grpOCardDetail.TabStop = false;
            this.grpOCardDetail.Text = "Orignal Card Details";
            // 
            // txtOrgCCExp
            // 
            this.txtOrgCCExp.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtOrgCCExp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtOrgCCExp.Location = new System.Drawing.Point(562, 19);
            this.txtOrgCCExp.MaxLength = 4;
            this.txtOrgCCExp.Name = "txtOrgCCExp";
            this.txtOrgCCExp.Size = new System.Drawing.Size(77, 22);
            this.txtOrgCCExp.TabIndex = 52;
            // 
            // dtpOrgFopExp
            // 
            this.dtpOrgFopExp.Checked = false;
            this.dtpOrgFopExp.CustomFormat = "MMyy";
            this.dtpOrgFopExp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpOrgFopExp.Location = new System.Drawing.Point(470, 20);
            this.dtpOrgFopExp.MinDate = new System.DateTime(2018, 11, 23, 0, 0, 0, 0);
            this.dtpOrgFopExp.Name = "dtpOrgFopExp";
            this.dtpOrgFopExp.ShowCheckBox = true;
            this.dtpOrgFopExp.Size = new System.Drawing.Size(77, 26);
            this.dtpOrgFopExp.TabIndex = 37;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(407, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 20);
            this.label5.TabIndex = 14;
            this.label5.Text = "Expiry";
            // 
            // txtOrgFopCardNo
            // 
            this.txtOrgFopCardNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtOrgFopCardNo.Location = new System.Drawing.Point(273, 19);
            this.txtOrgFopCardNo.MaxLength = 19;
            this.txtOrgFopCardNo.Name = "txtOrgFopCardNo";
            this.txtOrgFopCardNo.Size = new System.Drawing.Size(128, 22);
            this.txtOrgFopCardNo.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(188, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 20);
            this.label6.TabIndex = 12;
            this.label6.Text = "Card No.";
            // 
            // txtOrgFopCCCode
            // 
            this.txtOrgFopCCCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtOrgFopCCCode.Location = new System.Drawing.Point(93, 20);
            this.txtOrgFopCCCode.MaxLength = 2;
            this.txtOrgFopCCCode.Name = "txtOrgFopCCCode";
            this.txtOrgFopCCCode.Size = new System.Drawing.Size(30, 22);
            this.txtOrgFopCCCode.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 20);
            this.label7.TabIndex = 10;
            this.label7.Text = "CC Code";
            // 
            // frmRefundTicketSector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(708, 480);
            this.Controls.Add(this.grpOCardDetail);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panImageLogos);
            this.Controls.Add(this.grdSector);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmRefundTicketSector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TicketSector";
            ((System.ComponentModel.ISupportInitialize)(this.grdSector)).EndInit();
            this.panImageLogos.ResumeLayout(false);
            this.panImageLogos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SOLSARIALogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.agencyLogo)).EndInit();
            this.grpOCardDetail.ResumeLayout(false);
            this.grpOCardDetail.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView grdSector;
        private System.Windows.Forms.Panel panImageLogos;
        private System.Windows.Forms.PictureBox agencyLogo;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblImageMessage;
        private System.Windows.Forms.PictureBox SOLSARIALogo;
        private System.Windows.Forms.GroupBox grpOCardDetail;
        private System.Windows.Forms.TextBox txtOrgCCExp;
        private System.Windows.Forms.DateTimePicker dtpOrgFopExp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtOrgFopCardNo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtOrgFopCCCode;
        private System.Windows.Forms.Label label7;
    }
}
