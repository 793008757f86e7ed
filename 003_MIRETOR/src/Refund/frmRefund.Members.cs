/*
 * Carries out a refund of one ticket, in steps, against the host terminal. The booking is read
 * into passenger, segment and ticket lists, and the chosen ticket's details fill the first group.
 * The host's refund screen is kept as raw text in mstrComandScreen, and positions in mlstScreen1
 * let edited values be written back into it before it is sent. Later groups start locked and are
 * unlocked as steps succeed: the second step validates, logs and sends the first screen, then
 * fills the tax grids from the reply. PrepareForm returns the inputs and refund state to the
 * start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using MIRETOR;

namespace Refund
{
    public partial class frmRefund : Form
    {
        /// <summary>
        /// Caption of every message box on this form.
        /// </summary>
        string M_CONST_MSG = clsCommon.GlbStrApp;
        /// <summary>
        /// Terminal session passed to the clsFP readers in LoadPNR.
        /// </summary>
        HostAccess.TerminalEmulationClass TE = new HostAccess.TerminalEmulationClass();
        /// <summary>
        /// Holds the ticket read by GetTicketDetails. TktNoChange shows index 0, and PrepareForm
        /// empties the list.
        /// </summary>
        List<PNRTicket> lstPNRTicket = new List<PNRTicket>();
        List<PNRPax> objlstPNRPax = new List<PNRPax>();
        List<PNRSegment> lstPNRSegment = new List<PNRSegment>();
        List<PNRSegment> lstPNRHistoricalSegment = new List<PNRSegment>();
        /// <summary>
        /// Position, type and shown value of each editable first-screen field. btnConti2_Click
        /// writes each value back at POS with the width of Value and skips entries whose POS is
        /// negative.
        /// </summary>
        List<STRUCT_SCREEN_DATA> mlstScreen1 = new List<STRUCT_SCREEN_DATA>();
        /// <summary>
        /// Raw text of the host screen in use: the first refund screen until btnConti2_Click
        /// succeeds, and the tax screen after that.
        /// </summary>
        string mstrComandScreen = string.Empty;
        string mstrRefundAmtCash = string.Empty;
        string mstrRefundAmtCC = string.Empty;
        string mrefundTax = string.Empty;
        string mCCCode = string.Empty;
        string mCardNo = string.Empty;
        string mcardExp = string.Empty;
        string mTicketNo = string.Empty;
        string mPaxType = string.Empty;
        /// <summary>
        /// Index into lstPNRTicket of the ticket shown; TktNoChange sets it to 0.
        /// </summary>
        int mIselTktId = 0;
        int mintDIPos = -1;
        int mintTaxType, mintTaxAmountSize, mintCityCode;
        bool blnNetUpdate = false;
        bool blnXF = false;
        bool IsN7TaxExists = false;

        /// <summary>
        /// Opens the refund for the ticket passed by the caller. The PCC is emulated first; the
        /// booking already in the terminal is read when the form loads.
        /// </summary>
        public frmRefund(string TicketNo, string pcc, string PTC, string Client)
        {
            InitializeComponent();
            clsCommon.ImageLogo(lblImageMessage, agencyLogo, SOLSARIALogo);
            mTicketNo = TicketNo;
            mPaxType = PTC;
            if (pcc != "")
            {
                // As in frmReissue, only a reply containing "PROCEED" counts as emulated, and a
                // SIGN IN reply ends the application.
                string PCCEmluateStatus = clsFP.EmulatePCC(pcc);
                if (PCCEmluateStatus.Contains("SIGN IN"))
                {
                    Application.Exit();
                }
                else if (!PCCEmluateStatus.Contains("PROCEED"))
                {
                    // Only a message is shown here; the form is still built and the load goes on.
                    MessageBox.Show("Unable to emulate to PCC " + pcc, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void frmRefund_Load(object sender, EventArgs e)
        {
            try
            {
                // The remark tab is shown only while "Remark & MIR Text(DI)" is ticked.
                RemoveTicketTab(tbRemark);
                // Widths of the host slots: tax code 2, city 3, tax amount 8.
                mintTaxType = 2;
                mintCityCode = 3;
                mintTaxAmountSize = 8;
                // The tax screen has 20 tax slots and 20 airport-charge slots.
                grdTktTax.RowCount = 20;
                grdZptaxcity.RowCount = 20;
                FillPFCTaxGrid();
                lblMsg.Text = "";
                // The three later groups start locked. Each is recoloured right after its Enabled
                // is set, so only the start group reads as active.
                grpConti.Enabled = false;
                GrpConti();
                grpConti2.Enabled = false;
                GrpContiTwo();
                grpNext.Enabled = false;
                GrpNext();
                // There is no reset on the first load, since the fields are still empty. An
                // exception from reading the booking ends in the message box below.
                LoadPNR(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Reads passengers, itinerary, history and tickets of the booking in the terminal and
        /// fills the ticket list; the ticket passed at start is selected. With reset, the form is
        /// cleared first.
        /// </summary>
        private void LoadPNR(bool reset)
        {
            try
            {
                // With reset, PrepareForm clears the ticket list and the inputs before the booking
                // is read again. mTicketNo is kept, so the ticket passed at start is selected once
                // more.
                if (reset)
                {
                    PrepareForm();
                }
                // Passengers, current segments and segment history are all read through the same
                // terminal session, TE.
                objlstPNRPax = clsFP.GetPax(TE);
                lstPNRSegment = clsFP.GetAllItinerary(TE);
                lstPNRHistoricalSegment = clsFP.GetItineraryHistory(TE);
                cmbTktNo.Items.Clear();
                // Each entry is "ticket~name"; the list shows the ticket numbers.
                foreach (string strTkt in clsFP.GetTotTkt())
                {
                    // An entry without '~' is added whole. For example, "1234567890123~PAX" adds
                    // "1234567890123".
                    cmbTktNo.Items.Add(strTkt.Split('~')[0]);
                }
                // With no ticket passed at start, nothing is read, and the first group stays empty
                // until a ticket is chosen.
                if (mTicketNo != "")
                {
                    GetTicketDetails(mTicketNo);
                    TktNoChange();
                }
            }
            catch
            {
                // Rethrown so that the caller's message box reports it; the callers are
                // frmRefund_Load and btnReset_Click.
                throw;
            }
        }

        /// <summary>
        /// Shows the details of the ticket read by GetTicketDetails in the first group.
        /// </summary>
        private void TktNoChange()
        {
            try
            {
                // The fields are cleared first, so a ticket that was not found leaves them empty
                // instead of showing the previous ticket.
                txtPaxName.Text = "";
                txtTktPCC.Text = "";
                txtTktDate.Text = "";
                txtFOP.Text = "";
                if (lstPNRTicket.Count > 0)
                {
                    // GetTicketDetails reads only the chosen ticket, so it is the first one.
                    mIselTktId = 0;
                    PNRTicket objSelTkt = lstPNRTicket[mIselTktId];
                    txtPaxName.Text = objSelTkt.PaxName;
                    txtTktPCC.Text = objSelTkt.TicketPCC;
                    txtFOP.Text = objSelTkt.FOP;
                    DateTime dtIssue;
                    // TryParse uses the current culture. If the stored date does not parse,
                    // txtTktDate stays empty and dtpIssueDate keeps its earlier value.
                    if (DateTime.TryParse(objSelTkt.TicketIssueDate, out dtIssue))
                    {
                        dtpIssueDate.Value = dtIssue;
                        txtTktDate.Text = dtIssue.ToString("ddMMMyy");
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private void cmbTktNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The chosen ticket is read when the list is left (cmbTktNo_Leave).
                txtTktNo.Text = Convert.ToString(cmbTktNo.SelectedItem);
            }
            catch
            {
                throw;
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                LoadPNR(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Second step of the screen refund: the edited first-screen values are written back at
        /// the positions kept in mlstScreen1, the screen is sent, and the tax screen the host
        /// returns is read into the tax and airport-charge grids.
        /// </summary>
        private void btnConti2_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed validateConti2 stops the step before anything is logged or sent.
                if (!validateConti2())
                    return;
                // The card group is open only for other-GDS tickets paid by card; its values are
                // filled into the card fields of the next screen.
                if (grpOCardDetail.Enabled)
                {
                    // A rejected card leaves mCCCode, mCardNo and mcardExp unchanged.
                    if (!ValidateCardDetails(txtCCCode.Text.Trim(), txtCardNo.Text.Trim()))
                        return;
                    mCCCode = txtCCCode.Text.Trim();
                    mCardNo = txtCardNo.Text.Trim();
                    // The expiry is kept as four digits: the month, then the two-digit year.
                    mcardExp = dtpCardExp.Value.ToString("MMyy");
                }

                // The edited first-screen values are written to the secure log before the screen
                // is changed or sent.
                StringBuilder sb = new StringBuilder();
                sb.Append("*****************1st Screen REFUND New Value******************" + System.Environment.NewLine);
                sb.Append("AMOUNT VALUES" + System.Environment.NewLine);
                sb.Append("Paid CC                                                          " + txtPaidCC.Text + System.Environment.NewLine);
                sb.Append("Paid Cash                                                        " + txtPaidCash.Text + System.Environment.NewLine);
                sb.Append("Used CC                                                          " + txtUsedCC.Text + System.Environment.NewLine);
                sb.Append("Used Cash                                                        " + txtUsedCash.Text + System.Environment.NewLine);
                sb.Append("CANCELLATION CHAREGES                                            " + System.Environment.NewLine);
                sb.Append("GST % Can. Fee                                                   " + cmbGSTPercent.Text + System.Environment.NewLine);
                sb.Append("CancellationFee                                                  " + txtCancellationFee.Text + System.Environment.NewLine);
                sb.Append("GST                                                              " + txtCancellationServiceCharge.Text + System.Environment.NewLine);
                sb.Append("RAF                                                              " + txtCancellationRAF.Text + System.Environment.NewLine);
                sb.Append("Cancellation Charges                                             " + txtCacelChrgs.Text + System.Environment.NewLine);
                sb.Append("Commision                                                        " + txtCommision.Text + System.Environment.NewLine);
                sb.Append("RadioDOM                                                         " + rdoDom.Checked.ToString() + System.Environment.NewLine);
                sb.Append("RadioINT                                                          " + rdoInt.Checked.ToString() + System.Environment.NewLine);
                sb.Append("Tax Amount                                                       " + txtTaxAmount.Text + System.Environment.NewLine);
                sb.Append("**********************************************************************" + System.Environment.NewLine);
                clsCommon.Securelog(sb.ToString());

                // Kept so the unedited screen can be restored if the host rejects this one.
                string oldCommandScreen = mstrComandScreen;
                // One past the last character written. It stays -1 when no entry has a
                // non-negative POS; the Substring below then throws, and the catch shows its
                // message.
                int MaxPos = -1;
                foreach (STRUCT_SCREEN_DATA objData in mlstScreen1)
                {
                    if (objData.POS < 0)
                        continue;
                    string strValue = "";
                    switch (objData.DataType)
                    {
                        case "Comm":
                            // The mask's prompt is '0', so the unfilled digits are sent as zeros.
                            strValue = txtCommision.MaskedTextProvider.ToString(true, true);
                            break;
                        // If neither radio button is ticked, "I" is sent.
                        case "Domint": strValue = rdoDom.Checked ? "D" : "I"; break;
                        case "Cash_Used": strValue = txtUsedCash.Text.Trim(); break;
                        case "CC_Used": strValue = txtUsedCC.Text.Trim(); break;
                        case "Tax_Amount": strValue = txtTaxAmount.Text.Trim(); break;
                        case "Paid_Cash": strValue = txtPaidCash.Text.Trim(); break;
                        case "Paid_CC": strValue = txtPaidCC.Text.Trim(); break;
                        case "Cancel_Amt": strValue = txtCacelChrgs.Text.Trim(); break;
                        // chkUnUsedTax is ticked after PrepareForm, so "Y" is sent unless it is
                        // cleared.
                        case "UnusedTax_Refund": strValue = chkUnUsedTax.Checked ? "Y" : "N"; break;
                    }
                    // Each value overwrites its slot in place, padded with dots to the width the
                    // host showed, so the later positions stay valid.
                    strValue = strValue.PadRight(objData.Value.Length, '.');
                    // For example, screen "AB.....CD" with POS 2, a Value of width 5 and the value
                    // "12" gives "12..." and the screen "AB12...CD". A DataType not listed above
                    // leaves strValue empty, so its whole slot becomes dots.
                    mstrComandScreen = mstrComandScreen.Substring(0, objData.POS) + strValue + mstrComandScreen.Substring(objData.POS + strValue.Length);
                    MaxPos = Math.Max(MaxPos, objData.POS + strValue.Length);
                }
                // As on the tax screen, the screen is cut after the last field written and sent
                // as one block: the first line padded to 63, the middle lines to 64, the last
                // line trimmed.
                mstrComandScreen = mstrComandScreen.Substring(0, MaxPos);
                // Empty lines are dropped by the split. For example, the lines "A", "B" and "C  "
                // become "A" with 62 spaces, then "B" with 63 spaces, then "C".
                string[] sarry = mstrComandScreen.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                string strFileds = "";
                for (int i = 0; i < sarry.Length; i++)
                {
                    if (i == 0)
                        strFileds += sarry[i].PadRight(63);
                    else if (i == sarry.Length - 1)
                        strFileds += sarry[i].TrimEnd();
                    else
                        strFileds += sarry[i].PadRight(64);
                }
                // The reply is the next host screen. Only a reply containing "*TRNTAX" is taken as
                // the tax screen.
                string strcmdResult = clsFP.SendCommandAndGetRefundResult(strFileds);
                if (strcmdResult.IndexOf("*TRNTAX") == -1)
                {
                    // Any other reply is the host's objection; the first screen is kept so it can
                    // be corrected and sent again.
                    MessageBox.Show(strcmdResult, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    mstrComandScreen = oldCommandScreen;
                    return;
                }
                // A leading "»" is dropped before the reply becomes the screen used by the next
                // step.
                if (strcmdResult.Substring(0, 1) == "»")
                    strcmdResult = strcmdResult.Substring(1);
                mstrComandScreen = strcmdResult;

                // Tax slot n holds the amount (8, dot filled), "·" and the code (2); airport-charge
                // slot BTnn holds the city (3), " ·" and the amount (7).
                for (int i = 0; i < 20; i++)
                {
                    // Each row is cleared first, so a slot missing from the reply leaves an empty
                    // row instead of an earlier value.
                    grdTktTax[0, i].Value = null;
                    grdTktTax[1, i].Value = null;
                    // Slot labels are four characters long either way: "1: ·" for slots 1 to 9 and
                    // "10:·" for 10 to 20. The amount therefore starts at pos + 4 and the code at
                    // pos + 13. For example, "3: ·45.60...·AB" gives code "AB" and amount "45.60".
                    // The length check keeps the two-character code inside the reply.
                    int pos = strcmdResult.IndexOf((i + 1).ToString() + (i < 9 ? ": ·" : ":·"));
                    if (pos > -1 && pos + 15 <= strcmdResult.Length)
                    {
                        grdTktTax[0, i].Value = strcmdResult.Substring(pos + 13, 2).Replace(".", "");
                        grdTktTax[1, i].Value = strcmdResult.Substring(pos + 4, 8).TrimEnd('.');
                    }
                    grdZptaxcity[0, i].Value = null;
                    grdZptaxcity[1, i].Value = null;
                    // For example, "BT02 ·XYZ ·1200..." puts city "XYZ" and amount "1200" in the
                    // second row. The check pos + 18 <= length keeps the seven-character amount
                    // inside the reply.
                    pos = strcmdResult.IndexOf("BT" + (i + 1).ToString("00") + " ·");
                    if (pos > -1 && pos + 18 <= strcmdResult.Length)
                    {
                        grdZptaxcity[0, i].Value = strcmdResult.Substring(pos + 6, 3).Replace(".", "");
                        grdZptaxcity[1, i].Value = strcmdResult.Substring(pos + 11, 7).TrimEnd('.');
                    }
                }
                // The values are logged as the host sent them, before they can be edited.
                TaxDetailsLogs("Old Values");
                // The first screen's button is locked so that screen is not sent twice, and the
                // tax group becomes the step in use.
                btnConti2.Enabled = false;
                grpConti.Enabled = false;
                GrpConti();
                grpConti2.Enabled = true;
                btnNext1.Enabled = true;
                GrpContiTwo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Every tax and airport-charge row needs both its code and a numeric amount, or neither.
        /// </summary>
        private bool ValidationNext1()
        {
            try
            {
                // Both grids follow one rule: column 0 holds the code or city, and column 1 holds
                // the amount.
                DataGridView[] grids = { grdTktTax, grdZptaxcity };
                foreach (DataGridView grd in grids)
                {
                    for (int i = 0; i < grd.RowCount; i++)
                    {
                        string strCode = Convert.ToString(grd[0, i].Value).Trim();
                        string strAmount = Convert.ToString(grd[1, i].Value).Trim();
                        // A row fails when exactly one of its two cells is filled, or when its
                        // amount fails isNumeric. For example, "AB" with "" fails, while "" with
                        // "" passes.
                        if ((strCode == "") != (strAmount == "") || (strAmount != "" && !isNumeric(strAmount)))
                        {
                            // The first failing row stops the check. The row number counts from 1
                            // and does not name the grid.
                            MessageBox.Show("Please enter code and numeric amount in row " + (i + 1).ToString() + ".", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            grd.Focus();
                            return false;
                        }
                    }
                }
                return true;
            }
            catch
            {
                throw;
            }
        }

        private void TaxDetailsLogs(string strHeading)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("*****************Tax Screen REFUND " + strHeading + "******************" + System.Environment.NewLine);
                for (int i = 0; i < grdTktTax.RowCount; i++)
                {
                    // Rows with both cells empty are left out of the log.
                    if (Convert.ToString(grdTktTax[0, i].Value) != "" || Convert.ToString(grdTktTax[1, i].Value) != "")
                        sb.Append("Tax " + (i + 1).ToString().PadRight(61) + Convert.ToString(grdTktTax[0, i].Value) + " " + Convert.ToString(grdTktTax[1, i].Value) + System.Environment.NewLine);
                }
                for (int i = 0; i < grdZptaxcity.RowCount; i++)
                {
                    if (Convert.ToString(grdZptaxcity[0, i].Value) != "" || Convert.ToString(grdZptaxcity[1, i].Value) != "")
                        sb.Append("BT " + (i + 1).ToString().PadRight(62) + Convert.ToString(grdZptaxcity[0, i].Value) + " " + Convert.ToString(grdZptaxcity[1, i].Value) + System.Environment.NewLine);
                }
                sb.Append("**********************************************************************" + System.Environment.NewLine);
                clsCommon.Securelog(sb.ToString());
            }
            catch
            {
                throw;
            }
        }

        private void PFCDetailsLogs(string strHeading)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("*****************PFC Screen REFUND " + strHeading + "******************" + System.Environment.NewLine);
                sb.Append("A/L Authority                                                    " + txtAlAuth.Text + System.Environment.NewLine);
                for (int i = 0; i < grdPFC.RowCount; i++)
                {
                    // Unlike the tax log, every PFC row is written, empty ones included.
                    sb.Append("PFC " + (i + 1).ToString().PadRight(61) + Convert.ToString(grdPFC[0, i].Value) + " " + Convert.ToString(grdPFC[1, i].Value) + System.Environment.NewLine);
                }
                sb.Append("**********************************************************************" + System.Environment.NewLine);
                clsCommon.Securelog(sb.ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Every PFC row needs both its airport and a numeric amount, or neither.
        /// </summary>
        private bool ValidationNextSubmit()
        {
            try
            {
                for (int i = 0; i < grdPFC.RowCount; i++)
                {
                    string strCity = Convert.ToString(grdPFC[0, i].Value).Trim();
                    string strAmount = Convert.ToString(grdPFC[1, i].Value).Trim();
                    // Same rule as ValidationNext1, applied to the airport and amount of each PFC
                    // row.
                    if ((strCity == "") != (strAmount == "") || (strAmount != "" && !isNumeric(strAmount)))
                    {
                        MessageBox.Show("Please enter airport and numeric amount in PFC row " + (i + 1).ToString() + ".", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        grdPFC.Focus();
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                throw;
            }
        }

        // The step groups: the one in use is shown in the normal text colour, the others greyed.
        private void GrpStart()
        {
            // Each of these must be called after its group's Enabled changes, because the colour
            // is read from Enabled only when the method runs.
            grpStart.ForeColor = grpStart.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
        }

        private void GrpConti()
        {
            grpConti.ForeColor = grpConti.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
        }

        private void GrpContiTwo()
        {
            grpConti2.ForeColor = grpConti2.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
        }

        private void GrpNext()
        {
            grpNext.ForeColor = grpNext.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
        }

        private void AddTicketTab(TabPage tbPage)
        {
            // The Contains check means a call changes nothing when the page is already in the
            // wanted state. A removed page stays in its field, so it can be added back later.
            if (!tabRefund.TabPages.Contains(tbPage))
                tabRefund.TabPages.Add(tbPage);
        }

        private void RemoveTicketTab(TabPage tbPage)
        {
            if (tabRefund.TabPages.Contains(tbPage))
                tabRefund.TabPages.Remove(tbPage);
        }

        /// <summary>
        /// Clears every input and the refund state, ready for the next refund from the first
        /// step.
        /// </summary>
        private void PrepareForm()
        {
            try
            {
                mstrComandScreen = string.Empty;
                mstrRefundAmtCash = string.Empty;
                mstrRefundAmtCC = string.Empty;
                mrefundTax = string.Empty;
                mCCCode = string.Empty;
                mCardNo = string.Empty;
                mcardExp = string.Empty;
                mlstScreen1.Clear();
                // LoadPNR refills the ticket list after this.
                lstPNRTicket.Clear();
                blnNetUpdate = false;
                blnXF = false;
                IsN7TaxExists = false;
                mintDIPos = -1;
                Control[] txtBoxes = { cmbTktNo, txtTktNo, txtTktDate, txtTktPCC, txtPaxName, txtAccountCode, txtCommision, txtFOP,
                    txtPaidCC, txtPaidCash, txtUsedCC, txtUsedCash, txtBalCC, txtBalCash, txtTaxAmount, txtCancellationFee,
                    txtCancellationServiceCharge, txtCancellationRAF, txtGSTonRAF, txtCacelChrgs, txtCCCode, txtCardNo, txtTaxtotal,
                    txtAlAuth, txtRemark1, txtRemark2, txtRemark3, txtMIR1, txtMIR2, txtMIR3, txtMIR4, txtMIR5, txtMIR6, txtMIR7,
                    txtMIR8, txtMIR9, txtMIR10, txtMIR11, txtMIR12 };
                foreach (Control ctl in txtBoxes)
                {
                    ctl.Text = "";
                }
                cmbTktNo.SelectedIndex = -1;
                txtCancellationFee.Tag = null;
                txtCancellationServiceCharge.Tag = null;
                txtCancellationRAF.Tag = null;
                Control[] enabledBoxes = { txtPaidCC, txtPaidCash, txtUsedCC, txtUsedCash, txtTaxAmount, chkUnUsedTax, cmbGSTPercent,
                    txtCancellationServiceCharge, txtCancellationRAF };
                foreach (Control ctl in enabledBoxes)
                {
                    ctl.Enabled = true;
                }
                cmbGSTPercent.SelectedIndex = -1;
                cmbGSTPercent.Visible = false;
                lblGSTPercent.Visible = false;
                txtGSTonRAF.Enabled = false;
                grpOCardDetail.Enabled = false;
                grpOCardDetail.Visible = false;
                lblGST.Text = "GST";
                lblMsg.Text = "";
                lblRefundRemark.Text = "";
                rdoDom.Checked = false;
                rdoInt.Checked = false;
                chkUnUsedTax.Checked = true;
                chkMIRtextDI.Checked = false;
                for (int i = 0; i < grdTktTax.RowCount; i++)
                {
                    grdTktTax[0, i].Value = null;
                    grdTktTax[1, i].Value = null;
                }
                for (int i = 0; i < grdZptaxcity.RowCount; i++)
                {
                    grdZptaxcity[0, i].Value = null;
                    grdZptaxcity[1, i].Value = null;
                }
                FillPFCTaxGrid();
                // Only the start group is left active, every step button is unlocked, and the main
                // tab is selected.
                grpStart.Enabled = true;
                GrpStart();
                btnContinue.Enabled = true;
                grpConti.Enabled = false;
                btnConti2.Enabled = true;
                GrpConti();
                grpConti2.Enabled = false;
                btnNext1.Enabled = true;
                GrpContiTwo();
                grpNext.Enabled = false;
                btnNextSubmit.Enabled = true;
                GrpNext();
                tabRefund.SelectTab(tbMain);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks the ticket number, issue date and ticketing PCC as btnContinue_Click does, and
        /// turns the issue date into the ddMMMyy form the TRNE entry takes.
        /// </summary>
        private bool ValidateIssueDatePCCAndTicket(ref string issueDate, string pcc, string ticketNo)
        {
            try
            {
                // A ticket number without '-' must have 13 characters, and one with '-' must have
                // 17. For example, "1234567890123" passes, but "123-4567890123" (14 characters
                // with a dash) fails.
                if (ticketNo == "" || (ticketNo.Length != 13 && !ticketNo.Contains("-")) || (ticketNo.Length != 17 && ticketNo.Contains("-")))
                {
                    MessageBox.Show("Please Enter Correct Ticket No", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                DateTime dtIssue;
                // The date must match ddMMMyy exactly and is read with the invariant culture.
                if (issueDate == "" || !DateTime.TryParseExact(issueDate, "ddMMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtIssue))
                {
                    MessageBox.Show("Please Select Ticketing Date", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // The PCC needs at least three characters.
                if (pcc == "" || pcc.Length < 3)
                {
                    MessageBox.Show("Please Fill The Ticketing PCC", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // The parsed date is written back through the ref parameter in ddMMMyy form, so
                // the caller always gets it in that one form.
                issueDate = dtIssue.ToString("ddMMMyy");
                return true;
            }
            catch
            {
                throw;
            }
        }
    }
}
