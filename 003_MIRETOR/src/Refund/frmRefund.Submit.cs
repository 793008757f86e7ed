/*
 * Runs the two-stage refund submission of the refund form. btnNext1_Click writes the tax grids
 * into the fixed-layout refund screen held in mstrComandScreen, sends it, then checks and patches
 * the returned screen and loads its PFC values into grdPFC. btnNextSubmit_Click writes the
 * authority, credit amount, PFC rows and third-screen flag into that returned screen and sends it
 * again. mstrComandScreen is the shared state that carries each reply forward as the template for
 * the next send, and mstrRefundAmtCash and mstrRefundAmtCC, filled in the first stage, feed both
 * the confirmation prompt and NotepadRemarks. Screen fields are edited by finding a label and
 * replacing a fixed number of characters after it, and each refund-screen send joins the lines
 * into one padded stream. chkMIRtextDI decides whether the final send leads to the remark tab or
 * finishes and resets the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MIRETOR;
namespace Refund
{
    public partial class frmRefund : Form
    {
        #region Event Handler


        /// <summary>
        /// First stage of the refund. Any exception here is caught and shown as a message,
        /// including the Substring calls that throw when an expected label is missing. The controls
        /// enabled at the end are then not reached, although mstrComandScreen may already have been
        /// edited.
        /// </summary>
        private void btnNext1_Click(object sender, EventArgs e)
        {
            try
            {
                string strcmdResult;
                int msgSize = 0;
                int MaxRemark = -1;
                lblMsg.Text = "";
                // For a UK airline, judged by CheckIsAirlineUK on the first ticket, the agent must
                // confirm the K3 tax was adjusted for the penalty. Answering No stops before
                // validation or any send.
                if (CheckIsAirlineUK(lstPNRTicket[0], ""))
                {
                    if (DialogResult.No == MessageBox.Show("Have you adjusted K3 Tax according to the Penalty?", M_CONST_MSG, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return;
                    }
                }
                if (!ValidationNext1())
                    return;
                TaxDetailsLogs("New Values");
                msgSize = 0;
                // blnXF and mrefundTax are rebuilt on each click. blnXF becomes true when any tax
                // row's code is XF.
                blnXF = false;
                mrefundTax = "";
                string oldCommandScreen;
                // The unedited screen is kept so that a *TRNTAX error reply can restore it and the
                // agent can retry from the same template.
                oldCommandScreen = mstrComandScreen;
                string taxval, taxnam;
                msgSize = 0;
                // Tax row i is written after its label: "i+1: ·" for rows 0-8, or "i+1:·" for rows
                // 9-19. Both label forms are four characters, so the field starts at pos + 4. Rows
                // from 20 on match no case and are not written to the screen.
                for (msgSize = 0; msgSize < grdTktTax.RowCount; msgSize++)
                {
                    if (Convert.ToString(grdTktTax[0, msgSize].Value) == "XF")
                    {
                        blnXF = true;
                    }
                    taxnam = Convert.ToString(grdTktTax[0, msgSize].Value);
                    taxval = Convert.ToString(grdTktTax[1, msgSize].Value);
                    // Only rows with both a code and an amount go into mrefundTax, as
                    // "code-amount#" pairs; rows GB/12.50 and UB/3.00 give "GB-12.50#UB-3.00#".
                    // Rows missing either part are still written to the screen below.
                    if (taxnam.Length > 0 && taxval.Length > 0)
                    {
                        mrefundTax = mrefundTax + taxnam + "-" + taxval + "#";
                    }
                    // The field is the amount dot-padded to 8, a "·", then the code dot-padded to
                    // 2. For example, 12.50 and GB give "12.50...·GB" (11 characters); longer
                    // values make the field wider.
                    string temp = (grdTktTax[1, msgSize].Value == null ? "" : grdTktTax[1, msgSize].Value).ToString().PadRight(8, '.') + "·" + (grdTktTax[0, msgSize].Value == null ? "" : grdTktTax[0, msgSize].Value).ToString().PadRight(2, '.');
                    int pos = -1;
                    switch (msgSize)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            pos = mstrComandScreen.IndexOf((msgSize + 1).ToString() + ": ·");
                            if (pos > -1)
                            {
                                // Exactly temp.Length characters after the label are replaced, so
                                // the screen keeps its length. MaxRemark records where the last
                                // written field ends.
                                mstrComandScreen = mstrComandScreen.Substring(0, pos + 4) + temp + mstrComandScreen.Substring(pos + 4 + temp.Length);
                                MaxRemark = pos + 4 + temp.Length;
                            }
                            break;

                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                            pos = mstrComandScreen.IndexOf((msgSize + 1).ToString() + ":·");
                            if (pos > -1)
                            {
                                mstrComandScreen = mstrComandScreen.Substring(0, pos + 4) + temp + mstrComandScreen.Substring(pos + 4 + temp.Length);
                                MaxRemark = pos + 4 + temp.Length;
                            }
                            break;
                    }

                }
                msgSize = 0;

                msgSize = 0;
                // Zone/city rows use the same overwrite scheme, keyed by "BT01 ·" to "BT09 ·" for
                // rows 0-8 and "BT10 ·" to "BT20 ·" for rows 9-19. Each label is six characters,
                // so the field starts at pos + 6.
                for (msgSize = 0; msgSize < grdZptaxcity.RowCount; msgSize++)
                {
                    // The field is column 0 dot-padded to 3, " ·", column 1 dot-padded to 7, then
                    // three spaces. For example, LHR and 4.50 give "LHR ·4.50...   " (15
                    // characters).
                    string temp = (grdZptaxcity[0, msgSize].Value == null ? "" : grdZptaxcity[0, msgSize].Value).ToString().PadRight(3, '.') + " ·" + (grdZptaxcity[1, msgSize].Value == null ? "" : grdZptaxcity[1, msgSize].Value).ToString().PadRight(7, '.') + "   ";
                    int pos = -1;
                    switch (msgSize)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            pos = mstrComandScreen.IndexOf("BT0" + (msgSize + 1).ToString() + " ·");
                            if (pos > -1)
                            {
                                mstrComandScreen = mstrComandScreen.Substring(0, pos + 6) + temp + mstrComandScreen.Substring(pos + 6 + temp.Length);
                                MaxRemark = pos + 6 + temp.Length;
                            }
                            break;

                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                            pos = mstrComandScreen.IndexOf("BT" + (msgSize + 1).ToString() + " ·");
                            if (pos > -1)
                            {
                                mstrComandScreen = mstrComandScreen.Substring(0, pos + 6) + temp + mstrComandScreen.Substring(pos + 6 + temp.Length);
                                MaxRemark = pos + 6 + temp.Length;
                            }
                            break;
                    }
                }
                // The screen is cut right after the last field written; because this grid runs
                // second, its fields set the end whenever any of them matched. At least one label
                // from either grid must have matched, otherwise MaxRemark is still -1 and
                // Substring throws into the catch.
                mstrComandScreen = mstrComandScreen.Substring(0, MaxRemark);
                // The lines are joined without line breaks. The first line is padded to 63
                // characters, middle lines to 64, and the last line is trimmed. Lines already
                // longer than their width are not cut.
                string[] sarry = mstrComandScreen.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                string strSendComond = string.Empty, temp1 = string.Empty, strFileds = "";
                for (int i = 0; i < sarry.Length; i++)
                {
                    if (i == 0)
                    {
                        strSendComond = sarry[i].PadRight(63);
                    }
                    else if (i == 1)
                    {
                        strSendComond = sarry[i].PadRight(64);
                    }
                    else if (i == sarry.Length - 1)
                    {
                        strSendComond = sarry[i].Trim();
                    }
                    else
                    {
                        strSendComond = sarry[i].PadRight(64);
                    }
                    strFileds += strSendComond;
                    temp1 = temp1 + Environment.NewLine + strSendComond;
                }

                mstrComandScreen = strFileds;
                // The reply is the host's next refund screen, which the steps below patch before
                // it becomes the new template.
                strcmdResult = clsFP.SendCommandAndGetRefundResult(mstrComandScreen);
                if (lstPNRTicket.Count > 0)
                {
                    // For other-GDS tickets whose FOP is longer than 15 characters and lacks
                    // INVAGT, the empty card code, card number and expiry placeholders are filled
                    // from mCCCode, mCardNo and mcardExp. The number/expiry Replace matches only
                    // when both placeholders appear with exactly that spacing and line break.
                    if (lstPNRTicket[0].GDSTYPE == "OtherGDS")
                    {
                        string fop = lstPNRTicket[0].FOP;
                        if (fop.Length > 15 && (!fop.Contains("INVAGT")))
                        {
                            if (strcmdResult.IndexOf("CREDIT CARD CODE ·") > -1)
                                strcmdResult = strcmdResult.Replace("CREDIT CARD CODE ·..", "CREDIT CARD CODE ·" + mCCCode.PadRight(2, '.'));

                            if (strcmdResult.IndexOf("CARD NUMBER ·") > -1 && strcmdResult.IndexOf("EXPIRY DATE  ·") > -1)
                            {
                                strcmdResult = strcmdResult.Replace("CARD NUMBER ·...................         \r\nEXPIRY DATE  ·....", "CARD NUMBER ·" + mCardNo.PadRight(19, '.') + "         \r\nEXPIRY DATE  ·" + mcardExp.PadRight(4, '.'));
                            }
                        }
                    }
                }
                // The expiry is the trimmed text between the end of "EXPIRY DATE" (11 characters)
                // and "REFUND AMOUNT". It is checked only when it is exactly four digits, read as
                // MMYY.
                if (strcmdResult.IndexOf("EXPIRY DATE") > -1 && strcmdResult.IndexOf("REFUND AMOUNT") > -1)
                {
                    int strIndexOf = strcmdResult.IndexOf("EXPIRY DATE") + 11;
                    int strSndfIndexOf = strcmdResult.IndexOf("REFUND AMOUNT");
                    int intCardLenth = strSndfIndexOf - strIndexOf;
                    string strCardExpDt = "";
                    // If "REFUND AMOUNT" comes before the end of "EXPIRY DATE", the length is
                    // negative and the expiry stays empty, so no check is made.
                    if (intCardLenth > -1)
                        strCardExpDt = strcmdResult.Substring(strIndexOf, intCardLenth).Trim();
                    if (!string.IsNullOrWhiteSpace(strCardExpDt) && clsCommon.IsNumaric(strCardExpDt) && strCardExpDt.Length == 4)
                    {
                        // The card month and the current month both become the first day of that
                        // month in a year 1-99 taken from YY. They therefore compare by year then
                        // month, and a card expiring in the current month still passes. A month of
                        // 00 or above 12 throws into the catch.
                        DateTime objCardExpDate = new DateTime(Convert.ToInt32(strCardExpDt.Substring(2)), Convert.ToInt32(strCardExpDt.Substring(0, 2)), 1);
                        string strCurrDate = DateTime.Now.ToString("MMyy");
                        DateTime objtodayDate = new DateTime(Convert.ToInt32(strCurrDate.Substring(2)), Convert.ToInt32(strCurrDate.Substring(0, 2)), 1);
                        if (objCardExpDate < objtodayDate)
                        {
                            MessageBox.Show("Unable to Process - Credit Card Expired", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }

                // The tour code comes from the first ticket whose number equals txtTktNo. When
                // that code is non-empty, the dot placeholder is filled with it dot-padded to 14,
                // and NET Y/N is switched from N to Y.
                if (strcmdResult.IndexOf("TOUR CODE ") > -1)
                {
                    if (lstPNRTicket.Count > 0)
                    {
                        var listtktnum = lstPNRTicket.Where(s => s.TicketNumber == txtTktNo.Text);
                        List<PNRTicket> objtktDet = new List<PNRTicket>();
                        var strtourcode = "";
                        if (listtktnum.Any())
                        {
                            objtktDet = listtktnum.ToList<PNRTicket>();
                            strtourcode = objtktDet.FirstOrDefault().TourCode;
                        }
                        if (!string.IsNullOrEmpty(strtourcode))
                        {
                            strcmdResult = strcmdResult.Replace("TOUR CODE ..............", "TOUR CODE " + strtourcode.PadRight(14, '.'));
                            strcmdResult = strcmdResult.Replace("NET Y/N ·N", "NET Y/N ·Y");
                        }
                    }
                }

                // A *TRNTAX reply is treated as an error screen. The message shown is the text
                // from 44 characters past "BT20 ·" when that label exists, or the whole reply
                // otherwise.
                if (strcmdResult.IndexOf("*TRNTAX") > -1)
                {
                    if (strcmdResult.IndexOf("BT20 ·") > -1)
                    {
                        MessageBox.Show(strcmdResult.Substring(strcmdResult.IndexOf("BT20 ·") + 44), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        lblMsg.Text = strcmdResult.Substring(strcmdResult.IndexOf("BT20 ·") + 44);
                    }
                    else
                    {
                        MessageBox.Show(strcmdResult, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Restoring the saved screen drops the tax edits made above, but the grids
                    // still hold them for the next attempt.
                    mstrComandScreen = oldCommandScreen;
                    return;
                }
                // The PFC grid is reset to four numbered rows before the parsed PFC values are
                // written into it.
                FillPFCTaxGrid();
                // A single leading "»" is dropped so the reply can serve as the next screen
                // template.
                if (strcmdResult.Substring(0, 1) == "»")
                    strcmdResult = strcmdResult.Substring(1);
                mstrComandScreen = strcmdResult;
                // Each amount is kept as 32 characters from the start of its label, label
                // included. For the cash total that is "TOTAL CASH REFUND DUE" (21 characters)
                // plus the next 11. Substring throws if fewer than 32 characters remain;
                // btnNextSubmit_Click and NotepadRemarks strip the label later.
                if (strcmdResult.IndexOf("TOTAL CASH REFUND DUE") > -1)
                    mstrRefundAmtCash = strcmdResult.Substring(strcmdResult.IndexOf("TOTAL CASH REFUND DUE"), 32).Trim();
                if (strcmdResult.IndexOf("TOTAL CREDIT REFUND DUE") > -1)
                    mstrRefundAmtCC = strcmdResult.Substring(strcmdResult.IndexOf("TOTAL CREDIT REFUND DUE"), 32).Trim();
                int intStart, IntEndstr;
                string str;
                // This takes the text between "TOUR CODE" (9 characters) and "NET Y/N"; both
                // labels must be present, in that order, or Substring throws. When that text is
                // non-blank and isAlphaNumeric accepts it, NET Y/N is forced to Y, and
                // blnNetUpdate records that it had been N or blank.
                intStart = strcmdResult.ToString().IndexOf("TOUR CODE");
                IntEndstr = strcmdResult.ToString().IndexOf("NET Y/N");
                str = strcmdResult.ToString().Substring(intStart + 9, IntEndstr - 9 - intStart);
                if (str.ToString().Trim().Length > 0 && isAlphaNumeric(str.Trim()))
                {
                    if (strcmdResult.Contains("NET Y/N·.") || strcmdResult.Contains("NET Y/N ·N"))
                    {
                        blnNetUpdate = true;
                    }
                    // Both the unspaced "NET Y/N·." form and the spaced "NET Y/N ·N" form are
                    // rewritten to the spaced Y form.
                    strcmdResult = strcmdResult.Replace("NET Y/N·.", "NET Y/N ·Y");
                    strcmdResult = strcmdResult.Replace("NET Y/N ·N", "NET Y/N ·Y");
                    mstrComandScreen = strcmdResult;
                }

                // Parsing starts after "PFC1". Every later "PFC" becomes "@", and each piece is
                // split on "·". For example, "·LHR ·4.50. PFC2·...·....." gives a first piece
                // "·LHR ·4.50.", whose parts 1 and 2 yield "LHR" and "4.50". The piece after the
                // last marker is not read. grdPFC has four rows, so more than four pieces read
                // would throw.
                if (strcmdResult.IndexOf("PFC1·") > -1)
                {
                    strcmdResult = strcmdResult.Substring(strcmdResult.IndexOf("PFC1") + 4);
                    strcmdResult = strcmdResult.Replace("PFC", "@");
                    string[] strSplit = strcmdResult.Split('@');
                    for (int i = 0; i < strSplit.Length - 1; i++)
                    {
                        string strSplitval = strSplit[i].Trim().ToString();

                        string[] strSplitval1 = strSplitval.Split('·');
                        // Part 1 is cut to three characters with its dots removed, giving the city
                        // code for that PFC row.
                        grdPFC[0, i].Value = strSplitval1[1].PadRight(3).Substring(0, 3).Replace(".", "");
                        string val = strSplitval1[2].PadRight(5).Substring(0, 5).ToString();
                        // Trailing dots are stripped one at a time; an all-dot amount ends up
                        // empty.
                        while (true)
                        {
                            if (val.Length > 0)
                            {
                                if (val.Substring(val.Length - 1, 1) == ".")
                                {
                                    val = val.Substring(0, val.Length - 1);
                                }
                                else { break; }
                            }
                            else { break; }
                        }
                        grdPFC[1, i].Value = val;
                    }
                }
                // The first stage is locked and the second opened. The PFC values are logged as
                // Old Values here, matching the New Values log written in btnNextSubmit_Click.
                btnNext1.Enabled = false;
                grpConti2.Enabled = false;
                GrpContiTwo();
                grpNext.Enabled = true;
                GrpNext();
                btnNextSubmit.Enabled = true;
                PFCDetailsLogs("Old Values");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// The checks run in order, and the first failure shows its message and returns false. The
        /// code must be non-blank, alphabetic and exactly two characters; the number must be
        /// non-blank, numeric and 14 to 16 digits long. Only the length failure also clears
        /// txtCardNo.
        /// </summary>
        public bool ValidateCardDetails(string CCCode, string cardNo)
        {
            if (CCCode == "")
            {
                MessageBox.Show("CC Code should not be Blank.", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (!MIRETOR.clsCommon.IsAlpha(CCCode))
            {
                MessageBox.Show("CC Code should be Alphabatic.", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (CCCode.Length != 2)
            {
                MessageBox.Show("CC Code length should be 2.", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (cardNo == "")
            {
                MessageBox.Show("Card No. should not be Blank.", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (!MIRETOR.clsCommon.IsNumaric(cardNo))
            {
                MessageBox.Show("Card No. should be Numeric.", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (cardNo.Length < 14 || cardNo.Length > 16)
            {
                txtCardNo.Text = "";
                MessageBox.Show("Card No. length should be greater than 13 and less than 17.", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Setting RowCount to 1 and then to 4 removes rows 2-4 and adds empty ones, while the
        /// first row keeps its cells until the PFC parse overwrites them. Row headers are numbered
        /// 1 to 4. Errors are logged and rethrown to the caller's catch.
        /// </summary>
        private void FillPFCTaxGrid()
        {
            try
            {
                grdPFC.RowCount = 1;
                grdPFC.RowCount = 4;

                foreach (DataGridViewRow row in grdPFC.Rows)
                {
                    row.HeaderCell.Value = (row.Index + 1).ToString();
                }
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Checking MIR TEXT(DI) turns the final button into a Next step and shows the remark tab;
        /// unchecking restores Submit and removes the tab. The old remark values are logged only on
        /// check, and a failure while building that log goes only to the error log, so the toggle
        /// still completes.
        /// </summary>
        private void chkMIRtextDI_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkMIRtextDI.Checked)
                {
                    btnNextSubmit.Text = "&Next";
                    AddTicketTab(tbRemark);
                    try
                    {
                        var strBuilder = new StringBuilder();
                        string question = string.Empty, strNotepad = string.Empty;
                        strBuilder.Append(Environment.NewLine);
                        strBuilder.Append("****************** Remark old value ******************" + Environment.NewLine);
                        strBuilder.Append(Environment.NewLine);
                        strBuilder.Append("1.                                          " + Convert.ToString(txtRemark1.Text) + Environment.NewLine);
                        strBuilder.Append("2.                                          " + Convert.ToString(txtRemark2.Text) + Environment.NewLine);
                        strBuilder.Append("3.                                          " + Convert.ToString(txtRemark3.Text) + Environment.NewLine);
                        strBuilder.AppendLine("**********************************************************************");
                        clsCommon.Securelog(strBuilder.ToString());
                    }
                    catch (Exception)
                    {
                        clsCommon.ErrLog("exception during log writing :FrmRefund-2616");
                    }

                    clsCommon.Securelog("Remark_MIR TEXT(DI) checkbox is TRUE");
                    clsCommon.ErrLog("Remark_MIR TEXT(DI) checkbox is TRUE");
                }
                else
                {
                    btnNextSubmit.Text = "&Submit";
                    RemoveTicketTab(tbRemark);
                    clsCommon.Securelog("Remark_MIR TEXT(DI) checkbox is FAlSE");
                    clsCommon.ErrLog("Remark_MIR TEXT(DI) checkbox is FAlSE");
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes refund summary remarks into the ticket's PNR. The PNR is retrieved with "*" plus
        /// the PNR, and it counts as retrieved only when the reply contains the PNR followed by
        /// "/". With no matching ticket, or a ticket without a PNR, the retrieval is skipped and
        /// the remarks are only logged.
        /// </summary>
        public void NotepadRemarks()
        {
            try
            {
                string agentSign = "";
                string CurrentDate = "";
                string CurrentUser = "";

                clsFP objclsFP = new clsFP();
                objclsFP.GetSignOnAndCity(ref CurrentDate, ref agentSign, ref CurrentUser);

                if (lstPNRTicket.Count > 0 && cmbTktNo.Text != "")
                {
                    var find = lstPNRTicket.Find(x => x.TicketNumber == cmbTktNo.Text);

                    string PNR = "";
                    string BaseFare = "";
                    string Taxes = "";
                    string CancelationCharges = "";

                    if (find != null)
                    {
                        PNR = find.GalileoPNR;
                    }
                    var cmdRtvPnr = "";
                    if (PNR != "")
                    {
                        cmdRtvPnr = clsFP.SendCommandAndGetResult("*" + PNR);
                    }
                    bool isPNRretrived = false;

                    if (cmdRtvPnr.Contains(PNR + "/"))
                    {
                        isPNRretrived = true;
                    }

                    string FinalTotalRefundAmount = "";
                    // A cash balance takes priority over a card balance. The base fare is tagged
                    // CA- or CC- and the matching stored total is used; if both balances are
                    // blank, both values stay empty.
                    if (txtBalCash.Text.Trim() != "")
                    {
                        BaseFare = "CA-" + txtBalCash.Text.Trim();
                        FinalTotalRefundAmount = mstrRefundAmtCash;
                    }
                    else if (txtBalCC.Text.Trim() != "")
                    {
                        BaseFare = "CC-" + txtBalCC.Text.Trim();
                        FinalTotalRefundAmount = mstrRefundAmtCC;
                    }

                    // Only the text after "DUE" is kept. For example, "TOTAL CASH REFUND DUE
                    // ·125.00" gives "·125.00", with the "·" left in place.
                    if (FinalTotalRefundAmount != "" && FinalTotalRefundAmount.Contains("TOTAL") && FinalTotalRefundAmount.Contains("DUE"))
                    {
                        string[] substring = FinalTotalRefundAmount.Split(new[] { "DUE" }, StringSplitOptions.RemoveEmptyEntries);

                        if (substring.Length > 1)
                        {
                            FinalTotalRefundAmount = substring[1].Trim();
                        }
                    }

                    if (txtTaxtotal.Text.Trim() != "")
                    {
                        Taxes = txtTaxtotal.Text.Trim();
                    }

                    if (txtCacelChrgs.Text.Trim() != "")
                    {
                        CancelationCharges = txtCacelChrgs.Text.Trim();
                    }

                    List<string> notePadCmd = new List<string>();
                    string tktNo = cmbTktNo.Text.Trim();
                    string NotepadOne = "NP.H**BASE FARE- TKT " + tktNo + "/BASE Fare " + BaseFare + "/Taxes-" + Taxes + "/SIGN ON " + agentSign;
                    string NotepadTwo = "NP.H**Total Cancellation " + CancelationCharges + " and Refund Amount " + FinalTotalRefundAmount;
                    notePadCmd.Add(NotepadOne);
                    notePadCmd.Add(NotepadTwo);

                    // The UK-airline check again uses the first ticket. The amount from the first
                    // K3 tax row is added as a third remark and also written to the command log.
                    if (CheckIsAirlineUK(lstPNRTicket[0], ""))
                    {
                        if (grdTktTax.RowCount > 0)
                        {
                            var row = grdTktTax.Rows.Cast<DataGridViewRow>()
                                        .Where(r => Convert.ToString(r.Cells[0].Value) == "K3").ToList();
                            if (row.Count > 0)
                            {
                                string k3TaxAmount = Convert.ToString(row[0].Cells[1].Value);
                                string msg = "NP.H**Have you adjusted K3 Tax according to the Penalty?Yes K3 Amount " + k3TaxAmount;
                                notePadCmd.Add(msg);
                                clsFP.FPCommandLog(msg);
                            }
                        }
                    }

                    // "R.P+ER" and "ER" are queued after the remarks, and the commands are sent in
                    // list order.
                    if (isPNRretrived)
                    {
                        notePadCmd.Add("R.P+ER");
                        notePadCmd.Add("ER");

                        for (int i = 0; i < notePadCmd.Count; i++)
                        {
                            string reaplyCmd = MIRETOR.clsFP.SendCommandAndGetResult(notePadCmd[i]);
                            // Sending stops at the first reply that contains no "*" and no "MODIFY
                            // BOOKING"; that reply is shown to the agent.
                            if (!reaplyCmd.Contains("*") && !reaplyCmd.Contains("*" + PNR) && !reaplyCmd.Contains("MODIFY BOOKING"))
                            {
                                MessageBox.Show(reaplyCmd, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without a retrieved PNR nothing is sent; only the two summary remarks
                        // are written to the command log.
                        string eMsg = "PNR can’t be retrieved." + Environment.NewLine + NotepadOne + Environment.NewLine + NotepadTwo;
                        clsFP.FPCommandLog(eMsg);
                    }
                }
            }
            catch (Exception ex)
            {

                MIRETOR.clsCommon.ErrLog("Step notepad remark catch " + ex.ToString());
                MIRETOR.clsCommon.ErrLog(ex.ToString());
                throw;
            }
        }
       
   
        /// <summary>
        /// Second stage of the refund. The prompt shows the stored credit and cash totals. The PFC
        /// values are logged as New Values before the answer is checked, so a No answer also logs
        /// them; No then offers a reset through LoadPNR(true).
        /// </summary>
        private void btnNextSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidationNextSubmit())
                    return;
                string strcmdResult = "";
                DialogResult MsgCancel = MessageBox.Show(mstrRefundAmtCC + "\r\n" + mstrRefundAmtCash + "\r\nDo you want continue", M_CONST_MSG, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                PFCDetailsLogs("New Values");

                if (MsgCancel == DialogResult.Yes)
                {
                    int pos = -1;
                    string strpat = "A/L AUTHORITY ·";
                    pos = mstrComandScreen.IndexOf(strpat);
                    if (pos > -1)
                    {
                        // Exactly 14 characters after the label are replaced by the authority
                        // dot-padded to 14. A longer authority is inserted whole and shifts the
                        // rest of the screen.
                        mstrComandScreen = mstrComandScreen.Substring(0, pos + strpat.Length) + txtAlAuth.Text.ToString().PadRight(14, '.') + mstrComandScreen.Substring(pos + strpat.Length + 14);
                    }
                    pos = -1;
                    string t = "";
                    // The credit amount is recovered from mstrRefundAmtCC by removing the label,
                    // turning "·" into spaces and trimming outer dots. For example, "TOTAL CREDIT
                    // REFUND DUE ·125.00" becomes "125.00", which is written into the screen as
                    // "125.00...".
                    t = mstrRefundAmtCC.Replace("TOTAL CREDIT REFUND DUE", " ").Trim();

                    t = t.Replace('·', ' ').Trim().Trim('.').Trim(); t = t.Trim();
                    strpat = "REFUND AMOUNT ·";
                    if (t.Length > 1)
                    {
                        // This throws for an amount that is not a number, and the catch reports
                        // it. The credit amount is written only when it is positive and longer
                        // than one character.
                        if (Convert.ToDecimal(t.Trim(), CultureInfo.InvariantCulture) > 0)
                        {
                            pos = mstrComandScreen.IndexOf(strpat);
                            if (pos > -1)
                            {
                                mstrComandScreen = mstrComandScreen.Substring(0, pos + strpat.Length) + t.PadRight(9, '.') + mstrComandScreen.Substring(pos + strpat.Length + 9);
                            }
                        }
                    }
                    int msgSize = 0;
                    #region PfcTaxCOde filling
                    msgSize = 0;

                    // Each PFC row becomes column 0 dot-padded to 3, " ·", column 1 dot-padded to
                    // 5, then a space. For example, LHR and 4.50 give "LHR ·4.50. " (11
                    // characters), which overwrites that many characters after "PFCn·" (five
                    // characters). Only rows 0-3 have a case.
                    for (msgSize = 0; msgSize < grdPFC.RowCount; msgSize++)
                    {
                        string temp = (grdPFC[0, msgSize].Value == null ? "" : grdPFC[0, msgSize].Value).ToString().PadRight(3, '.') + " ·" + (grdPFC[1, msgSize].Value == null ? "" : grdPFC[1, msgSize].Value).ToString().PadRight(5, '.') + " ";
                        // Writing stops at the first row whose field holds nothing but dots,
                        // spaces and "·", so later rows are skipped even if filled.
                        if (temp.Replace('.', ' ').Replace('·', ' ').Trim() == "")
                        {
                            break;
                        }

                        pos = -1;
                        switch (msgSize)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                                pos = mstrComandScreen.IndexOf("PFC" + (msgSize + 1).ToString() + "·");
                                if (pos > -1)
                                {
                                    mstrComandScreen = mstrComandScreen.Substring(0, pos + 5) + temp + mstrComandScreen.Substring(pos + 5 + temp.Length);
                                }
                                break;
                        }
                    }
                    #endregion
                    string valYN = "";
                    if (chkMIRtextDI.Checked)
                    {
                        valYN = "Y";
                    }
                    else
                    {
                        valYN = "N";

                    }
                    // Everything after "THIRD SCREEN Y/N ·" is dropped and replaced by the single
                    // flag, so the flag ends the screen that is sent.
                    strpat = "THIRD SCREEN Y/N ·";
                    pos = mstrComandScreen.IndexOf(strpat);
                    if (pos > -1)
                    {
                        mstrComandScreen = mstrComandScreen.Substring(0, pos + strpat.Length) + valYN;// add either Y or N
                    }
                    if (chkMIRtextDI.Checked)
                    {
                        // The lines are joined as in btnNext1_Click, except that the last line is
                        // padded to 64 instead of being trimmed.
                        string[] sarry = mstrComandScreen.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        string strSendComond = string.Empty, temp = string.Empty, strFileds = "";
                        for (int i = 0; i < sarry.Length; i++)
                        {
                            if (i == 0)
                            {
                                strSendComond = sarry[i].PadRight(63);
                            }
                            else
                            {
                                strSendComond = sarry[i].PadRight(64);
                            }

                            strFileds += strSendComond;
                            temp = temp + Environment.NewLine + strSendComond;
                        }

                        mstrComandScreen = strFileds;
                        // Notepad remarks are written only when the reply reports that an
                        // automated refund notice was issued.
                        strcmdResult = MIRETOR.clsFP.SendCommandAndGetRefundResult(mstrComandScreen);
                        if (strcmdResult.Contains("AUTOMATED REFUND NOTICE ISSUED"))
                        {
                            NotepadRemarks();
                        }

                        if (strcmdResult.Substring(0, 1) == "»")
                            strcmdResult = strcmdResult.Substring(1);
                        // The reply, minus a leading "»", becomes the screen for the remark step.
                        // The logged copy has its line breaks turned into spaces and is passed
                        // through RemoveSpace.
                        mstrComandScreen = strcmdResult;
                        strcmdResult = strcmdResult.Replace("\r\n", " ");
                        strcmdResult = strcmdResult.Replace("\n", " ");
                        strcmdResult = MIRETOR.clsCommon.RemoveSpace(strcmdResult);
                        LogRefund(strcmdResult);
                        tabRefund.SelectTab(tbRemark);
                        MessageBox.Show("Please fill remarks", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        string[] sarry = mstrComandScreen.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        string strSendComond = string.Empty, temp1 = string.Empty, strFields = string.Empty, strLogData = string.Empty;
                        #region String Command Formation
                        for (int i = 0; i < sarry.Length; i++)
                        {
                            if (i == 0)
                            {
                                strSendComond = sarry[i].PadRight(63);
                            }
                            else
                            {
                                strSendComond = sarry[i].PadRight(64);
                            }

                            strFields += strSendComond;
                            temp1 = temp1 + Environment.NewLine + strSendComond;
                        }
                        #endregion

                        mstrComandScreen = strFields;
                        string netUpdateRemark = string.Empty;
                        if (mstrComandScreen.Contains("NET Y/N ·Y") && blnNetUpdate)
                        {
                            netUpdateRemark = "NP.H**NET UPDATED TO Y IN *TRN2";
                        }
                        strcmdResult = MIRETOR.clsFP.SendCommandAndGetRefundResult(mstrComandScreen);
                        if (strcmdResult.Contains("AUTOMATED REFUND NOTICE ISSUED"))
                        {
                            NotepadRemarks();
                        }
                        // Every "»" in the reply is removed, not only a leading one.
                        strcmdResult = strcmdResult.Replace("»", "");

                        // When "CREDIT CARD" is found beyond index 1, the 35 characters starting
                        // there are removed wherever that exact text occurs, before the reply is
                        // shown and logged. Fewer than 35 remaining characters make Substring
                        // throw.
                        int Stpos = strcmdResult.IndexOf("CREDIT CARD");
                        if (Stpos > 1)
                        {
                            strFields = strcmdResult.Substring(Stpos, 35);
                            strcmdResult = strcmdResult.Replace(strFields, "");
                        }
                        strcmdResult = strcmdResult.Replace("»", "");

                        // Only the last non-empty line of the reply is shown, and an empty reply
                        // makes the index throw into the catch. The full reply is written to
                        // ErrLog under the ticket number.
                        string[] values = strcmdResult.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        MessageBox.Show(values[values.Length - 1], M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ErrLog("TKT#" + txtTktNo.Text + "-:" + strcmdResult);
                        strcmdResult = strcmdResult.Replace("\r\n", " ");
                        strcmdResult = strcmdResult.Replace("\n", " ");
                        strcmdResult = MIRETOR.clsCommon.RemoveSpace(strcmdResult);
                        LogRefund(strcmdResult);
                        // "*DV" is sent after the refund, and "I" is sent only when its reply
                        // contains "DIVIDED BOOKING DATA". PrepareForm then resets the form for
                        // the next refund.
                        var divideString = MIRETOR.clsFP.SendCommandAndGetResult("*DV");
                        if (divideString.Contains("DIVIDED BOOKING DATA"))
                        {
                            MIRETOR.clsFP.SendCommand("I");
                        }
                        btnNextSubmit.Enabled = false;
                        PrepareForm();
                    }
                }
                else if (MsgCancel == DialogResult.No)
                {
                    // Declining the amounts does not send anything; a Yes here reloads the PNR
                    // through LoadPNR(true).
                    DialogResult MsgResetCancel = MessageBox.Show("Do you want reset the refund ", M_CONST_MSG, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (MsgResetCancel == DialogResult.Yes)
                    {
                        LoadPNR(true);
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures are written to the error log and shown to the agent. Commands already
                // sent before the failure are not reversed.
                MIRETOR.clsCommon.ErrLog(" exceptionin in btnNextSubmit_Click " + ex.ToString());
                MIRETOR.clsCommon.ErrLog(ex.ToString());
                MessageBox.Show(ex.Message.ToString(), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
    }
}
