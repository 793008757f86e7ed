/*
 * Lists a ticket's coupons and, for the chosen coupon, the fare lines of its sector and the rule
 * text of one line. Loading fills the coupon list and sets a selection, which raises
 * SelectedIndexChanged. That handler sends the fare display through clsFP.GetFareRule, fills the
 * grid and calls ShowRule, which fetches the rule text by line number. Clicking a grid row calls
 * ShowRule again. Each handler shows any exception in a message box and keeps the form open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MIRETOR;

namespace ReIssue
{
    /// <summary>
    /// Shows the fare rules of a ticket: for the chosen coupon the fare display of its sector
    /// (clsFP.GetFareRule) and the rule text of the chosen fare line (clsFP.GetFareDetailRule).
    /// The line with the coupon's fare basis is chosen first.
    /// </summary>
    public class frmFareRule : Form
    {
        /// <summary>
        /// Caption for every message box on this form.
        /// </summary>
        string constmsg = clsCommon.GlbStrApp;
        PNRTicket mPNRTicket;
        string mSector;
        string mAirline;
        /// <summary>
        /// Uses the same index as the items of cmbCoupon, which SelectedIndexChanged relies on to
        /// find the segment.
        /// </summary>
        List<PNRSegment> mlstCoupon = new List<PNRSegment>();

        private System.ComponentModel.IContainer components = null;
        private Label lblTicket;
        private Label lblCoupon;
        private ComboBox cmbCoupon;
        private DataGridView grdFare;
        private DataGridViewTextBoxColumn clmLine;
        private DataGridViewTextBoxColumn clmFare;
        private DataGridViewTextBoxColumn clmFareBasis;
        private TextBox txtRule;
        private Button btnClose;

        /// <summary>
        /// strSector (origin and destination, e.g. "BOMDEL") picks the coupon shown first, else
        /// the first open coupon; strAirline, when given, replaces the coupon's carrier in the
        /// fare display.
        /// </summary>
        public frmFareRule(PNRTicket objPNRTicket, string strSector, string strAirline)
        {
            InitializeComponent();
            mPNRTicket = objPNRTicket;
            mSector = strSector;
            mAirline = strAirline;
        }

        private void frmFareRule_Load(object sender, EventArgs e)
        {
            try
            {
                lblTicket.Text = "Ticket " + mPNRTicket.TicketNumber;
                // A null segment list becomes empty, so no coupon is listed or selected.
                mlstCoupon = mPNRTicket.PNRAllSegmentList ?? new List<PNRSegment>();
                int iSelect = -1;
                for (int i = 0; i < mlstCoupon.Count; i++)
                {
                    PNRSegment seg = mlstCoupon[i];
                    cmbCoupon.Items.Add(seg.DepartureAirport + "-" + seg.ArrivalAirport + "  " + seg.FlightDate + "  " + seg.Flight + " " + seg.FlightNumber + "  " + seg.FareBasisFull + "  " + seg.Coupon);
                    // With mSector "BOMDEL", the first BOM-DEL segment wins; an empty mSector
                    // turns this match off.
                    if (iSelect == -1 && mSector != "" && seg.DepartureAirport + seg.ArrivalAirport == mSector)
                        iSelect = i;
                }
                if (iSelect == -1)
                    iSelect = Math.Max(0, mlstCoupon.FindIndex(s => s.Coupon == "OPEN"));
                // Setting SelectedIndex raises SelectedIndexChanged, which loads the fares; with
                // no coupons, index 0 would be out of range.
                if (mlstCoupon.Count > 0)
                    cmbCoupon.SelectedIndex = iSelect;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void cmbCoupon_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                PNRSegment seg = mlstCoupon[cmbCoupon.SelectedIndex];
                string strAirline = mAirline != "" ? mAirline : seg.Flight;
                // The fare display of the sector on the travel date as at the issue date, e.g.
                // FDBOMDEL10Mar99.T01Mar24/AI.
                string strCommand = "FD" + seg.DepartureAirport + seg.ArrivalAirport + Convert.ToDateTime(seg.FlightDate).ToString("ddMMMyy")
                    + ".T" + Convert.ToDateTime(mPNRTicket.TicketIssueDate).ToString("ddMMMyy") + "/" + strAirline;
                List<FareDetail> lstFare = clsFP.GetFareRule(strCommand, strAirline);
                // The grid is cleared only after GetFareRule returns, so if that call throws, the
                // previous coupon's lines stay on screen.
                grdFare.Rows.Clear();
                txtRule.Text = "";
                int iSelect = 0;
                for (int i = 0; i < lstFare.Count; i++)
                {
                    // The display numbers its fare lines from 1 in the order GetFareRule reads them.
                    grdFare.Rows.Add((i + 1).ToString(), lstFare[i].Fare, lstFare[i].FareBasis);
                    if (lstFare[i].FareBasis == seg.FareBasis && iSelect == 0)
                        iSelect = i;
                }
                if (lstFare.Count > 0)
                {
                    // Setting CurrentCell does not raise CellClick, so the rule text is loaded
                    // explicitly.
                    grdFare.CurrentCell = grdFare[0, iSelect];
                    ShowRule(iSelect);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void grdFare_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex -1 is a click on the column header.
                if (e.RowIndex > -1)
                    ShowRule(e.RowIndex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The rule text of a fare line (FN*n), "@" turned into line breaks.
        /// </summary>
        private void ShowRule(int iRow)
        {
            // Column 0 holds the 1-based line number, so grid row 2 sends "FN*3".
            txtRule.Text = clsFP.GetFareDetailRule("FN*" + grdFare[0, iRow].Value).Replace("@", Environment.NewLine);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTicket = new System.Windows.Forms.Label();
            this.lblCoupon = new System.Windows.Forms.Label();
            this.cmbCoupon = new System.Windows.Forms.ComboBox();
            this.grdFare = new System.Windows.Forms.DataGridView();
            this.clmLine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmFare = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmFareBasis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtRule = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdFare)).BeginInit();
            this.SuspendLayout();
            //
            // lblTicket
            //
            this.lblTicket.AutoSize = true;
            this.lblTicket.Location = new System.Drawing.Point(12, 12);
            this.lblTicket.Name = "lblTicket";
            this.lblTicket.Size = new System.Drawing.Size(60, 20);
            this.lblTicket.TabIndex = 0;
            this.lblTicket.Text = "Ticket";
            //
            // lblCoupon
            //
            this.lblCoupon.AutoSize = true;
            this.lblCoupon.Location = new System.Drawing.Point(12, 45);
            this.lblCoupon.Name = "lblCoupon";
            this.lblCoupon.Size = new System.Drawing.Size(64, 20);
            this.lblCoupon.TabIndex = 1;
            this.lblCoupon.Text = "Coupon";
            //
            // cmbCoupon
            //
            this.cmbCoupon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCoupon.Location = new System.Drawing.Point(90, 42);
            this.cmbCoupon.Name = "cmbCoupon";
            this.cmbCoupon.Size = new System.Drawing.Size(560, 28);
            this.cmbCoupon.TabIndex = 2;
            this.cmbCoupon.SelectedIndexChanged += new System.EventHandler(this.cmbCoupon_SelectedIndexChanged);
            //
            // grdFare
            //
            this.grdFare.AllowUserToAddRows = false;
            this.grdFare.AllowUserToDeleteRows = false;
            this.grdFare.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmLine,
            this.clmFare,
            this.clmFareBasis});
            this.grdFare.Location = new System.Drawing.Point(12, 80);
            this.grdFare.MultiSelect = false;
            this.grdFare.Name = "grdFare";
            this.grdFare.ReadOnly = true;
            this.grdFare.RowHeadersVisible = false;
            this.grdFare.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdFare.Size = new System.Drawing.Size(300, 380);
            this.grdFare.TabIndex = 3;
            this.grdFare.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdFare_CellClick);
            //
            // clmLine
            //
            this.clmLine.HeaderText = "Line";
            this.clmLine.Name = "clmLine";
            this.clmLine.Width = 50;
            //
            // clmFare
            //
            this.clmFare.HeaderText = "Fare";
            this.clmFare.Name = "clmFare";
            this.clmFare.Width = 110;
            //
            // clmFareBasis
            //
            this.clmFareBasis.HeaderText = "Fare Basis";
            this.clmFareBasis.Name = "clmFareBasis";
            this.clmFareBasis.Width = 120;
            //
            // txtRule
            //
            this.txtRule.Font = new System.Drawing.Font("Courier New", 9F);
            this.txtRule.Location = new System.Drawing.Point(322, 80);
            this.txtRule.Multiline = true;
            this.txtRule.Name = "txtRule";
            this.txtRule.ReadOnly = true;
            this.txtRule.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtRule.Size = new System.Drawing.Size(520, 380);
            this.txtRule.TabIndex = 4;
            this.txtRule.WordWrap = false;
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(737, 470);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 30);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // frmFareRule
            //
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(854, 512);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtRule);
            this.Controls.Add(this.grdFare);
            this.Controls.Add(this.cmbCoupon);
            this.Controls.Add(this.lblCoupon);
            this.Controls.Add(this.lblTicket);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFareRule";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fare Rule";
            this.Load += new System.EventHandler(this.frmFareRule_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdFare)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
