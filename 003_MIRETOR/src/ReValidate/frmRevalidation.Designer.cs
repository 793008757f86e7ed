namespace ReValidate
{
    partial class frmRevalidation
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRevalidation));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grdSegment = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.grpTicketedSegment = new System.Windows.Forms.GroupBox();
            this.grdRevalidate = new System.Windows.Forms.DataGridView();
            this.select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnRevalidate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.txtPaxType = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtTktIssue = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnShow = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbTicket = new System.Windows.Forms.ComboBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lblImageMessage = new System.Windows.Forms.Label();
            this.SOLSARIALogo = new System.Windows.Forms.PictureBox();
            this.agencyLogo = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSegment)).BeginInit();
            this.grpTicketedSegment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRevalidate)).BeginInit();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SOLSARIALogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.agencyLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.grpTicketedSegment);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnRevalidate);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.txtPaxType);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtTktIssue);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnShow);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cmbTicket);
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 61);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1195, 612);
            this.panel1.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdSegment);
            this.groupBox1.Location = new System.Drawing.Point(0, 257);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1192, 190);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Itinerary Segments";
            // 
            // grdSegment
            // 
            this.grdSegment.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.grdSegment.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdSegment.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.grdSegment.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdSegment.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grdSegment.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdSegment.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdSegment.DefaultCellStyle = dataGridViewCellStyle3;
            this.grdSegment.Location = new System.Drawing.Point(18, 19);
            this.grdSegment.MultiSelect = false;
            this.grdSegment.Name = "grdSegment";
            this.grdSegment.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdSegment.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.grdSegment.RowHeadersVisible = false;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.grdSegment.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.grdSegment.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdSegment.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            // Mono does not size rows to the 12 pt cell font and draws no text in a shorter row;
            // .NET sizes the displayed rows to their content itself.
            this.grdSegment.RowTemplate.Height = 24;
            this.grdSegment.Size = new System.Drawing.Size(1168, 149);
            this.grdSegment.TabIndex = 11;
            this.grdSegment.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdSegment_CellClick);
            this.grdSegment.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdSegment_CellContentClick);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "Column1";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.ReadOnly = true;
            // 
            // grpTicketedSegment
            // 
            this.grpTicketedSegment.Controls.Add(this.grdRevalidate);
            this.grpTicketedSegment.Location = new System.Drawing.Point(0, 96);
            this.grpTicketedSegment.Name = "grpTicketedSegment";
            this.grpTicketedSegment.Size = new System.Drawing.Size(1192, 155);
            this.grpTicketedSegment.TabIndex = 11;
            this.grpTicketedSegment.TabStop = false;
            this.grpTicketedSegment.Text = "Ticket Details";
            // 
            // grdRevalidate
            // 
            this.grdRevalidate.AllowUserToDeleteRows = false;
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.grdRevalidate.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.grdRevalidate.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.grdRevalidate.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdRevalidate.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.grdRevalidate.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdRevalidate.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.select});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdRevalidate.DefaultCellStyle = dataGridViewCellStyle8;
            this.grdRevalidate.Location = new System.Drawing.Point(17, 19);
            this.grdRevalidate.MultiSelect = false;
            this.grdRevalidate.Name = "grdRevalidate";
            this.grdRevalidate.ReadOnly = true;
            this.grdRevalidate.RowHeadersVisible = false;
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            this.grdRevalidate.RowsDefaultCellStyle = dataGridViewCellStyle9;
            this.grdRevalidate.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdRevalidate.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            this.grdRevalidate.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.grdRevalidate.RowTemplate.Height = 24;
            this.grdRevalidate.Size = new System.Drawing.Size(1169, 130);
            this.grdRevalidate.TabIndex = 8;
            this.grdRevalidate.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdRevalidate_CellContentClick);
            this.grdRevalidate.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdRevalidate_CellValueChanged);
            this.grdRevalidate.CurrentCellDirtyStateChanged += new System.EventHandler(this.grdRevalidate_CurrentCellDirtyStateChanged);
            // 
            // select
            // 
            this.select.HeaderText = "Column1";
            this.select.Name = "select";
            this.select.ReadOnly = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.BackgroundImage")));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(942, 47);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(119, 30);
            this.btnRefresh.TabIndex = 5;
            this.btnRefresh.Text = "Re&fresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnRevalidate
            // 
            this.btnRevalidate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRevalidate.BackgroundImage")));
            this.btnRevalidate.Enabled = false;
            this.btnRevalidate.ForeColor = System.Drawing.Color.White;
            this.btnRevalidate.Location = new System.Drawing.Point(1067, 12);
            this.btnRevalidate.Name = "btnRevalidate";
            this.btnRevalidate.Size = new System.Drawing.Size(119, 30);
            this.btnRevalidate.TabIndex = 4;
            this.btnRevalidate.Text = "&Revalidate";
            this.btnRevalidate.UseVisualStyleBackColor = true;
            this.btnRevalidate.Click += new System.EventHandler(this.btnRevalidate_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(1067, 47);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(119, 30);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtPaxType
            // 
            this.txtPaxType.Enabled = false;
            this.txtPaxType.Location = new System.Drawing.Point(342, 50);
            this.txtPaxType.MaxLength = 8;
            this.txtPaxType.Name = "txtPaxType";
            this.txtPaxType.Size = new System.Drawing.Size(126, 26);
            this.txtPaxType.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label3.Location = new System.Drawing.Point(267, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 20);
            this.label3.TabIndex = 9;
            this.label3.Text = "PaxType";
            // 
            // txtTktIssue
            // 
            this.txtTktIssue.Enabled = false;
            this.txtTktIssue.Location = new System.Drawing.Point(158, 50);
            this.txtTktIssue.MaxLength = 8;
            this.txtTktIssue.Name = "txtTktIssue";
            this.txtTktIssue.Size = new System.Drawing.Size(103, 26);
            this.txtTktIssue.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label2.Location = new System.Drawing.Point(19, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "Ticket Issue Date";
            // 
            // btnShow
            // 
            this.btnShow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnShow.BackgroundImage")));
            this.btnShow.ForeColor = System.Drawing.Color.White;
            this.btnShow.Location = new System.Drawing.Point(942, 12);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(119, 30);
            this.btnShow.TabIndex = 3;
            this.btnShow.Text = "&Show";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(19, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "Ticket";
            // 
            // cmbTicket
            // 
            this.cmbTicket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTicket.FormattingEnabled = true;
            this.cmbTicket.Location = new System.Drawing.Point(158, 13);
            this.cmbTicket.Name = "cmbTicket";
            this.cmbTicket.Size = new System.Drawing.Size(310, 28);
            this.cmbTicket.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel8.Controls.Add(this.lblImageMessage);
            this.panel8.Controls.Add(this.SOLSARIALogo);
            this.panel8.Controls.Add(this.agencyLogo);
            this.panel8.Location = new System.Drawing.Point(-1, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1199, 59);
            this.panel8.TabIndex = 29;
            // 
            // lblImageMessage
            // 
            this.lblImageMessage.AutoSize = true;
            this.lblImageMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblImageMessage.ForeColor = System.Drawing.Color.Black;
            this.lblImageMessage.Location = new System.Drawing.Point(259, 19);
            this.lblImageMessage.Name = "lblImageMessage";
            this.lblImageMessage.Size = new System.Drawing.Size(31, 13);
            this.lblImageMessage.TabIndex = 29;
            this.lblImageMessage.Text = "keep";
            this.lblImageMessage.Visible = false;
            // 
            // SOLSARIALogo
            // 
            this.SOLSARIALogo.BackColor = System.Drawing.Color.Transparent;
            this.SOLSARIALogo.Image = ((System.Drawing.Image)(resources.GetObject("SOLSARIALogo.Image")));
            this.SOLSARIALogo.Location = new System.Drawing.Point(1093, 2);
            this.SOLSARIALogo.Name = "SOLSARIALogo";
            this.SOLSARIALogo.Size = new System.Drawing.Size(103, 53);
            this.SOLSARIALogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.SOLSARIALogo.TabIndex = 4;
            this.SOLSARIALogo.TabStop = false;
            // 
            // agencyLogo
            // 
            this.agencyLogo.BackColor = System.Drawing.Color.Transparent;
            this.agencyLogo.Image = ((System.Drawing.Image)(resources.GetObject("agencyLogo.Image")));
            this.agencyLogo.Location = new System.Drawing.Point(5, 3);
            this.agencyLogo.Name = "agencyLogo";
            this.agencyLogo.Size = new System.Drawing.Size(103, 53);
            this.agencyLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.agencyLogo.TabIndex = 3;
            this.agencyLogo.TabStop = false;
            // 
            // frmRevalidation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1198, 676);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmRevalidation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Revalidation";
            this.Load += new System.EventHandler(this.frmRevalidation_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSegment)).EndInit();
            this.grpTicketedSegment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdRevalidate)).EndInit();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SOLSARIALogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.agencyLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
