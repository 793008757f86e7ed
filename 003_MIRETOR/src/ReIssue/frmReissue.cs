/*
 * Sets up a ticket reissue form from host terminal data and keeps the whole session's state in
 * instance fields. The argument constructor first emulates the given PCC, then looks up the PNR
 * and stores the ticket number, client name, commission, cabin and BA number. Only after that does
 * the Load handler run, computing the transaction fee and showing only the ticket tab. It then
 * fills the PTC list, builds the ticket-details grid and calls loadTickets, which resets the
 * per-PNR lists and fills the ticket selector. The grid has to be built before loadTickets,
 * because loadTickets writes cells by column index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using MIRETOR;
using MIRETOR.ProductLicensingService;
using System.ServiceModel;
using System.Security.Cryptography;
using MIRETOR.DB;

namespace ReIssue
{
    public partial class frmReissue : Form
    {
        /// <summary>
        /// Database access object, obtained from clsCommon.GetDBObject in the parameterless
        /// constructor. Every construction path sets it, because the argument constructor chains to
        /// that one.
        /// </summary>
        IDB mIReissuedb;
        /// <summary>
        /// Holds the caption used on every message box. It is read once when the form is created,
        /// so a later change to clsCommon.GlbStrApp, such as the one in the argument constructor,
        /// does not reach this copy.
        /// </summary>
        string constmsg = clsCommon.GlbStrApp;
        string BookingDate = string.Empty;
        double grandTotal;
        /// <summary>
        /// Pieces of the ticket argument after splitting on '_'. It is only filled by the argument
        /// constructor.
        /// </summary>
        String[] tktno;
        string mstrReIssueType = string.Empty;
        string mstrReIssueFop = string.Empty;
        string mstrfrmText = string.Empty;
        Boolean IsFareBreakOriginisIndia = false;
        /// <summary>
        /// Passed to every clsFP.GetGalPNRsandIATA call in this form, so the constructor lookup and
        /// loadTickets share one instance.
        /// </summary>
        HostAccess.TerminalEmulationClass TE = new HostAccess.TerminalEmulationClass();
        List<UDID> mlstUDIT = new List<UDID>();
        /// <summary>
        /// Per-PNR collections. loadTickets clears several of them, so that reloading never mixes
        /// data from an earlier ticket with the current one.
        /// </summary>
        List<PNRTicket> lstPNRTicket = new List<PNRTicket>();
        PNRTicket mPNRTicket = new PNRTicket();
        List<PNRPax> objlstPNRPax = new List<PNRPax>();
        List<PNRSegment> lstPNRSegment = new List<PNRSegment>();
        List<PNRSegment> lstPNRHistoricalSegment = new List<PNRSegment>();
        List<FareDspl> mlstFareDspl = new List<FareDspl>();
        List<Tax> mlstOrgTktTax = new List<Tax>();
        string mdomIntChangeFee = string.Empty;
        string maddNpCmd = string.Empty;
        string mPNR = string.Empty;
        FareFiled mFareFiled = new FareFiled();
        ChangeFee mChgFee;
        List<ChangeFee> mlstChangeFee = new List<ChangeFee>();
        string mstrSelTktNo = string.Empty;
        string mstrEQVCurrency = string.Empty;
        string mPaxNo = string.Empty;
        string mGalPNR = string.Empty;
        string mCurrentPCC = string.Empty;
        /// <summary>
        /// Kept as a string, with "0" as its starting text rather than empty.
        /// </summary>
        string mFBaseFare = "0";
        string mLastFareFileNo = string.Empty;
        String mTktTypeSelected = "Tickets";
        String mfareConsturction = string.Empty;
        string mJnTaxAmt = string.Empty;
        string mF2TaxAmt = string.Empty;
        string mG1TaxAmt = string.Empty;
        string mNUC = string.Empty;
        string mEQV = string.Empty;
        /// <summary>
        /// Copied from clsCommon.glbCurrency at construction. A later change to the global value
        /// does not update this field.
        /// </summary>
        string mCurrency = clsCommon.glbCurrency;
        string mCommandArgTicketNo = string.Empty;
        string mCommandArgClientName = string.Empty;
        string mCommandArgcommision = string.Empty;
        /// <summary>
        /// Starts as null, unlike the other lists, so code reading it must handle the case where no
        /// card list has been set yet.
        /// </summary>
        List<CreditCard> lstCreditCard = null;
        List<ReIssueTax> mlstReIssueTax = new List<ReIssueTax>();
        String mticketno = string.Empty;
        String mcabin = string.Empty;
        String mBANumber = string.Empty;
        /// <summary>
        /// Fixed four-slot arrays.
        /// </summary>
        string[] arrAttentionTo = new string[4];
        string[] arrIVMAIL = new string[4];
        private GDSReissue _objGDSReissue = new GDSReissue();

        /// <summary>
        /// ticketNumbers is replaced in loadTickets with the list from clsFP.GetTotTkt and then
        /// bound to cmbTicket.
        /// </summary>
        List<string> filterPNRTICKET = new List<string>();
        List<string> ticketNumbers = new List<string>();

        int count = 0;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private ComboBox cmbTicket;
        private Label label2;
        private GroupBox grpAddCollect;
        private ComboBox cmbFop1CreditCard;
        private TextBox txtFop1CVV;
        private TextBox txtInvoice2;
        private DateTimePicker dtpFop1Cardexp;
        private TextBox txtFop1CardNo;
        private TextBox txtFop1Cash;
        private TextBox txtFop1CardCode;
        private TextBox txtInvoice1;
        private Panel pnlFop1;
        private Label lblCardNo;
        private Label lblFopCash;
        private Label label32;
        private Label lblCardExp;
        private Label lblCCCode;
        private Label lblAddCollection;
        private Panel pnlFop2;
        private ComboBox cmbCreditCard2;
        private TextBox txtFop2AppCode;
        private DateTimePicker dtpFop2Cardexp;
        private TextBox txtFop2CardNo;
        private TextBox txtFop2CardCode;
        private TextBox txtFop2Cash;
        private ComboBox cmbFop2;
        private Label label8;
        private ComboBox cmbFop1;
        private Label label9;
        private GroupBox grpRefund;
        private RadioButton rdoRefundNo;
        private RadioButton rdoRefundYes;
        private Label lblRefund;
        private TabControl tbReIssueTicket;
        private TabPage TbTicket;
        private Panel pnlTabInner;
        private GroupBox groupBox3;
        private DataGridView grdTktDetails;
        private TabPage TbChangeFee;
        private Panel pnlTaxFare;
        private GroupBox groupBox1;
        private DataGridView grdAddRemoveTaxes;
        private GroupBox grpFare;
        private DataGridView grdTaxFare;
        private TabPage tbCancelSeg;
        private TabPage tbTicketModifiers;
        private GroupBox grpTktModifiers;
        private TextBox txtPlattingCarrier;
        private Label label24;
        private TextBox txtValueCode;
        private Label label21;
        private TextBox txtCarCode;
        private Label label20;
        private Panel grpITBT;
        private Label lblBaseFareRemark;
        private Label lblITBTBaseFare;
        private TextBox txtITBTBaseFare;
        private Label lblBaseFareCurrency;
        private TextBox txtTourcode;
        private Label label22;
        private TextBox txtCommission;
        private Label label19;
        private TabPage tbReIssue;
        private CheckBox chkAgreeAmount;
        private Button btnClose;
        private Button btnTktNext;
        private GroupBox grpOCardDetail;
        private DateTimePicker dtpOrgFopExp;
        private Label label5;
        private TextBox txtOrgFopCardNo;
        private Label label6;
        private TextBox txtOrgFopCCCode;
        private Label label7;
        private Label label1;
        private TextBox txtOriginalFOP;
        private GroupBox groupBox2;
        private DataGridView grdItinerary;
        private CheckBox chkCancelSegment;
        private Button btnRefresh;
        private Label lblWait;
        private ComboBox cmbServiceTax;
        private Label lblChangeFee;
        private Label lblChgFeeMode;
        private TextBox txtFop1AppCode;
        private Label lblCardCVV;
        private TabPage tbFare;
        private Panel panel4;
        private DataGridView grdFBFare;
        private Button ChkFareRule;
        private Button btnSendFQ;
        private TabPage tbIssueEMD;
        private Panel panel6;
        private Label label14;
        private TextBox txtEMDChangefee1;
        private Label label11;
        private TextBox txtEMDSTax1;
        private TextBox txtEMDTicketNo;
        private Label label15;
        private TextBox txtEMDPax;
        private Label label16;
        private TextBox txtEMDRFISC1;
        private Label label17;
        private TextBox txtEMDRFIC1;
        private Label label18;
        private TextBox txtEMDDescription1;
        private Label label23;
        private Button btnUpdate;
        private GroupBox grpChangeFee;
        private Label lblChangFeeTaxCode;
        private RadioButton rdoEMD;
        private RadioButton rdoQSurcharges;
        private RadioButton rdoTax;
        private TabPage tbManualFare;
        private Panel panel5;
        private DataGridView grdManualFare;
        private DataGridView grdManualTax;
        private TextBox txtManualPlattingCarrier;
        private Label label39;
        private TextBox txtManualFareConstruction;
        private Label label12;
        private GroupBox groupBox4;
        private TextBox txtManualBaseROE;
        private TextBox txtManualEqvFare;
        private TextBox txtManualBaseFare;
        private TextBox txtManualEqvFareCurr;
        private TextBox txtManualBaseFareCurr;
        private Label label13;
        private Label label26;
        private Label label28;
        private TextBox txtOrgCCExp;
        private Button btnAddTicket;
        private TextBox txtEndorsement1;
        private Label label10;
        private TextBox txtEndorsement3;
        private Label label30;
        private TextBox txtEndorsement2;
        private Label label29;
        private Button btnFareDisplay;
        private TabPage tbFarePreview;
        private Panel panel7;
        private DataGridView grdFarePreview;
        private Label lblEMD1;
        private TextBox txtEMDDescription2;
        private TextBox txtEMDRFIC2;
        private TextBox txtEMDRFISC2;
        private TextBox txtEMDChangefee2;
        private TextBox txtEMDSTax2;
        private Panel pnlFOP;
        private TextBox txtEMDCommission;
        private Label label27;
        private TextBox txtEMDEndorsements;
        private Label label25;
        private GroupBox grpEmdFop;
        private TextBox txtEMDInvoice2;
        private TextBox txtEMDInvoice1;
        private ComboBox cmbEMDCreditCard;
        private TextBox txtEMDFopAppCode;
        private Label label31;
        private TextBox txtEMDFopCVV;
        private DateTimePicker dtpEMDFopCardexp;
        private TextBox txtEMDFopCardNo;
        private TextBox txtEMDFopCashAmt;
        private TextBox txtemdFopCardCode;
        private Panel pnlEMDFop;
        private Label lblEMDCardCVV;
        private Label lblEMDCardNo;
        private Label lblEMDFopCash;
        private Label label36;
        private Label lblEMDCardExp;
        private Label lblEmdCCCode;
        private ComboBox cmbEMDFop;
        private Label label40;
        private TextBox txtRefundEnd3;
        private Label lblRefundEnd3;
        private TextBox txtRefundEnd2;
        private Label lblRefundEnd2;
        private TextBox txtRefundEnd1;
        private Label lblRefunEnd1;
        private Label lblNetTkt;
        private Label lblEMD2;
        private TabPage tbFQ;
        private GroupBox groupBox6;
        private TextBox txtFareDetails1;
        private CheckBox chkSelectFQ2;
        private CheckBox chkSelectFQ1;
        private TextBox txtFareDetails2;
        private Button btnTktProfile;
        private Button btnReissueProfile;
        private Button btnProfileIssueEMD;
        private TextBox txtZP;
        private Label lblZP;
        private TextBox txtXF;
        private Label lblXF;
        private CheckBox chkBuildManualFare;
        private ComboBox cmbChangeFeeTaxCode;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Tax;
        private DataGridViewTextBoxColumn TaxValue;
        private DataGridViewTextBoxColumn GroupTax;
        private CheckBox chkInvChanges;
        private TextBox txtEMDNofee2;
        private TextBox txtEMDNofee1;
        private Label label35;
        private Label label37;
        private Label lblMsg;
        private Label lblTourRule;
        private Button btnAddSegment;
        private TextBox txtTicketNo;
        private TabPage tbRemarks;
        private GroupBox grpRemarks;
        private TextBox txtRemNormalFare;
        private Label label33;
        private TextBox txtRemLowestFare;
        private Label lblLowestfare;
        private TextBox txtRemHighestfare;
        private Label label38;
        private Label label41;
        private Label lblReasonCode1;
        private GroupBox groupBox5;
        private Label label42;
        private TextBox txtUDID8_1;
        private Label label49;
        private TextBox txtUDID7;
        private Label label50;
        private TextBox txtUDID6;
        private Label label47;
        private TextBox txtUDID5;
        private Label label48;
        private TextBox txtUDID4;
        private Label label45;
        private TextBox txtUDID3;
        private Label label46;
        private TextBox txtUDID2_1;
        private Label label43;
        private TextBox txtUDID1_1;
        private Label label44;
        private Label lblUDIT8_2;
        private Label lblUDIT8_1;
        private TextBox txtUDID8_2;
        private Label label51;
        private TextBox txtUDID1_2;
        private TextBox txtUDID2_3;
        private Label label53;
        private Label label52;
        private TextBox txtUDID2_2;
        private Label label54;
        private TextBox txtUDID1_3;
        private Panel panel8;
        private PictureBox agencyLogo;
        private Label lblUDIDValidation;
        private Label lblImageMessage;
        private TextBox txtRemOtherRemarks;
        private Label label55;
        private ComboBox cmbTicketingOffice;
        private Label lblTicketingOffice;
        private ComboBox cmbReasonCode;
        private Label lblReasonCode;
        private TextBox txtInvoiceEmail4;
        private TextBox txtInvoiceEmail3;
        private TextBox txtInvoiceEmail2;
        private TextBox txtInvoiceEmail1;
        private Label lblInvoice;
        private TextBox txtItineraryEmail4;
        private TextBox txtItineraryEmail3;
        private TextBox txtItineraryEmail2;
        private TextBox txtItineraryEmail1;
        private Label lblitinerary;
        private Label lblETSReferences;
        private Label lblETSCallCharges;
        private TextBox txtETSReferences;
        private TextBox txtETSCallCharges;
        private CheckBox chkETS;
        private TextBox txtOrderBy;
        private Label lblOrderby;
        private DataGridView grdFQ;
        private Panel pnlFQ;
        private CheckBox chkBrandedFare;
        private CheckBox chkCmdPreview;
        private ComboBox cmbFareType;
        private TextBox txtBrandedFareNo;
        private Label lblFareType;
        private CheckBox chkgrdFQ;
        private Label label3;
        private TextBox txtFareNo;
        private TextBox txtAccountCode;
        private Label label4;
        private Button btnQuotation;
        private CheckBox chkUsePTCOnly;
        private ComboBox cmbPTC;
        private TextBox txtAge;
        private Label lblAge;
        private TextBox txtAddoffPoint;
        private CheckBox chkAddoffPoint;
        private PictureBox SOLSARIALogo;
        private ComboBox cmbGSTonNOShow;
        private GroupBox grpCancelFareField;
        private TextBox txtFareFieldNo;
        private Label lblFareFieldNo;
        private TextBox txtEMDN72;
        private TextBox txtEMDN71;
        private Label lblN7;
        private GroupBox grpN7Tax;
        private ComboBox cmbClass;
        private Label lblProvideClass;
        private DataGridViewCheckBoxColumn Column1;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;


        /// <summary>
        /// Builds the designer controls before anything else uses them. The argument constructor
        /// chains here, so its control changes always run against initialized controls.
        /// </summary>
        public frmReissue()
        {
            InitializeComponent();
            // Saves the designer caption before any code changes Text.
            mstrfrmText = Text;
            mIReissuedb = clsCommon.GetDBObject();
            // Loads the logo images into the two picture boxes and the message label.
            clsCommon.ImageLogo(lblImageMessage, agencyLogo, SOLSARIALogo);
        }

        /// <summary>
        /// Opens the form for one ticket passed in from outside. On a failed PCC emulation or PNR
        /// lookup it shows a message and returns early, so the later field and control settings are
        /// skipped. The form object is still created, and its Load handler still runs if the form
        /// is shown.
        /// </summary>
        public frmReissue(string ticketNo, string PNR, string PCC, string clientName, string commision, string ticketingCity, string cabin, string BANumber)
            : this()
        {
            // Any exception here is shown with a Stop icon and not rethrown, so the caller still
            // gets a form object.
            try
            {
                // Clears the label text before any lookup, so an early return does not leave the
                // designer text in place.
                lblUDIT8_2.Text = "";
                string PCCEmluateStatus = string.Empty;
                // The "I" command is sent before emulation. Its reply is not checked.
                clsFP.SendCommand("I");
                PCCEmluateStatus = clsFP.EmulatePCC(PCC);
                // Success is judged only by the reply text containing "PROCEED". Any other reply
                // counts as failure.
                if (!PCCEmluateStatus.Contains("PROCEED"))
                {
                    // A reply asking to sign in ends the whole application rather than just this
                    // form.
                    if (PCCEmluateStatus.Contains("SIGN IN"))
                    {
                        Application.Exit();
                    }
                    else
                    {
                        // Any other failed reply leaves the form in its default state, with no
                        // ticket argument stored.
                        MessageBox.Show("Unable to emulate to PCC " + PCC, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // The PNR is looked up only after emulation succeeds, so the lookup runs under the
                // requested PCC.
                GalPNR gPNR = new GalPNR();
                clsFP.GetGalPNRsandIATA(TE, PNR, gPNR);
                // An empty PNR in the result means the lookup failed. The result's Message is
                // shown instead, and the global mode is not changed.
                if (string.IsNullOrEmpty(gPNR.PNR))
                {
                    MessageBox.Show(gPNR.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // This sets the application-wide mode, not just this form's, so the check below
                // and every later form opened see it too. In loadTickets it also enables
                // filtering by the passed ticket number.
                clsCommon.GlbStrApp = "Post Issuance Facilitator";
                // The ticket argument is split on '_'. For example, "1234567890123_X" becomes
                // "1234567890123".
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    // With no underscore, Split returns a single element holding the whole string,
                    // so both fields receive ticketNo unchanged.
                    tktno = ticketNo.Split('_');
                    mCommandArgTicketNo = tktno[0];
                    mticketno = tktno[0];
                }
                else
                {
                    mCommandArgTicketNo = ticketNo;
                    mticketno = ticketNo;
                }
                // Stored for later steps. The constructor does not validate them.
                mCommandArgClientName = clientName;
                mCommandArgcommision = commision;
                ticketingCity = ticketingCity.ToUpper().Trim();
                if (ticketingCity == "DEL")
                { ticketingCity = "DELHI"; }
                else if (ticketingCity == "BOM")
                { ticketingCity = "MUMBAI"; }
                else if (ticketingCity == "BLR")
                { ticketingCity = "BANGALORE"; }
                // In this mode a ticket-number text box is shown and the ticket combo is hidden,
                // so the user does not pick from a list.
                txtTicketNo.Visible = true;
                btnAddTicket.Visible = false;

                // Cancel-segment starts checked and the quotation button is shown for tickets
                // opened this way.
                chkCancelSegment.Checked = true;
                btnQuotation.Visible = true;
                cmbTicket.Visible = false;
                // The cabin is copied into mPNRTicket.TicketFareType later, in frmReissue_Load.
                mcabin = cabin;
                mBANumber = BANumber;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Runs after whichever constructor was used. Any exception from the helpers, including
        /// those logged and rethrown by loadTickets and intializeTktDetailGrid, ends up in the
        /// single message box at the bottom.
        /// </summary>
        private void frmReissue_Load(object sender, EventArgs e)
        {
            try
            {
                // The fee is fetched before any tab or grid setup, so a failure here stops the
                // rest of the load.
                GetTransactionFee();
                // Rebuilds the tab set so that only the ticket tab is visible at first. Layout is
                // suspended so the control is not redrawn after each change.
                tbReIssueTicket.SuspendLayout();
                tbReIssueTicket.TabPages.Clear();
                tbReIssueTicket.TabPages.Add(TbTicket);
                tbReIssueTicket.TabPages.Remove(TbChangeFee);
                tbReIssueTicket.ResumeLayout();
                // Selects the first fare type so the combo never starts blank.
                cmbFareType.SelectedIndex = 0;

                // Each key/value pair becomes one "key-value" item; for example, the pair
                // ("K","V") is added as "K-V". The placeholder is inserted afterwards at index 0
                // and selected, so nothing real is chosen by default.
                Dictionary<string, string> lstPTC = ListOfPTC();
                foreach (KeyValuePair<string, string> ptc in lstPTC)
                {
                    cmbPTC.Items.Add(ptc.Key + "-" + ptc.Value);
                }
                cmbPTC.Items.Insert(0, "--SELECT--");
                cmbPTC.SelectedIndex = 0;
                // Must run before loadTickets. loadTickets writes cells by the same column
                // indexes, and those columns exist only after the column count is set here.
                intializeTktDetailGrid();
                loadTickets();
                bindServiceTax();
                // With no user id set, the profile buttons are hidden and the original card group
                // is shown. Otherwise the reverse applies, so exactly one of the two ways of
                // supplying card details is visible.
                if (clsCommon.glbUAPIUserId == "")
                {
                    btnReissueProfile.Visible = false;
                    grpOCardDetail.Visible = true;
                    btnProfileIssueEMD.Visible = false;
                    btnTktProfile.Visible = false;
                }
                else
                {
                    btnReissueProfile.Visible = true;
                    grpOCardDetail.Visible = false;
                    btnProfileIssueEMD.Visible = true;
                    btnTktProfile.Visible = true;

                }
                // Copies the cabin passed to the argument constructor. With the parameterless
                // constructor, mcabin is still empty at this point.
                mPNRTicket.TicketFareType = mcabin;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Resets per-PNR state and fills the ticket selector. Errors are logged with their stack
        /// trace and rethrown, so frmReissue_Load's handler is the one that reports them to the
        /// user.
        /// </summary>
        private void loadTickets()
        {
            try
            {
                // Calls clsFP.GetGalPNRsandIATA with "R", then takes both the PNR and the booking
                // date from the result.
                GalPNR gPNR = new GalPNR();
                clsFP.GetGalPNRsandIATA(TE, "R", gPNR);
                mPNR = gPNR.PNR;
                objlstPNRPax = null;
                lstPNRSegment.Clear();
                mlstFareDspl.Clear();
                mlstReIssueTax.Clear();
                mlstOrgTktTax.Clear();
                // A new FareFiled object replaces the old one, so values from an earlier ticket do
                // not carry over.
                mFareFiled = new FareFiled();

                // The ticket list is sorted before anything is inserted, so any placeholder added
                // later stays first.
                ticketNumbers = clsFP.GetTotTkt();
                ticketNumbers.Sort();

                // The filter applies only in this mode and only when more than ten characters of
                // ticket number were passed. For example, "1234567890123" keeps just the entries
                // containing it, and a shorter or empty value falls through to the full list.
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator" && mCommandArgTicketNo.Length > 10)
                {
                    // The filtered list can be empty if no ticket contains the number. In that
                    // case the combo has no items and no placeholder.
                    cmbTicket.DataSource = ticketNumbers.Where(x => x.Contains(mCommandArgTicketNo)).ToList();
                }
                else
                {
                    // The prompt is inserted into the same list object that is then bound, so
                    // index 0 of ticketNumbers is the prompt from here on.
                    ticketNumbers.Insert(0, "Please select Ticket Number");
                    cmbTicket.DataSource = ticketNumbers;
                }

                mGalPNR = gPNR.PNR;
                // The trip type is reset to "DOM" on every load, whatever was set for a previous
                // ticket.
                _objGDSReissue.Trip = "DOM";
                BookingDate = gPNR.BookingDate;
                // The first row is filled only when the grid already has a row. The cells are
                // addressed by the column indexes set in intializeTktDetailGrid.
                if (grdTktDetails.Rows.Count > 0)
                {
                    grdTktDetails[Convert.ToInt16(clsCommon.ReissuegrdTkt.BookingDate), 0].Value = BookingDate;
                    grdTktDetails[Convert.ToInt16(clsCommon.ReissuegrdTkt.PNR), 0].Value = mGalPNR;
                    // Plating carrier is read from mPNRTicket, which this method does not fill, so
                    // the cell shows whatever that object holds at this moment.
                    grdTktDetails[Convert.ToInt16(clsCommon.ReissuegrdTkt.PlattingCarrier), 0].Value = mPNRTicket.PlattingCarrier;
                }
                loadCCDetails();
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                throw;
            }
        }


        /// <summary>
        /// Builds the ticket-details columns by position. Each column's index comes from the
        /// clsCommon.ReissuegrdTkt enum, so adding or moving a column means changing the enum,
        /// including totalCols.
        /// </summary>
        void intializeTktDetailGrid()
        {
            try
            {
                // Removes any binding before clearing rows, because DataGridView does not allow
                // Rows.Clear while a data source is bound.
                grdTktDetails.DataSource = null;
                grdTktDetails.Rows.Clear();
                // The column count comes from the enum's totalCols value. Every index used below
                // must be lower than it, or the Columns lookup throws.
                grdTktDetails.ColumnCount = Convert.ToInt16(clsCommon.ReissuegrdTkt.totalCols);
                grdTktDetails.ReadOnly = false;
                // Turning off column generation keeps a later data source from adding columns.
                // Bound values reach these columns only through the DataPropertyName settings.
                grdTktDetails.AutoGenerateColumns = false;
                int iCol;

                // PNR and Ticketing PCC are left editable, unlike the two date columns.
                iCol = Convert.ToInt16(clsCommon.ReissuegrdTkt.PNR);
                grdTktDetails.Columns[iCol].HeaderText = "PNR";
                grdTktDetails.Columns[iCol].DataPropertyName = "PNR";
                grdTktDetails.Columns[iCol].Visible = true;
                grdTktDetails.Columns[iCol].Width = 100;
                grdTktDetails.Columns[iCol].ReadOnly = false;

                iCol = Convert.ToInt16(clsCommon.ReissuegrdTkt.Pcc);
                grdTktDetails.Columns[iCol].HeaderText = "Ticketing PCC";
                grdTktDetails.Columns[iCol].DataPropertyName = "TicketPCC";
                grdTktDetails.Columns[iCol].Visible = true;
                grdTktDetails.Columns[iCol].Width = 150;
                grdTktDetails.Columns[iCol].ReadOnly = false;

                iCol = Convert.ToInt16(clsCommon.ReissuegrdTkt.BookingDate);
                grdTktDetails.Columns[iCol].HeaderText = "Booking Date";
                grdTktDetails.Columns[iCol].DataPropertyName = "BookingDate";
                grdTktDetails.Columns[iCol].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdTktDetails.Columns[iCol].Width = 150;
                // The booking date can be long, so it wraps and is read-only.
                grdTktDetails.Columns[iCol].ReadOnly = true;

                iCol = Convert.ToInt16(clsCommon.ReissuegrdTkt.TicketIssueDate);
                grdTktDetails.Columns[iCol].HeaderText = "Issue Date";
                grdTktDetails.Columns[iCol].DataPropertyName = "TicketIssueDate";
                grdTktDetails.Columns[iCol].ReadOnly = true;
                grdTktDetails.Columns[iCol].Width = 150;


                // The passenger number column is bound but hidden, so it carries its value without
                // showing it.
                iCol = Convert.ToInt16(clsCommon.ReissuegrdTkt.Paxnumber);
                grdTktDetails.Columns[iCol].HeaderText = "Pax number";
                grdTktDetails.Columns[iCol].DataPropertyName = "PaxNo";
                grdTktDetails.Columns[iCol].Visible = false;


                iCol = Convert.ToInt16(clsCommon.ReissuegrdTkt.PlattingCarrier);
                grdTktDetails.Columns[iCol].HeaderText = "Plating Carrier";
                grdTktDetails.Columns[iCol].DataPropertyName = "PlattingCarrier";
                grdTktDetails.Columns[iCol].Visible = true;
                grdTktDetails.Columns[iCol].Width = 250;
            }
            catch (Exception ex)
            {
                // Logs, then rethrows with "throw;" so that the caller's handler still receives
                // the exception with its original stack trace.
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                throw;
            }
        }
    }
}
