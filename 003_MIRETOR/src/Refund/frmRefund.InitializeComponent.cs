/*
 * Builds the refund form's Main and Remark tabs, tax grids and inputs, and wires their event
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;




namespace Refund
{
    public partial class frmRefund : Form
    {
        /// <summary>
        /// Layout stays suspended until every child is configured, then resumes once.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Refund.frmRefund));
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle27 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle28 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle29 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle30 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle31 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle32 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle33 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle34 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle35 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle36 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            this.cmbTktNo = new System.Windows.Forms.ComboBox();
            this.lblListTicket = new System.Windows.Forms.Label();
            this.txtPaxName = new System.Windows.Forms.TextBox();
            this.lblPaxName = new System.Windows.Forms.Label();
            this.dtpIssueDate = new System.Windows.Forms.DateTimePicker();
            this.lblIssueDate = new System.Windows.Forms.Label();
            this.lblTicketPCC = new System.Windows.Forms.Label();
            this.txtTktPCC = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            this.tabRefund = new System.Windows.Forms.TabControl();
            this.tbMain = new System.Windows.Forms.TabPage();
            this.btnFullRefund = new System.Windows.Forms.Button();
            this.btnTicketImage = new System.Windows.Forms.Button();
            this.btnCANRefund = new System.Windows.Forms.Button();
            this.lblRefundRemark = new System.Windows.Forms.Label();
            this.btnFareRule = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.grpNext = new System.Windows.Forms.GroupBox();
            this.btnNextSubmit = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.grdPFC = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chkMIRtextDI = new System.Windows.Forms.CheckBox();
            this.txtAlAuth = new System.Windows.Forms.TextBox();
            this.lblAuthority = new System.Windows.Forms.Label();
            this.grpConti = new System.Windows.Forms.GroupBox();
            this.grpOCardDetail = new System.Windows.Forms.GroupBox();
            this.dtpCardExp = new System.Windows.Forms.DateTimePicker();
            this.lblCardExp = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.lblCardNo = new System.Windows.Forms.Label();
            this.txtCCCode = new System.Windows.Forms.TextBox();
            this.lblCCCode = new System.Windows.Forms.Label();
            this.lblGSTPercent = new System.Windows.Forms.Label();
            this.cmbGSTPercent = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblAdd3 = new System.Windows.Forms.Label();
            this.lblGSTonRAF = new System.Windows.Forms.Label();
            this.txtGSTonRAF = new System.Windows.Forms.TextBox();
            this.lblEqual = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.txtCancellationRAF = new System.Windows.Forms.TextBox();
            this.txtCancellationServiceCharge = new System.Windows.Forms.TextBox();
            this.txtCancellationFee = new System.Windows.Forms.TextBox();
            this.lblRAF = new System.Windows.Forms.Label();
            this.lblGST = new System.Windows.Forms.Label();
            this.lblCancelFee = new System.Windows.Forms.Label();
            this.lblCancelCharge = new System.Windows.Forms.Label();
            this.txtCacelChrgs = new System.Windows.Forms.TextBox();
            this.txtTaxAmount = new System.Windows.Forms.TextBox();
            this.lblTaxAmt = new System.Windows.Forms.Label();
            this.btnConti2 = new System.Windows.Forms.Button();
            this.chkUnUsedTax = new System.Windows.Forms.CheckBox();
            this.txtCommision = new System.Windows.Forms.MaskedTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtBalCash = new System.Windows.Forms.TextBox();
            this.txtBalCC = new System.Windows.Forms.TextBox();
            this.lblBal = new System.Windows.Forms.Label();
            this.txtUsedCash = new System.Windows.Forms.TextBox();
            this.lblUsed = new System.Windows.Forms.Label();
            this.txtUsedCC = new System.Windows.Forms.TextBox();
            this.txtPaidCash = new System.Windows.Forms.TextBox();
            this.lblCash = new System.Windows.Forms.Label();
            this.lblCC = new System.Windows.Forms.Label();
            this.lblPaid = new System.Windows.Forms.Label();
            this.txtPaidCC = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdoInt = new System.Windows.Forms.RadioButton();
            this.rdoDom = new System.Windows.Forms.RadioButton();
            this.lblFOP = new System.Windows.Forms.Label();
            this.txtFOP = new System.Windows.Forms.TextBox();
            this.lblCommision = new System.Windows.Forms.Label();
            this.grpStart = new System.Windows.Forms.GroupBox();
            this.lblAccountCode = new System.Windows.Forms.Label();
            this.txtAccountCode = new System.Windows.Forms.TextBox();
            this.txtTktNo = new System.Windows.Forms.TextBox();
            this.lblTicketNo = new System.Windows.Forms.Label();
            this.txtTktDate = new System.Windows.Forms.TextBox();
            this.grpConti2 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.grdZptaxcity = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnNext1 = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtTaxtotal = new System.Windows.Forms.TextBox();
            this.lblTotal = new System.Windows.Forms.Label();
            this.grdTktTax = new System.Windows.Forms.DataGridView();
            this.clmTaxType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbRemark = new System.Windows.Forms.TabPage();
            this.btnRemarkRefund = new System.Windows.Forms.Button();
            this.grpMIR = new System.Windows.Forms.GroupBox();
            this.lblMir9 = new System.Windows.Forms.Label();
            this.lblMir10 = new System.Windows.Forms.Label();
            this.lblMir11 = new System.Windows.Forms.Label();
            this.lblMir12 = new System.Windows.Forms.Label();
            this.lblMir5 = new System.Windows.Forms.Label();
            this.lblMir6 = new System.Windows.Forms.Label();
            this.lblMir7 = new System.Windows.Forms.Label();
            this.lblMir8 = new System.Windows.Forms.Label();
            this.lblMir4 = new System.Windows.Forms.Label();
            this.txtMIR12 = new System.Windows.Forms.TextBox();
            this.txtMIR11 = new System.Windows.Forms.TextBox();
            this.txtMIR10 = new System.Windows.Forms.TextBox();
            this.txtMIR9 = new System.Windows.Forms.TextBox();
            this.txtMIR8 = new System.Windows.Forms.TextBox();
            this.txtMIR7 = new System.Windows.Forms.TextBox();
            this.txtMIR6 = new System.Windows.Forms.TextBox();
            this.txtMIR5 = new System.Windows.Forms.TextBox();
            this.txtMIR4 = new System.Windows.Forms.TextBox();
            this.txtMIR3 = new System.Windows.Forms.TextBox();
            this.txtMIR2 = new System.Windows.Forms.TextBox();
            this.lblMir1 = new System.Windows.Forms.Label();
            this.lblMir3 = new System.Windows.Forms.Label();
            this.lblMir2 = new System.Windows.Forms.Label();
            this.txtMIR1 = new System.Windows.Forms.TextBox();
            this.grpRemark = new System.Windows.Forms.GroupBox();
            this.lblRemark1 = new System.Windows.Forms.Label();
            this.lblRemark3 = new System.Windows.Forms.Label();
            this.lblRemark2 = new System.Windows.Forms.Label();
            this.txtRemark3 = new System.Windows.Forms.TextBox();
            this.txtRemark2 = new System.Windows.Forms.TextBox();
            this.txtRemark1 = new System.Windows.Forms.TextBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lblImageMessage = new System.Windows.Forms.Label();
            this.SOLSARIALogo = new System.Windows.Forms.PictureBox();
            this.agencyLogo = new System.Windows.Forms.PictureBox();
            this.tabRefund.SuspendLayout();
            this.tbMain.SuspendLayout();
            this.grpNext.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPFC)).BeginInit();
            this.grpConti.SuspendLayout();
            this.grpOCardDetail.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grpStart.SuspendLayout();
            this.grpConti2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdZptaxcity)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTktTax)).BeginInit();
            this.tbRemark.SuspendLayout();
            this.grpMIR.SuspendLayout();
            this.grpRemark.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SOLSARIALogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.agencyLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbTktNo
            // 
            this.cmbTktNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.cmbTktNo.FormattingEnabled = true;
            this.cmbTktNo.Location = new System.Drawing.Point(157, 17);
            this.cmbTktNo.Name = "cmbTktNo";
            this.cmbTktNo.Size = new System.Drawing.Size(217, 28);
            this.cmbTktNo.TabIndex = 0;
            this.cmbTktNo.SelectedIndexChanged += new System.EventHandler(this.cmbTktNo_SelectedIndexChanged);
            this.cmbTktNo.Leave += new System.EventHandler(this.cmbTktNo_Leave);
            this.cmbTktNo.Validated += new System.EventHandler(this.cmbTktNo_Validated);
            // 
            // lblListTicket
            // 
            this.lblListTicket.AutoSize = true;
            this.lblListTicket.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblListTicket.ForeColor = System.Drawing.Color.Black;
            this.lblListTicket.Location = new System.Drawing.Point(25, 20);
            this.lblListTicket.Name = "lblListTicket";
            this.lblListTicket.Size = new System.Drawing.Size(126, 20);
            this.lblListTicket.TabIndex = 1;
            this.lblListTicket.Text = "List of Ticket No.";
            // 
            // txtPaxName
            // 
            this.txtPaxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtPaxName.Location = new System.Drawing.Point(549, 17);
            this.txtPaxName.Name = "txtPaxName";
            this.txtPaxName.Size = new System.Drawing.Size(217, 26);
            this.txtPaxName.TabIndex = 1;
            // 
            // lblPaxName
            // 
            this.lblPaxName.AutoSize = true;
            this.lblPaxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblPaxName.Location = new System.Drawing.Point(421, 20);
            this.lblPaxName.Name = "lblPaxName";
            this.lblPaxName.Size = new System.Drawing.Size(81, 20);
            this.lblPaxName.TabIndex = 3;
            this.lblPaxName.Text = "Pax Name";
            // 
            // dtpIssueDate
            // 
            this.dtpIssueDate.Checked = false;
            this.dtpIssueDate.CustomFormat = "dd-MMM-yyyy";
            this.dtpIssueDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.dtpIssueDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpIssueDate.Location = new System.Drawing.Point(354, 80);
            this.dtpIssueDate.Name = "dtpIssueDate";
            this.dtpIssueDate.Size = new System.Drawing.Size(20, 26);
            this.dtpIssueDate.TabIndex = 5;
            this.dtpIssueDate.ValueChanged += new System.EventHandler(this.dtpIssueDate_ValueChanged);
            // 
            // lblIssueDate
            // 
            this.lblIssueDate.AutoSize = true;
            this.lblIssueDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblIssueDate.Location = new System.Drawing.Point(25, 80);
            this.lblIssueDate.Name = "lblIssueDate";
            this.lblIssueDate.Size = new System.Drawing.Size(87, 20);
            this.lblIssueDate.TabIndex = 6;
            this.lblIssueDate.Text = "Issue Date";
            // 
            // lblTicketPCC
            // 
            this.lblTicketPCC.AutoSize = true;
            this.lblTicketPCC.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblTicketPCC.Location = new System.Drawing.Point(421, 49);
            this.lblTicketPCC.Name = "lblTicketPCC";
            this.lblTicketPCC.Size = new System.Drawing.Size(108, 20);
            this.lblTicketPCC.TabIndex = 8;
            this.lblTicketPCC.Text = "Ticketing PCC";
            // 
            // txtTktPCC
            // 
            this.txtTktPCC.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtTktPCC.Location = new System.Drawing.Point(549, 49);
            this.txtTktPCC.MaxLength = 4;
            this.txtTktPCC.Name = "txtTktPCC";
            this.txtTktPCC.Size = new System.Drawing.Size(217, 26);
            this.txtTktPCC.TabIndex = 3;
            // 
            // btnReset
            // 
            this.btnReset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReset.BackgroundImage")));
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Location = new System.Drawing.Point(1073, 6);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(105, 30);
            this.btnReset.TabIndex = 0;
            this.btnReset.Text = "&Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnContinue.BackgroundImage")));
            this.btnContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnContinue.ForeColor = System.Drawing.Color.White;
            this.btnContinue.Location = new System.Drawing.Point(1073, 76);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(105, 30);
            this.btnContinue.TabIndex = 6;
            this.btnContinue.Text = "&Continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // tabRefund
            // 
            this.tabRefund.Controls.Add(this.tbMain);
            this.tabRefund.Controls.Add(this.tbRemark);
            this.tabRefund.Location = new System.Drawing.Point(-1, 66);
            this.tabRefund.Name = "tabRefund";
            this.tabRefund.SelectedIndex = 0;
            this.tabRefund.Size = new System.Drawing.Size(1199, 615);
            this.tabRefund.TabIndex = 11;
            // 
            // tbMain
            // 
            this.tbMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbMain.BackgroundImage")));
            this.tbMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tbMain.Controls.Add(this.btnFullRefund);
            this.tbMain.Controls.Add(this.btnTicketImage);
            this.tbMain.Controls.Add(this.btnCANRefund);
            this.tbMain.Controls.Add(this.lblRefundRemark);
            this.tbMain.Controls.Add(this.btnFareRule);
            this.tbMain.Controls.Add(this.lblMsg);
            this.tbMain.Controls.Add(this.grpNext);
            this.tbMain.Controls.Add(this.grpConti);
            this.tbMain.Controls.Add(this.grpStart);
            this.tbMain.Controls.Add(this.grpConti2);
            this.tbMain.Controls.Add(this.btnContinue);
            this.tbMain.Controls.Add(this.btnReset);
            this.tbMain.Location = new System.Drawing.Point(4, 22);
            this.tbMain.Name = "tbMain";
            this.tbMain.Padding = new System.Windows.Forms.Padding(3);
            this.tbMain.Size = new System.Drawing.Size(1191, 589);
            this.tbMain.TabIndex = 0;
            this.tbMain.Text = "Main";
            this.tbMain.UseVisualStyleBackColor = true;
            // 
            // btnFullRefund
            // 
            this.btnFullRefund.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFullRefund.BackgroundImage")));
            this.btnFullRefund.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnFullRefund.ForeColor = System.Drawing.Color.White;
            this.btnFullRefund.Location = new System.Drawing.Point(1073, 148);
            this.btnFullRefund.Name = "btnFullRefund";
            this.btnFullRefund.Size = new System.Drawing.Size(105, 30);
            this.btnFullRefund.TabIndex = 41;
            this.btnFullRefund.Text = "&FullRefund";
            this.btnFullRefund.UseVisualStyleBackColor = true;
            this.btnFullRefund.Click += new System.EventHandler(this.btnFullRefund_Click);
            // 
            // btnTicketImage
            // 
            this.btnTicketImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTicketImage.BackgroundImage")));
            this.btnTicketImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnTicketImage.ForeColor = System.Drawing.Color.White;
            this.btnTicketImage.Location = new System.Drawing.Point(1073, 112);
            this.btnTicketImage.Name = "btnTicketImage";
            this.btnTicketImage.Size = new System.Drawing.Size(105, 30);
            this.btnTicketImage.TabIndex = 40;
            this.btnTicketImage.Text = "&TicketImage";
            this.btnTicketImage.UseVisualStyleBackColor = true;
            this.btnTicketImage.Click += new System.EventHandler(this.btnTicketImage_Click);
            // 
            // btnCANRefund
            // 
            this.btnCANRefund.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCANRefund.BackgroundImage")));
            this.btnCANRefund.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnCANRefund.ForeColor = System.Drawing.Color.White;
            this.btnCANRefund.Location = new System.Drawing.Point(1073, 41);
            this.btnCANRefund.Name = "btnCANRefund";
            this.btnCANRefund.Size = new System.Drawing.Size(105, 30);
            this.btnCANRefund.TabIndex = 39;
            this.btnCANRefund.Text = "C&ancel Refund";
            this.btnCANRefund.UseVisualStyleBackColor = true;
            this.btnCANRefund.Click += new System.EventHandler(this.btnCANRefund_Click);
            // 
            // lblRefundRemark
            // 
            this.lblRefundRemark.AutoSize = true;
            this.lblRefundRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblRefundRemark.ForeColor = System.Drawing.Color.White;
            this.lblRefundRemark.Location = new System.Drawing.Point(17, 497);
            this.lblRefundRemark.Name = "lblRefundRemark";
            this.lblRefundRemark.Size = new System.Drawing.Size(65, 16);
            this.lblRefundRemark.TabIndex = 38;
            this.lblRefundRemark.Text = "lblRefund";
            this.lblRefundRemark.Visible = false;
            // 
            // btnFareRule
            // 
            this.btnFareRule.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFareRule.BackgroundImage")));
            this.btnFareRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnFareRule.ForeColor = System.Drawing.Color.White;
            this.btnFareRule.Location = new System.Drawing.Point(1073, 184);
            this.btnFareRule.Name = "btnFareRule";
            this.btnFareRule.Size = new System.Drawing.Size(105, 30);
            this.btnFareRule.TabIndex = 17;
            this.btnFareRule.Text = "C&heck Fare Rule";
            this.btnFareRule.UseVisualStyleBackColor = true;
            this.btnFareRule.Click += new System.EventHandler(this.btnFareRule_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblMsg.ForeColor = System.Drawing.Color.White;
            this.lblMsg.Location = new System.Drawing.Point(16, 534);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(60, 20);
            this.lblMsg.TabIndex = 32;
            this.lblMsg.Text = "lblMsg";
            // 
            // grpNext
            // 
            this.grpNext.Controls.Add(this.btnNextSubmit);
            this.grpNext.Controls.Add(this.groupBox9);
            this.grpNext.Controls.Add(this.chkMIRtextDI);
            this.grpNext.Controls.Add(this.txtAlAuth);
            this.grpNext.Controls.Add(this.lblAuthority);
            this.grpNext.Location = new System.Drawing.Point(527, 297);
            this.grpNext.Name = "grpNext";
            this.grpNext.Size = new System.Drawing.Size(367, 235);
            this.grpNext.TabIndex = 31;
            this.grpNext.TabStop = false;
            // 
            // btnNextSubmit
            // 
            this.btnNextSubmit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNextSubmit.BackgroundImage")));
            this.btnNextSubmit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnNextSubmit.ForeColor = System.Drawing.Color.White;
            this.btnNextSubmit.Location = new System.Drawing.Point(256, 202);
            this.btnNextSubmit.Name = "btnNextSubmit";
            this.btnNextSubmit.Size = new System.Drawing.Size(105, 30);
            this.btnNextSubmit.TabIndex = 24;
            this.btnNextSubmit.Text = "R&efund";
            this.btnNextSubmit.UseVisualStyleBackColor = true;
            this.btnNextSubmit.Click += new System.EventHandler(this.btnNextSubmit_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.grdPFC);
            this.groupBox9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.groupBox9.ForeColor = System.Drawing.Color.Black;
            this.groupBox9.Location = new System.Drawing.Point(12, 42);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(253, 155);
            this.groupBox9.TabIndex = 14;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "PFC tax Cities Detail";
            // 
            // grdPFC
            // 
            this.grdPFC.AllowUserToDeleteRows = false;
            this.grdPFC.AllowUserToResizeColumns = false;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.grdPFC.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.grdPFC.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.grdPFC.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle25.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle25.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle25.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle25.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle25.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle25.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdPFC.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle25;
            this.grdPFC.ColumnHeadersHeight = 28;
            this.grdPFC.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle26.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle26.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle26.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle26.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle26.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle26.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdPFC.DefaultCellStyle = dataGridViewCellStyle26;
            this.grdPFC.Location = new System.Drawing.Point(6, 20);
            this.grdPFC.MultiSelect = false;
            this.grdPFC.Name = "grdPFC";
            this.grdPFC.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle27.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle27.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle27.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle27.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle27.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle27.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdPFC.RowHeadersDefaultCellStyle = dataGridViewCellStyle27;
            this.grdPFC.RowHeadersWidth = 50;
            dataGridViewCellStyle28.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle28.SelectionForeColor = System.Drawing.Color.Black;
            this.grdPFC.RowsDefaultCellStyle = dataGridViewCellStyle28;
            this.grdPFC.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdPFC.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            // Mono does not size rows to the 12 pt cell font and draws no text in a shorter row;
            // .NET sizes the displayed rows to their content itself.
            this.grdPFC.RowTemplate.Height = 24;
            this.grdPFC.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.grdPFC.Size = new System.Drawing.Size(242, 129);
            this.grdPFC.TabIndex = 22;
            this.grdPFC.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdPFC_CellContentClick);
            this.grdPFC.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.grdPFC_EditingControlShowing);
            this.grdPFC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grdPFC_KeyPress);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 20F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Citycode";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 2;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 80;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Amount";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 110;
            // 
            // chkMIRtextDI
            // 
            this.chkMIRtextDI.AutoSize = true;
            this.chkMIRtextDI.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.chkMIRtextDI.ForeColor = System.Drawing.Color.Black;
            this.chkMIRtextDI.Location = new System.Drawing.Point(12, 206);
            this.chkMIRtextDI.Name = "chkMIRtextDI";
            this.chkMIRtextDI.Size = new System.Drawing.Size(183, 24);
            this.chkMIRtextDI.TabIndex = 23;
            this.chkMIRtextDI.Text = "Remark & MIR Text(DI)";
            this.chkMIRtextDI.UseVisualStyleBackColor = true;
            this.chkMIRtextDI.CheckedChanged += new System.EventHandler(this.chkMIRtextDI_CheckedChanged);
            // 
            // txtAlAuth
            // 
            this.txtAlAuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtAlAuth.Location = new System.Drawing.Point(138, 13);
            this.txtAlAuth.MaxLength = 14;
            this.txtAlAuth.Name = "txtAlAuth";
            this.txtAlAuth.Size = new System.Drawing.Size(217, 26);
            this.txtAlAuth.TabIndex = 21;
            // 
            // lblAuthority
            // 
            this.lblAuthority.AutoSize = true;
            this.lblAuthority.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblAuthority.ForeColor = System.Drawing.Color.Black;
            this.lblAuthority.Location = new System.Drawing.Point(9, 16);
            this.lblAuthority.Name = "lblAuthority";
            this.lblAuthority.Size = new System.Drawing.Size(100, 20);
            this.lblAuthority.TabIndex = 12;
            this.lblAuthority.Text = "A/L Authority";
            // 
            // grpConti
            // 
            this.grpConti.Controls.Add(this.grpOCardDetail);
            this.grpConti.Controls.Add(this.lblGSTPercent);
            this.grpConti.Controls.Add(this.cmbGSTPercent);
            this.grpConti.Controls.Add(this.groupBox1);
            this.grpConti.Controls.Add(this.txtTaxAmount);
            this.grpConti.Controls.Add(this.lblTaxAmt);
            this.grpConti.Controls.Add(this.btnConti2);
            this.grpConti.Controls.Add(this.chkUnUsedTax);
            this.grpConti.Controls.Add(this.txtCommision);
            this.grpConti.Controls.Add(this.groupBox3);
            this.grpConti.Controls.Add(this.groupBox2);
            this.grpConti.Controls.Add(this.lblFOP);
            this.grpConti.Controls.Add(this.txtFOP);
            this.grpConti.Controls.Add(this.lblCommision);
            this.grpConti.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.grpConti.Location = new System.Drawing.Point(2, 118);
            this.grpConti.Name = "grpConti";
            this.grpConti.Size = new System.Drawing.Size(1055, 174);
            this.grpConti.TabIndex = 14;
            this.grpConti.TabStop = false;
            // 
            // grpOCardDetail
            // 
            this.grpOCardDetail.Controls.Add(this.dtpCardExp);
            this.grpOCardDetail.Controls.Add(this.lblCardExp);
            this.grpOCardDetail.Controls.Add(this.txtCardNo);
            this.grpOCardDetail.Controls.Add(this.lblCardNo);
            this.grpOCardDetail.Controls.Add(this.txtCCCode);
            this.grpOCardDetail.Controls.Add(this.lblCCCode);
            this.grpOCardDetail.Enabled = false;
            this.grpOCardDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.grpOCardDetail.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.grpOCardDetail.Location = new System.Drawing.Point(421, 110);
            this.grpOCardDetail.Name = "grpOCardDetail";
            this.grpOCardDetail.Size = new System.Drawing.Size(500, 51);
            this.grpOCardDetail.TabIndex = 36;
            this.grpOCardDetail.TabStop = false;
            this.grpOCardDetail.Text = "Orignal Card Details";
            this.grpOCardDetail.Visible = false;
            // 
            // dtpCardExp
            // 
            this.dtpCardExp.CustomFormat = "MM-yyyy";
            this.dtpCardExp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCardExp.Location = new System.Drawing.Point(411, 19);
            this.dtpCardExp.Name = "dtpCardExp";
            this.dtpCardExp.Size = new System.Drawing.Size(77, 26);
            this.dtpCardExp.TabIndex = 37;
            this.dtpCardExp.Value = new System.DateTime(2018, 11, 26, 0, 0, 0, 0);
            // 
            // lblCardExp
            // 
            this.lblCardExp.AutoSize = true;
            this.lblCardExp.Location = new System.Drawing.Point(354, 22);
            this.lblCardExp.Name = "lblCardExp";
            this.lblCardExp.Size = new System.Drawing.Size(57, 20);
            this.lblCardExp.TabIndex = 14;
            this.lblCardExp.Text = "Expiry";
            // 
            // txtCardNo
            // 
            this.txtCardNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtCardNo.Location = new System.Drawing.Point(219, 19);
            this.txtCardNo.MaxLength = 19;
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.PasswordChar = '*';
            this.txtCardNo.Size = new System.Drawing.Size(128, 22);
            this.txtCardNo.TabIndex = 7;
            this.txtCardNo.Leave += new System.EventHandler(this.txtCardNo_Leave);
            // 
            // lblCardNo
            // 
            this.lblCardNo.AutoSize = true;
            this.lblCardNo.Location = new System.Drawing.Point(134, 22);
            this.lblCardNo.Name = "lblCardNo";
            this.lblCardNo.Size = new System.Drawing.Size(79, 20);
            this.lblCardNo.TabIndex = 12;
            this.lblCardNo.Text = "Card No.";
            // 
            // txtCCCode
            // 
            this.txtCCCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtCCCode.Location = new System.Drawing.Point(91, 20);
            this.txtCCCode.MaxLength = 2;
            this.txtCCCode.Name = "txtCCCode";
            this.txtCCCode.Size = new System.Drawing.Size(37, 22);
            this.txtCCCode.TabIndex = 6;
            // 
            // lblCCCode
            // 
            this.lblCCCode.AutoSize = true;
            this.lblCCCode.Location = new System.Drawing.Point(7, 22);
            this.lblCCCode.Name = "lblCCCode";
            this.lblCCCode.Size = new System.Drawing.Size(80, 20);
            this.lblCCCode.TabIndex = 10;
            this.lblCCCode.Text = "CC Code";
            // 
            // lblGSTPercent
            // 
            this.lblGSTPercent.AutoSize = true;
            this.lblGSTPercent.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblGSTPercent.ForeColor = System.Drawing.Color.Black;
            this.lblGSTPercent.Location = new System.Drawing.Point(247, 22);
            this.lblGSTPercent.Name = "lblGSTPercent";
            this.lblGSTPercent.Size = new System.Drawing.Size(129, 20);
            this.lblGSTPercent.TabIndex = 31;
            this.lblGSTPercent.Text = "GST % Can. Fee";
            this.lblGSTPercent.Visible = false;
            // 
            // cmbGSTPercent
            // 
            this.cmbGSTPercent.FormattingEnabled = true;
            this.cmbGSTPercent.Items.AddRange(new object[] {
            "",
            "0",
            "5",
            "12",
            "18"});
            this.cmbGSTPercent.Location = new System.Drawing.Point(247, 46);
            this.cmbGSTPercent.Name = "cmbGSTPercent";
            this.cmbGSTPercent.Size = new System.Drawing.Size(128, 28);
            this.cmbGSTPercent.TabIndex = 30;
            this.cmbGSTPercent.Visible = false;
            this.cmbGSTPercent.SelectedIndexChanged += new System.EventHandler(this.GSTPercent_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblAdd3);
            this.groupBox1.Controls.Add(this.lblGSTonRAF);
            this.groupBox1.Controls.Add(this.txtGSTonRAF);
            this.groupBox1.Controls.Add(this.lblEqual);
            this.groupBox1.Controls.Add(this.label35);
            this.groupBox1.Controls.Add(this.label34);
            this.groupBox1.Controls.Add(this.txtCancellationRAF);
            this.groupBox1.Controls.Add(this.txtCancellationServiceCharge);
            this.groupBox1.Controls.Add(this.txtCancellationFee);
            this.groupBox1.Controls.Add(this.lblRAF);
            this.groupBox1.Controls.Add(this.lblGST);
            this.groupBox1.Controls.Add(this.lblCancelFee);
            this.groupBox1.Controls.Add(this.lblCancelCharge);
            this.groupBox1.Controls.Add(this.txtCacelChrgs);
            this.groupBox1.Location = new System.Drawing.Point(383, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(666, 72);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            // 
            // lblAdd3
            // 
            this.lblAdd3.AutoSize = true;
            this.lblAdd3.ForeColor = System.Drawing.Color.Black;
            this.lblAdd3.Location = new System.Drawing.Point(315, 41);
            this.lblAdd3.Name = "lblAdd3";
            this.lblAdd3.Size = new System.Drawing.Size(18, 20);
            this.lblAdd3.TabIndex = 46;
            this.lblAdd3.Text = "+";
            // 
            // lblGSTonRAF
            // 
            this.lblGSTonRAF.AutoSize = true;
            this.lblGSTonRAF.ForeColor = System.Drawing.Color.Black;
            this.lblGSTonRAF.Location = new System.Drawing.Point(329, 16);
            this.lblGSTonRAF.Name = "lblGSTonRAF";
            this.lblGSTonRAF.Size = new System.Drawing.Size(79, 20);
            this.lblGSTonRAF.TabIndex = 45;
            this.lblGSTonRAF.Text = "RAF GST";
            // 
            // txtGSTonRAF
            // 
            this.txtGSTonRAF.Enabled = false;
            this.txtGSTonRAF.Location = new System.Drawing.Point(335, 38);
            this.txtGSTonRAF.MaxLength = 7;
            this.txtGSTonRAF.Name = "txtGSTonRAF";
            this.txtGSTonRAF.Size = new System.Drawing.Size(59, 26);
            this.txtGSTonRAF.TabIndex = 44;
            this.txtGSTonRAF.TextChanged += new System.EventHandler(this.txtGSTonRAF_TextChanged);
            this.txtGSTonRAF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGSTonRAF_KeyPress);
            // 
            // lblEqual
            // 
            this.lblEqual.AutoSize = true;
            this.lblEqual.ForeColor = System.Drawing.Color.Black;
            this.lblEqual.Location = new System.Drawing.Point(406, 43);
            this.lblEqual.Name = "lblEqual";
            this.lblEqual.Size = new System.Drawing.Size(18, 20);
            this.lblEqual.TabIndex = 43;
            this.lblEqual.Text = "=";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.ForeColor = System.Drawing.Color.Black;
            this.label35.Location = new System.Drawing.Point(219, 42);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(18, 20);
            this.label35.TabIndex = 42;
            this.label35.Text = "+";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.ForeColor = System.Drawing.Color.Black;
            this.label34.Location = new System.Drawing.Point(125, 43);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(18, 20);
            this.label34.TabIndex = 41;
            this.label34.Text = "+";
            // 
            // txtCancellationRAF
            // 
            this.txtCancellationRAF.Location = new System.Drawing.Point(252, 39);
            this.txtCancellationRAF.MaxLength = 7;
            this.txtCancellationRAF.Name = "txtCancellationRAF";
            this.txtCancellationRAF.Size = new System.Drawing.Size(59, 26);
            this.txtCancellationRAF.TabIndex = 40;
            this.txtCancellationRAF.TextChanged += new System.EventHandler(this.txtCancellationRAF_TextChanged);
            // 
            // txtCancellationServiceCharge
            // 
            this.txtCancellationServiceCharge.Location = new System.Drawing.Point(147, 39);
            this.txtCancellationServiceCharge.MaxLength = 7;
            this.txtCancellationServiceCharge.Name = "txtCancellationServiceCharge";
            this.txtCancellationServiceCharge.Size = new System.Drawing.Size(59, 26);
            this.txtCancellationServiceCharge.TabIndex = 39;
            this.txtCancellationServiceCharge.TextChanged += new System.EventHandler(this.txtCancellationServiceCharge_TextChanged);
            // 
            // txtCancellationFee
            // 
            this.txtCancellationFee.Location = new System.Drawing.Point(6, 39);
            this.txtCancellationFee.MaxLength = 7;
            this.txtCancellationFee.Name = "txtCancellationFee";
            this.txtCancellationFee.ShortcutsEnabled = false;
            this.txtCancellationFee.Size = new System.Drawing.Size(114, 26);
            this.txtCancellationFee.TabIndex = 38;
            this.txtCancellationFee.TextChanged += new System.EventHandler(this.txtCancellationFee_TextChanged);
            this.txtCancellationFee.Leave += new System.EventHandler(this.txtCancellationFee_LostFocus);
            // 
            // lblRAF
            // 
            this.lblRAF.AutoSize = true;
            this.lblRAF.ForeColor = System.Drawing.Color.Black;
            this.lblRAF.Location = new System.Drawing.Point(250, 16);
            this.lblRAF.Name = "lblRAF";
            this.lblRAF.Size = new System.Drawing.Size(42, 20);
            this.lblRAF.TabIndex = 37;
            this.lblRAF.Text = "RAF";
            // 
            // lblGST
            // 
            this.lblGST.AutoSize = true;
            this.lblGST.ForeColor = System.Drawing.Color.Black;
            this.lblGST.Location = new System.Drawing.Point(144, 16);
            this.lblGST.Name = "lblGST";
            this.lblGST.Size = new System.Drawing.Size(42, 20);
            this.lblGST.TabIndex = 36;
            this.lblGST.Text = "GST";
            // 
            // lblCancelFee
            // 
            this.lblCancelFee.AutoSize = true;
            this.lblCancelFee.ForeColor = System.Drawing.Color.Black;
            this.lblCancelFee.Location = new System.Drawing.Point(3, 16);
            this.lblCancelFee.Name = "lblCancelFee";
            this.lblCancelFee.Size = new System.Drawing.Size(128, 20);
            this.lblCancelFee.TabIndex = 35;
            this.lblCancelFee.Text = "Cancellation Fee";
            // 
            // lblCancelCharge
            // 
            this.lblCancelCharge.AutoSize = true;
            this.lblCancelCharge.ForeColor = System.Drawing.Color.Black;
            this.lblCancelCharge.Location = new System.Drawing.Point(433, 16);
            this.lblCancelCharge.Name = "lblCancelCharge";
            this.lblCancelCharge.Size = new System.Drawing.Size(160, 20);
            this.lblCancelCharge.TabIndex = 34;
            this.lblCancelCharge.Text = "Cancellation Charges";
            // 
            // txtCacelChrgs
            // 
            this.txtCacelChrgs.Enabled = false;
            this.txtCacelChrgs.Location = new System.Drawing.Point(438, 39);
            this.txtCacelChrgs.MaxLength = 7;
            this.txtCacelChrgs.Name = "txtCacelChrgs";
            this.txtCacelChrgs.Size = new System.Drawing.Size(127, 26);
            this.txtCacelChrgs.TabIndex = 33;
            this.txtCacelChrgs.Text = "0";
            // 
            // txtTaxAmount
            // 
            this.txtTaxAmount.Location = new System.Drawing.Point(846, 81);
            this.txtTaxAmount.MaxLength = 8;
            this.txtTaxAmount.Name = "txtTaxAmount";
            this.txtTaxAmount.Size = new System.Drawing.Size(75, 26);
            this.txtTaxAmount.TabIndex = 14;
            this.txtTaxAmount.TextChanged += new System.EventHandler(this.txtTaxAmount_TextChanged);
            this.txtTaxAmount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTaxAmount_KeyPress);
            // 
            // lblTaxAmt
            // 
            this.lblTaxAmt.AutoSize = true;
            this.lblTaxAmt.ForeColor = System.Drawing.Color.Black;
            this.lblTaxAmt.Location = new System.Drawing.Point(741, 87);
            this.lblTaxAmt.Name = "lblTaxAmt";
            this.lblTaxAmt.Size = new System.Drawing.Size(94, 20);
            this.lblTaxAmt.TabIndex = 29;
            this.lblTaxAmt.Text = "Tax Amount";
            // 
            // btnConti2
            // 
            this.btnConti2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConti2.BackgroundImage")));
            this.btnConti2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnConti2.ForeColor = System.Drawing.Color.White;
            this.btnConti2.Location = new System.Drawing.Point(938, 125);
            this.btnConti2.Name = "btnConti2";
            this.btnConti2.Size = new System.Drawing.Size(105, 30);
            this.btnConti2.TabIndex = 28;
            this.btnConti2.Text = "Continue-&2";
            this.btnConti2.UseVisualStyleBackColor = true;
            this.btnConti2.Click += new System.EventHandler(this.btnConti2_Click);
            // 
            // chkUnUsedTax
            // 
            this.chkUnUsedTax.AutoSize = true;
            this.chkUnUsedTax.Checked = true;
            this.chkUnUsedTax.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUnUsedTax.ForeColor = System.Drawing.Color.Black;
            this.chkUnUsedTax.Location = new System.Drawing.Point(247, 121);
            this.chkUnUsedTax.Name = "chkUnUsedTax";
            this.chkUnUsedTax.Size = new System.Drawing.Size(176, 24);
            this.chkUnUsedTax.TabIndex = 13;
            this.chkUnUsedTax.Text = "Unused taxes refund";
            this.chkUnUsedTax.UseVisualStyleBackColor = true;
            // 
            // txtCommision
            // 
            this.txtCommision.Location = new System.Drawing.Point(340, 84);
            this.txtCommision.Mask = "00.00";
            this.txtCommision.Name = "txtCommision";
            this.txtCommision.PromptChar = '0';
            this.txtCommision.Size = new System.Drawing.Size(47, 26);
            this.txtCommision.TabIndex = 25;
            this.txtCommision.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.txtCommision_MaskInputRejected);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtBalCash);
            this.groupBox3.Controls.Add(this.txtBalCC);
            this.groupBox3.Controls.Add(this.lblBal);
            this.groupBox3.Controls.Add(this.txtUsedCash);
            this.groupBox3.Controls.Add(this.lblUsed);
            this.groupBox3.Controls.Add(this.txtUsedCC);
            this.groupBox3.Controls.Add(this.txtPaidCash);
            this.groupBox3.Controls.Add(this.lblCash);
            this.groupBox3.Controls.Add(this.lblCC);
            this.groupBox3.Controls.Add(this.lblPaid);
            this.groupBox3.Controls.Add(this.txtPaidCC);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(3, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(238, 137);
            this.groupBox3.TabIndex = 24;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Amount";
            // 
            // txtBalCash
            // 
            this.txtBalCash.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.txtBalCash.ForeColor = System.Drawing.Color.Black;
            this.txtBalCash.Location = new System.Drawing.Point(141, 105);
            this.txtBalCash.MaxLength = 9;
            this.txtBalCash.Name = "txtBalCash";
            this.txtBalCash.ReadOnly = true;
            this.txtBalCash.Size = new System.Drawing.Size(75, 26);
            this.txtBalCash.TabIndex = 22;
            // 
            // txtBalCC
            // 
            this.txtBalCC.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.txtBalCC.Location = new System.Drawing.Point(60, 105);
            this.txtBalCC.MaxLength = 9;
            this.txtBalCC.Name = "txtBalCC";
            this.txtBalCC.ReadOnly = true;
            this.txtBalCC.Size = new System.Drawing.Size(75, 26);
            this.txtBalCC.TabIndex = 21;
            // 
            // lblBal
            // 
            this.lblBal.AutoSize = true;
            this.lblBal.ForeColor = System.Drawing.Color.Black;
            this.lblBal.Location = new System.Drawing.Point(7, 108);
            this.lblBal.Name = "lblBal";
            this.lblBal.Size = new System.Drawing.Size(40, 20);
            this.lblBal.TabIndex = 20;
            this.lblBal.Text = "Bal :";
            // 
            // txtUsedCash
            // 
            this.txtUsedCash.Location = new System.Drawing.Point(141, 72);
            this.txtUsedCash.MaxLength = 9;
            this.txtUsedCash.Name = "txtUsedCash";
            this.txtUsedCash.Size = new System.Drawing.Size(75, 26);
            this.txtUsedCash.TabIndex = 10;
            this.txtUsedCash.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUsedCash_KeyPress);
            this.txtUsedCash.Leave += new System.EventHandler(this.txtUsedCash_Leave);
            // 
            // lblUsed
            // 
            this.lblUsed.AutoSize = true;
            this.lblUsed.ForeColor = System.Drawing.Color.Black;
            this.lblUsed.Location = new System.Drawing.Point(7, 75);
            this.lblUsed.Name = "lblUsed";
            this.lblUsed.Size = new System.Drawing.Size(47, 20);
            this.lblUsed.TabIndex = 19;
            this.lblUsed.Text = "Used";
            // 
            // txtUsedCC
            // 
            this.txtUsedCC.Location = new System.Drawing.Point(60, 72);
            this.txtUsedCC.MaxLength = 9;
            this.txtUsedCC.Name = "txtUsedCC";
            this.txtUsedCC.Size = new System.Drawing.Size(75, 26);
            this.txtUsedCC.TabIndex = 9;
            this.txtUsedCC.TextChanged += new System.EventHandler(this.txtUsedCC_TextChanged);
            this.txtUsedCC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUsedCC_KeyPress);
            this.txtUsedCC.Leave += new System.EventHandler(this.txtUsedCC_Leave);
            // 
            // txtPaidCash
            // 
            this.txtPaidCash.Location = new System.Drawing.Point(141, 40);
            this.txtPaidCash.MaxLength = 9;
            this.txtPaidCash.Name = "txtPaidCash";
            this.txtPaidCash.Size = new System.Drawing.Size(75, 26);
            this.txtPaidCash.TabIndex = 8;
            this.txtPaidCash.TextChanged += new System.EventHandler(this.txtPaidCash_TextChanged);
            this.txtPaidCash.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPaidCash_KeyPress);
            this.txtPaidCash.Leave += new System.EventHandler(this.txtPaidCash_Leave);
            // 
            // lblCash
            // 
            this.lblCash.AutoSize = true;
            this.lblCash.ForeColor = System.Drawing.Color.Black;
            this.lblCash.Location = new System.Drawing.Point(141, 16);
            this.lblCash.Name = "lblCash";
            this.lblCash.Size = new System.Drawing.Size(46, 20);
            this.lblCash.TabIndex = 16;
            this.lblCash.Text = "Cash";
            // 
            // lblCC
            // 
            this.lblCC.AutoSize = true;
            this.lblCC.ForeColor = System.Drawing.Color.Black;
            this.lblCC.Location = new System.Drawing.Point(79, 16);
            this.lblCC.Name = "lblCC";
            this.lblCC.Size = new System.Drawing.Size(31, 20);
            this.lblCC.TabIndex = 15;
            this.lblCC.Text = "CC";
            // 
            // lblPaid
            // 
            this.lblPaid.AutoSize = true;
            this.lblPaid.ForeColor = System.Drawing.Color.Black;
            this.lblPaid.Location = new System.Drawing.Point(7, 43);
            this.lblPaid.Name = "lblPaid";
            this.lblPaid.Size = new System.Drawing.Size(40, 20);
            this.lblPaid.TabIndex = 14;
            this.lblPaid.Text = "Paid";
            // 
            // txtPaidCC
            // 
            this.txtPaidCC.Location = new System.Drawing.Point(60, 40);
            this.txtPaidCC.MaxLength = 9;
            this.txtPaidCC.Name = "txtPaidCC";
            this.txtPaidCC.Size = new System.Drawing.Size(75, 26);
            this.txtPaidCC.TabIndex = 7;
            this.txtPaidCC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPaidCC_KeyPress);
            this.txtPaidCC.Leave += new System.EventHandler(this.txtPaidCC_Leave);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdoInt);
            this.groupBox2.Controls.Add(this.rdoDom);
            this.groupBox2.Location = new System.Drawing.Point(591, 72);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(144, 39);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            // 
            // rdoInt
            // 
            this.rdoInt.AutoSize = true;
            this.rdoInt.ForeColor = System.Drawing.Color.Black;
            this.rdoInt.Location = new System.Drawing.Point(78, 13);
            this.rdoInt.Name = "rdoInt";
            this.rdoInt.Size = new System.Drawing.Size(46, 24);
            this.rdoInt.TabIndex = 12;
            this.rdoInt.TabStop = true;
            this.rdoInt.Text = "Int";
            this.rdoInt.UseVisualStyleBackColor = true;
            // 
            // rdoDom
            // 
            this.rdoDom.AutoSize = true;
            this.rdoDom.ForeColor = System.Drawing.Color.Black;
            this.rdoDom.Location = new System.Drawing.Point(6, 13);
            this.rdoDom.Name = "rdoDom";
            this.rdoDom.Size = new System.Drawing.Size(61, 24);
            this.rdoDom.TabIndex = 11;
            this.rdoDom.TabStop = true;
            this.rdoDom.Text = "Dom";
            this.rdoDom.UseVisualStyleBackColor = true;
            // 
            // lblFOP
            // 
            this.lblFOP.AutoSize = true;
            this.lblFOP.ForeColor = System.Drawing.Color.Black;
            this.lblFOP.Location = new System.Drawing.Point(405, 86);
            this.lblFOP.Name = "lblFOP";
            this.lblFOP.Size = new System.Drawing.Size(98, 20);
            this.lblFOP.TabIndex = 22;
            this.lblFOP.Text = "Original FOP";
            // 
            // txtFOP
            // 
            this.txtFOP.Location = new System.Drawing.Point(510, 84);
            this.txtFOP.Name = "txtFOP";
            this.txtFOP.Size = new System.Drawing.Size(67, 26);
            this.txtFOP.TabIndex = 19;
            this.txtFOP.TextChanged += new System.EventHandler(this.txtFOP_TextChanged);
            // 
            // lblCommision
            // 
            this.lblCommision.AutoSize = true;
            this.lblCommision.ForeColor = System.Drawing.Color.Black;
            this.lblCommision.Location = new System.Drawing.Point(247, 86);
            this.lblCommision.Name = "lblCommision";
            this.lblCommision.Size = new System.Drawing.Size(87, 20);
            this.lblCommision.TabIndex = 18;
            this.lblCommision.Text = "Commision";
            // 
            // grpStart
            // 
            this.grpStart.Controls.Add(this.lblAccountCode);
            this.grpStart.Controls.Add(this.txtAccountCode);
            this.grpStart.Controls.Add(this.txtTktNo);
            this.grpStart.Controls.Add(this.lblTicketNo);
            this.grpStart.Controls.Add(this.txtTktDate);
            this.grpStart.Controls.Add(this.lblIssueDate);
            this.grpStart.Controls.Add(this.cmbTktNo);
            this.grpStart.Controls.Add(this.lblListTicket);
            this.grpStart.Controls.Add(this.txtPaxName);
            this.grpStart.Controls.Add(this.lblTicketPCC);
            this.grpStart.Controls.Add(this.lblPaxName);
            this.grpStart.Controls.Add(this.txtTktPCC);
            this.grpStart.Controls.Add(this.dtpIssueDate);
            this.grpStart.Location = new System.Drawing.Point(3, 0);
            this.grpStart.Name = "grpStart";
            this.grpStart.Size = new System.Drawing.Size(1054, 118);
            this.grpStart.TabIndex = 12;
            this.grpStart.TabStop = false;
            // 
            // lblAccountCode
            // 
            this.lblAccountCode.AutoSize = true;
            this.lblAccountCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblAccountCode.Location = new System.Drawing.Point(421, 80);
            this.lblAccountCode.Name = "lblAccountCode";
            this.lblAccountCode.Size = new System.Drawing.Size(110, 20);
            this.lblAccountCode.TabIndex = 15;
            this.lblAccountCode.Text = "Account Code";
            // 
            // txtAccountCode
            // 
            this.txtAccountCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtAccountCode.Location = new System.Drawing.Point(549, 80);
            this.txtAccountCode.MaxLength = 15;
            this.txtAccountCode.Name = "txtAccountCode";
            this.txtAccountCode.ShortcutsEnabled = false;
            this.txtAccountCode.Size = new System.Drawing.Size(217, 26);
            this.txtAccountCode.TabIndex = 6;
            // 
            // txtTktNo
            // 
            this.txtTktNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtTktNo.Location = new System.Drawing.Point(157, 49);
            this.txtTktNo.Name = "txtTktNo";
            this.txtTktNo.Size = new System.Drawing.Size(217, 26);
            this.txtTktNo.TabIndex = 2;
            this.txtTktNo.TextChanged += new System.EventHandler(this.txtTktNo_TextChanged);
            this.txtTktNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTktNo_KeyPress);
            // 
            // lblTicketNo
            // 
            this.lblTicketNo.AutoSize = true;
            this.lblTicketNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblTicketNo.Location = new System.Drawing.Point(25, 49);
            this.lblTicketNo.Name = "lblTicketNo";
            this.lblTicketNo.Size = new System.Drawing.Size(79, 20);
            this.lblTicketNo.TabIndex = 13;
            this.lblTicketNo.Text = "Ticket No.";
            // 
            // txtTktDate
            // 
            this.txtTktDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtTktDate.Location = new System.Drawing.Point(157, 80);
            this.txtTktDate.Name = "txtTktDate";
            this.txtTktDate.Size = new System.Drawing.Size(191, 26);
            this.txtTktDate.TabIndex = 4;
            // 
            // grpConti2
            // 
            this.grpConti2.Controls.Add(this.groupBox6);
            this.grpConti2.Controls.Add(this.btnNext1);
            this.grpConti2.Controls.Add(this.groupBox5);
            this.grpConti2.Location = new System.Drawing.Point(3, 298);
            this.grpConti2.Name = "grpConti2";
            this.grpConti2.Size = new System.Drawing.Size(518, 235);
            this.grpConti2.TabIndex = 30;
            this.grpConti2.TabStop = false;
            this.grpConti2.Enter += new System.EventHandler(this.groupBox7_Enter);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.grdZptaxcity);
            this.groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.groupBox6.ForeColor = System.Drawing.Color.Black;
            this.groupBox6.Location = new System.Drawing.Point(261, 10);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(251, 189);
            this.groupBox6.TabIndex = 13;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "ZP tax Cities Detail";
            // 
            // grdZptaxcity
            // 
            this.grdZptaxcity.AllowUserToDeleteRows = false;
            this.grdZptaxcity.AllowUserToResizeColumns = false;
            dataGridViewCellStyle29.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle29.SelectionForeColor = System.Drawing.Color.Black;
            this.grdZptaxcity.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle29;
            this.grdZptaxcity.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.grdZptaxcity.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle30.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle30.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle30.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle30.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle30.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle30.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdZptaxcity.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle30;
            this.grdZptaxcity.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdZptaxcity.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle31.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle31.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle31.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle31.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle31.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle31.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdZptaxcity.DefaultCellStyle = dataGridViewCellStyle31;
            this.grdZptaxcity.Location = new System.Drawing.Point(6, 22);
            this.grdZptaxcity.MultiSelect = false;
            this.grdZptaxcity.Name = "grdZptaxcity";
            this.grdZptaxcity.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle32.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle32.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle32.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle32.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle32.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle32.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdZptaxcity.RowHeadersDefaultCellStyle = dataGridViewCellStyle32;
            this.grdZptaxcity.RowHeadersWidth = 45;
            dataGridViewCellStyle33.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle33.SelectionForeColor = System.Drawing.Color.Black;
            this.grdZptaxcity.RowsDefaultCellStyle = dataGridViewCellStyle33;
            this.grdZptaxcity.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdZptaxcity.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.grdZptaxcity.RowTemplate.Height = 24;
            this.grdZptaxcity.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.grdZptaxcity.Size = new System.Drawing.Size(237, 159);
            this.grdZptaxcity.TabIndex = 19;
            this.grdZptaxcity.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.grdZptaxcity_EditingControlShowing);
            this.grdZptaxcity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grdZptaxcity_KeyPress);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 20F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Citycode";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 2;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 80;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Amount";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 110;
            // 
            // btnNext1
            // 
            this.btnNext1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNext1.BackgroundImage")));
            this.btnNext1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnNext1.ForeColor = System.Drawing.Color.White;
            this.btnNext1.Location = new System.Drawing.Point(406, 202);
            this.btnNext1.Name = "btnNext1";
            this.btnNext1.Size = new System.Drawing.Size(105, 30);
            this.btnNext1.TabIndex = 20;
            this.btnNext1.Text = "&Next";
            this.btnNext1.UseVisualStyleBackColor = true;
            this.btnNext1.Click += new System.EventHandler(this.btnNext1_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtTaxtotal);
            this.groupBox5.Controls.Add(this.lblTotal);
            this.groupBox5.Controls.Add(this.grdTktTax);
            this.groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.groupBox5.ForeColor = System.Drawing.Color.Black;
            this.groupBox5.Location = new System.Drawing.Point(6, 10);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(249, 218);
            this.groupBox5.TabIndex = 12;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Tax Details";
            // 
            // txtTaxtotal
            // 
            this.txtTaxtotal.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.txtTaxtotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtTaxtotal.Location = new System.Drawing.Point(137, 185);
            this.txtTaxtotal.Name = "txtTaxtotal";
            this.txtTaxtotal.ReadOnly = true;
            this.txtTaxtotal.Size = new System.Drawing.Size(98, 26);
            this.txtTaxtotal.TabIndex = 20;
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblTotal.ForeColor = System.Drawing.Color.Black;
            this.lblTotal.Location = new System.Drawing.Point(79, 188);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(52, 20);
            this.lblTotal.TabIndex = 19;
            this.lblTotal.Text = "Total :";
            // 
            // grdTktTax
            // 
            this.grdTktTax.AllowUserToDeleteRows = false;
            this.grdTktTax.AllowUserToResizeColumns = false;
            dataGridViewCellStyle34.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle34.SelectionForeColor = System.Drawing.Color.Black;
            this.grdTktTax.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle34;
            this.grdTktTax.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.grdTktTax.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle35.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle35.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle35.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle35.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle35.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle35.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdTktTax.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle35;
            this.grdTktTax.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdTktTax.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmTaxType,
            this.clmAmount});
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle36.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle36.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle36.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle36.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle36.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle36.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdTktTax.DefaultCellStyle = dataGridViewCellStyle36;
            this.grdTktTax.Location = new System.Drawing.Point(7, 22);
            this.grdTktTax.MultiSelect = false;
            this.grdTktTax.Name = "grdTktTax";
            this.grdTktTax.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdTktTax.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            this.grdTktTax.RowsDefaultCellStyle = dataGridViewCellStyle9;
            this.grdTktTax.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdTktTax.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.grdTktTax.RowTemplate.Height = 24;
            this.grdTktTax.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.grdTktTax.Size = new System.Drawing.Size(233, 159);
            this.grdTktTax.TabIndex = 18;
            this.grdTktTax.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdTktTax_CellValueChanged);
            this.grdTktTax.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.grdTktTax_EditingControlShowing);
            this.grdTktTax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grdTktTax_KeyPress);
            // 
            // clmTaxType
            // 
            this.clmTaxType.FillWeight = 20F;
            this.clmTaxType.HeaderText = "Type";
            this.clmTaxType.MinimumWidth = 2;
            this.clmTaxType.Name = "clmTaxType";
            this.clmTaxType.Width = 80;
            // 
            // clmAmount
            // 
            this.clmAmount.HeaderText = "Amount";
            this.clmAmount.Name = "clmAmount";
            this.clmAmount.Width = 110;
            // 
            // tbRemark
            // 
            this.tbRemark.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbRemark.BackgroundImage")));
            this.tbRemark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tbRemark.Controls.Add(this.btnRemarkRefund);
            this.tbRemark.Controls.Add(this.grpMIR);
            this.tbRemark.Controls.Add(this.grpRemark);
            this.tbRemark.Location = new System.Drawing.Point(4, 22);
            this.tbRemark.Name = "tbRemark";
            this.tbRemark.Padding = new System.Windows.Forms.Padding(3);
            this.tbRemark.Size = new System.Drawing.Size(1191, 589);
            this.tbRemark.TabIndex = 1;
            this.tbRemark.Text = "Remark";
            this.tbRemark.UseVisualStyleBackColor = true;
            // 
            // btnRemarkRefund
            // 
            this.btnRemarkRefund.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemarkRefund.BackgroundImage")));
            this.btnRemarkRefund.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnRemarkRefund.ForeColor = System.Drawing.Color.White;
            this.btnRemarkRefund.Location = new System.Drawing.Point(423, 533);
            this.btnRemarkRefund.Name = "btnRemarkRefund";
            this.btnRemarkRefund.Size = new System.Drawing.Size(105, 30);
            this.btnRemarkRefund.TabIndex = 16;
            this.btnRemarkRefund.Text = "&Refund";
            this.btnRemarkRefund.UseVisualStyleBackColor = true;
            this.btnRemarkRefund.Click += new System.EventHandler(this.btnRemarkRefund_Click);
            // 
            // grpMIR
            // 
            this.grpMIR.Controls.Add(this.lblMir9);
            this.grpMIR.Controls.Add(this.lblMir10);
            this.grpMIR.Controls.Add(this.lblMir11);
            this.grpMIR.Controls.Add(this.lblMir12);
            this.grpMIR.Controls.Add(this.lblMir5);
            this.grpMIR.Controls.Add(this.lblMir6);
            this.grpMIR.Controls.Add(this.lblMir7);
            this.grpMIR.Controls.Add(this.lblMir8);
            this.grpMIR.Controls.Add(this.lblMir4);
            this.grpMIR.Controls.Add(this.txtMIR12);
            this.grpMIR.Controls.Add(this.txtMIR11);
            this.grpMIR.Controls.Add(this.txtMIR10);
            this.grpMIR.Controls.Add(this.txtMIR9);
            this.grpMIR.Controls.Add(this.txtMIR8);
            this.grpMIR.Controls.Add(this.txtMIR7);
            this.grpMIR.Controls.Add(this.txtMIR6);
            this.grpMIR.Controls.Add(this.txtMIR5);
            this.grpMIR.Controls.Add(this.txtMIR4);
            this.grpMIR.Controls.Add(this.txtMIR3);
            this.grpMIR.Controls.Add(this.txtMIR2);
            this.grpMIR.Controls.Add(this.lblMir1);
            this.grpMIR.Controls.Add(this.lblMir3);
            this.grpMIR.Controls.Add(this.lblMir2);
            this.grpMIR.Controls.Add(this.txtMIR1);
            this.grpMIR.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.grpMIR.ForeColor = System.Drawing.Color.Black;
            this.grpMIR.Location = new System.Drawing.Point(15, 140);
            this.grpMIR.Name = "grpMIR";
            this.grpMIR.Size = new System.Drawing.Size(1152, 442);
            this.grpMIR.TabIndex = 1;
            this.grpMIR.TabStop = false;
            this.grpMIR.Text = "MIR Free Form Data";
            // 
            // lblMir9
            // 
            this.lblMir9.AutoSize = true;
            this.lblMir9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir9.ForeColor = System.Drawing.Color.Black;
            this.lblMir9.Location = new System.Drawing.Point(15, 264);
            this.lblMir9.Name = "lblMir9";
            this.lblMir9.Size = new System.Drawing.Size(74, 20);
            this.lblMir9.TabIndex = 33;
            this.lblMir9.Text = "             9.";
            // 
            // lblMir10
            // 
            this.lblMir10.AutoSize = true;
            this.lblMir10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir10.ForeColor = System.Drawing.Color.Black;
            this.lblMir10.Location = new System.Drawing.Point(15, 294);
            this.lblMir10.Name = "lblMir10";
            this.lblMir10.Size = new System.Drawing.Size(75, 20);
            this.lblMir10.TabIndex = 32;
            this.lblMir10.Text = "           10.";
            // 
            // lblMir11
            // 
            this.lblMir11.AutoSize = true;
            this.lblMir11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir11.ForeColor = System.Drawing.Color.Black;
            this.lblMir11.Location = new System.Drawing.Point(15, 324);
            this.lblMir11.Name = "lblMir11";
            this.lblMir11.Size = new System.Drawing.Size(75, 20);
            this.lblMir11.TabIndex = 31;
            this.lblMir11.Text = "           11.";
            // 
            // lblMir12
            // 
            this.lblMir12.AutoSize = true;
            this.lblMir12.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir12.ForeColor = System.Drawing.Color.Black;
            this.lblMir12.Location = new System.Drawing.Point(15, 354);
            this.lblMir12.Name = "lblMir12";
            this.lblMir12.Size = new System.Drawing.Size(75, 20);
            this.lblMir12.TabIndex = 30;
            this.lblMir12.Text = "           12.";
            // 
            // lblMir5
            // 
            this.lblMir5.AutoSize = true;
            this.lblMir5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir5.ForeColor = System.Drawing.Color.Black;
            this.lblMir5.Location = new System.Drawing.Point(15, 144);
            this.lblMir5.Name = "lblMir5";
            this.lblMir5.Size = new System.Drawing.Size(74, 20);
            this.lblMir5.TabIndex = 29;
            this.lblMir5.Text = "             5.";
            // 
            // lblMir6
            // 
            this.lblMir6.AutoSize = true;
            this.lblMir6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir6.ForeColor = System.Drawing.Color.Black;
            this.lblMir6.Location = new System.Drawing.Point(15, 174);
            this.lblMir6.Name = "lblMir6";
            this.lblMir6.Size = new System.Drawing.Size(74, 20);
            this.lblMir6.TabIndex = 28;
            this.lblMir6.Text = "             6.";
            // 
            // lblMir7
            // 
            this.lblMir7.AutoSize = true;
            this.lblMir7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir7.ForeColor = System.Drawing.Color.Black;
            this.lblMir7.Location = new System.Drawing.Point(15, 204);
            this.lblMir7.Name = "lblMir7";
            this.lblMir7.Size = new System.Drawing.Size(74, 20);
            this.lblMir7.TabIndex = 27;
            this.lblMir7.Text = "             7.";
            // 
            // lblMir8
            // 
            this.lblMir8.AutoSize = true;
            this.lblMir8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir8.ForeColor = System.Drawing.Color.Black;
            this.lblMir8.Location = new System.Drawing.Point(15, 234);
            this.lblMir8.Name = "lblMir8";
            this.lblMir8.Size = new System.Drawing.Size(74, 20);
            this.lblMir8.TabIndex = 26;
            this.lblMir8.Text = "             8.";
            // 
            // lblMir4
            // 
            this.lblMir4.AutoSize = true;
            this.lblMir4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir4.ForeColor = System.Drawing.Color.Black;
            this.lblMir4.Location = new System.Drawing.Point(16, 114);
            this.lblMir4.Name = "lblMir4";
            this.lblMir4.Size = new System.Drawing.Size(74, 20);
            this.lblMir4.TabIndex = 25;
            this.lblMir4.Text = "             4.";
            // 
            // txtMIR12
            // 
            this.txtMIR12.Location = new System.Drawing.Point(95, 351);
            this.txtMIR12.MaxLength = 57;
            this.txtMIR12.Name = "txtMIR12";
            this.txtMIR12.Size = new System.Drawing.Size(418, 26);
            this.txtMIR12.TabIndex = 15;
            // 
            // txtMIR11
            // 
            this.txtMIR11.Location = new System.Drawing.Point(95, 321);
            this.txtMIR11.MaxLength = 57;
            this.txtMIR11.Name = "txtMIR11";
            this.txtMIR11.Size = new System.Drawing.Size(418, 26);
            this.txtMIR11.TabIndex = 14;
            // 
            // txtMIR10
            // 
            this.txtMIR10.Location = new System.Drawing.Point(95, 291);
            this.txtMIR10.MaxLength = 57;
            this.txtMIR10.Name = "txtMIR10";
            this.txtMIR10.Size = new System.Drawing.Size(418, 26);
            this.txtMIR10.TabIndex = 13;
            // 
            // txtMIR9
            // 
            this.txtMIR9.Location = new System.Drawing.Point(95, 261);
            this.txtMIR9.MaxLength = 57;
            this.txtMIR9.Name = "txtMIR9";
            this.txtMIR9.Size = new System.Drawing.Size(418, 26);
            this.txtMIR9.TabIndex = 12;
            // 
            // txtMIR8
            // 
            this.txtMIR8.Location = new System.Drawing.Point(95, 231);
            this.txtMIR8.MaxLength = 57;
            this.txtMIR8.Name = "txtMIR8";
            this.txtMIR8.Size = new System.Drawing.Size(418, 26);
            this.txtMIR8.TabIndex = 11;
            // 
            // txtMIR7
            // 
            this.txtMIR7.Location = new System.Drawing.Point(95, 201);
            this.txtMIR7.MaxLength = 57;
            this.txtMIR7.Name = "txtMIR7";
            this.txtMIR7.Size = new System.Drawing.Size(418, 26);
            this.txtMIR7.TabIndex = 10;
            // 
            // txtMIR6
            // 
            this.txtMIR6.Location = new System.Drawing.Point(95, 171);
            this.txtMIR6.MaxLength = 57;
            this.txtMIR6.Name = "txtMIR6";
            this.txtMIR6.Size = new System.Drawing.Size(418, 26);
            this.txtMIR6.TabIndex = 9;
            // 
            // txtMIR5
            // 
            this.txtMIR5.Location = new System.Drawing.Point(95, 141);
            this.txtMIR5.MaxLength = 57;
            this.txtMIR5.Name = "txtMIR5";
            this.txtMIR5.Size = new System.Drawing.Size(418, 26);
            this.txtMIR5.TabIndex = 8;
            // 
            // txtMIR4
            // 
            this.txtMIR4.Location = new System.Drawing.Point(95, 111);
            this.txtMIR4.MaxLength = 57;
            this.txtMIR4.Name = "txtMIR4";
            this.txtMIR4.Size = new System.Drawing.Size(418, 26);
            this.txtMIR4.TabIndex = 7;
            // 
            // txtMIR3
            // 
            this.txtMIR3.Location = new System.Drawing.Point(95, 81);
            this.txtMIR3.MaxLength = 57;
            this.txtMIR3.Name = "txtMIR3";
            this.txtMIR3.Size = new System.Drawing.Size(418, 26);
            this.txtMIR3.TabIndex = 6;
            // 
            // txtMIR2
            // 
            this.txtMIR2.Location = new System.Drawing.Point(95, 51);
            this.txtMIR2.MaxLength = 57;
            this.txtMIR2.Name = "txtMIR2";
            this.txtMIR2.Size = new System.Drawing.Size(418, 26);
            this.txtMIR2.TabIndex = 5;
            // 
            // lblMir1
            // 
            this.lblMir1.AutoSize = true;
            this.lblMir1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir1.ForeColor = System.Drawing.Color.Black;
            this.lblMir1.Location = new System.Drawing.Point(15, 24);
            this.lblMir1.Name = "lblMir1";
            this.lblMir1.Size = new System.Drawing.Size(74, 20);
            this.lblMir1.TabIndex = 3;
            this.lblMir1.Text = "             1.";
            // 
            // lblMir3
            // 
            this.lblMir3.AutoSize = true;
            this.lblMir3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir3.ForeColor = System.Drawing.Color.Black;
            this.lblMir3.Location = new System.Drawing.Point(16, 84);
            this.lblMir3.Name = "lblMir3";
            this.lblMir3.Size = new System.Drawing.Size(74, 20);
            this.lblMir3.TabIndex = 4;
            this.lblMir3.Text = "             3.";
            // 
            // lblMir2
            // 
            this.lblMir2.AutoSize = true;
            this.lblMir2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMir2.ForeColor = System.Drawing.Color.Black;
            this.lblMir2.Location = new System.Drawing.Point(15, 54);
            this.lblMir2.Name = "lblMir2";
            this.lblMir2.Size = new System.Drawing.Size(74, 20);
            this.lblMir2.TabIndex = 2;
            this.lblMir2.Text = "             2.";
            // 
            // txtMIR1
            // 
            this.txtMIR1.Location = new System.Drawing.Point(95, 21);
            this.txtMIR1.MaxLength = 57;
            this.txtMIR1.Name = "txtMIR1";
            this.txtMIR1.Size = new System.Drawing.Size(418, 26);
            this.txtMIR1.TabIndex = 4;
            // 
            // grpRemark
            // 
            this.grpRemark.Controls.Add(this.lblRemark1);
            this.grpRemark.Controls.Add(this.lblRemark3);
            this.grpRemark.Controls.Add(this.lblRemark2);
            this.grpRemark.Controls.Add(this.txtRemark3);
            this.grpRemark.Controls.Add(this.txtRemark2);
            this.grpRemark.Controls.Add(this.txtRemark1);
            this.grpRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.grpRemark.ForeColor = System.Drawing.Color.Black;
            this.grpRemark.Location = new System.Drawing.Point(15, 10);
            this.grpRemark.Name = "grpRemark";
            this.grpRemark.Size = new System.Drawing.Size(1152, 124);
            this.grpRemark.TabIndex = 0;
            this.grpRemark.TabStop = false;
            this.grpRemark.Text = "Remark";
            // 
            // lblRemark1
            // 
            this.lblRemark1.AutoSize = true;
            this.lblRemark1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblRemark1.ForeColor = System.Drawing.Color.Black;
            this.lblRemark1.Location = new System.Drawing.Point(15, 24);
            this.lblRemark1.Name = "lblRemark1";
            this.lblRemark1.Size = new System.Drawing.Size(74, 20);
            this.lblRemark1.TabIndex = 3;
            this.lblRemark1.Text = "             1.";
            // 
            // lblRemark3
            // 
            this.lblRemark3.AutoSize = true;
            this.lblRemark3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblRemark3.ForeColor = System.Drawing.Color.Black;
            this.lblRemark3.Location = new System.Drawing.Point(15, 84);
            this.lblRemark3.Name = "lblRemark3";
            this.lblRemark3.Size = new System.Drawing.Size(74, 20);
            this.lblRemark3.TabIndex = 4;
            this.lblRemark3.Text = "             3.";
            // 
            // lblRemark2
            // 
            this.lblRemark2.AutoSize = true;
            this.lblRemark2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblRemark2.ForeColor = System.Drawing.Color.Black;
            this.lblRemark2.Location = new System.Drawing.Point(15, 54);
            this.lblRemark2.Name = "lblRemark2";
            this.lblRemark2.Size = new System.Drawing.Size(74, 20);
            this.lblRemark2.TabIndex = 2;
            this.lblRemark2.Text = "             2.";
            // 
            // txtRemark3
            // 
            this.txtRemark3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.txtRemark3.Location = new System.Drawing.Point(95, 81);
            this.txtRemark3.MaxLength = 61;
            this.txtRemark3.Name = "txtRemark3";
            this.txtRemark3.Size = new System.Drawing.Size(418, 26);
            this.txtRemark3.TabIndex = 3;
            // 
            // txtRemark2
            // 
            this.txtRemark2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.txtRemark2.Location = new System.Drawing.Point(95, 51);
            this.txtRemark2.MaxLength = 61;
            this.txtRemark2.Name = "txtRemark2";
            this.txtRemark2.Size = new System.Drawing.Size(418, 26);
            this.txtRemark2.TabIndex = 2;
            // 
            // txtRemark1
            // 
            this.txtRemark1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.txtRemark1.Location = new System.Drawing.Point(95, 21);
            this.txtRemark1.MaxLength = 53;
            this.txtRemark1.Name = "txtRemark1";
            this.txtRemark1.Size = new System.Drawing.Size(418, 26);
            this.txtRemark1.TabIndex = 1;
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
            this.SOLSARIALogo.Location = new System.Drawing.Point(1092, 3);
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
            this.agencyLogo.Location = new System.Drawing.Point(4, 2);
            this.agencyLogo.Name = "agencyLogo";
            this.agencyLogo.Size = new System.Drawing.Size(103, 53);
            this.agencyLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.agencyLogo.TabIndex = 3;
            this.agencyLogo.TabStop = false;
            // 
            // frmRefund
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1198, 676);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.tabRefund);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmRefund";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Refund";
            this.Load += new System.EventHandler(this.frmRefund_Load);
            this.tabRefund.ResumeLayout(false);
            this.tbMain.ResumeLayout(false);
            this.tbMain.PerformLayout();
            this.grpNext.ResumeLayout(false);
            this.grpNext.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPFC)).EndInit();
            this.grpConti.ResumeLayout(false);
            this.grpConti.PerformLayout();
            this.grpOCardDetail.ResumeLayout(false);
            this.grpOCardDetail.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grpStart.ResumeLayout(false);
            this.grpStart.PerformLayout();
            this.grpConti2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdZptaxcity)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTktTax)).EndInit();
            this.tbRemark.ResumeLayout(false);
            this.grpMIR.ResumeLayout(false);
            this.grpMIR.PerformLayout();
            this.grpRemark.ResumeLayout(false);
            this.grpRemark.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SOLSARIALogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.agencyLogo)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
