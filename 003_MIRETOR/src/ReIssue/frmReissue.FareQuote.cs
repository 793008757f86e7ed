/*
 * Validates the reissue tax grid and change-fee inputs, builds and sends a fare-quote command to
 * the reservation host, and writes the fare-filed updates and remarks that follow. Every host
 * exchange goes through clsFP.SendCommandAndGetResult, and responses are judged by substring
 * checks, with "@" treated as a line break when shown to the user. AddRemoveTaxes reads
 * grdAddRemoveTaxes into mlstReIssueTax, mlstOrgTktTax and tax fields on _objGDSReissue, then
 * rewrites the filed fare through UpdateFareTax and stops at the first rejected update.
 * BuildFQFare and BuildFQPreviewFare each obtain a command and hand it to executeFQFare, which can
 * switch the form to manual fare entry through displayInvalidFareMessage. UpdateIXTELIORemarks
 * sends remark batches, rewrites selected DI lines and sends the closing commands.
 */
namespace ReIssue
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;
    using System.Windows.Forms;
    using MIRETOR;
    using MIRETOR.ProductLicensingService;

    //-- Reissue -----------------------------------------------------------------
    public partial class frmReissue : Form
    {
        /// <summary>
        /// Returns false after a message and, for row errors, a focused grid cell when validation
        /// fails or the host rejects an update, and true once every update is accepted. On return
        /// itotTax is the count of rows with a positive additional collection plus one, and
        /// listAddTax holds one Tax per such row numbered 1, 2, 3 in grid order.
        /// </summary>
        private bool AddRemoveTaxes(ref int itotTax, out List<Tax> listAddTax)
        {
            StringBuilder strTax = new StringBuilder();
            StringBuilder strTax_upd = new StringBuilder();
            string strPos = string.Empty;
            string strTaxcode = string.Empty;
            int index = 0;
            string strNewTax = string.Empty;
            string strhighertax = string.Empty;
            string strOriginalDiffTax = string.Empty;
            // Set when any non-TOTAL row carries XF or ZP; these flags later clear the PFC or TB1
            // item before new values are written.
            bool XF_Tax_Flg = false;
            bool ZP_tax_Flg = false;
            ReIssueTax objReIssueTax = null;
            double dAmt = 0;
            // Receives the ZPXF cell of an XF row with a positive additional collection; when
            // non-blank it is later sent as an FBUPFC update.
            string strfqFOPcall = string.Empty;

            try
            {
                // The enum members double as column indexes into grdAddRemoveTaxes.
                int OrgFQTax = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgFQTax);
                int FQTax = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax);
                int TicketdTax = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax);
                int ACTax = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgAdditionalCollection);
                int TaxCode = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TaxCode);

                string strNewTaxAmt = string.Empty;
                double tempOldTaxAmt = 0;
                string strOldTaxAmt = string.Empty;
                string strADC = string.Empty;

                listAddTax = new List<Tax> { };
                itotTax = 0;
                // Both lists are rebuilt on every call, so clearing first keeps a repeated
                // validation from appending duplicate rows.
                mlstReIssueTax.Clear();
                Tax objTax = new Tax();
                // The original ticketed-tax list is rebuilt only when the grid's Tag is "NE";
                // otherwise its previous contents are kept.
                if (Convert.ToString(grdAddRemoveTaxes.Tag) == "NE")
                    mlstOrgTktTax.Clear();

                //Reissue Tax validation
                foreach (DataGridViewRow dgrow in grdAddRemoveTaxes.Rows)
                {
                    // index counts from 1, so Rows[index - 1] is the current row.
                    index++;
                    strPos = (Convert.ToString(dgrow.Cells[(int)clsCommon.EnmgrdFQTktTax.TaxPosition].Value));
                    strTaxcode = (Convert.ToString(dgrow.Cells[TaxCode].Value));
                    strADC = (Convert.ToString(dgrow.Cells[(int)clsCommon.EnmgrdFQTktTax.AdditionalCollection].Value));
                    strNewTax = (Convert.ToString(dgrow.Cells[OrgFQTax].Value));
                    strOldTaxAmt = (Convert.ToString(dgrow.Cells[TicketdTax].Value));
                    strhighertax = (Convert.ToString(dgrow.Cells[FQTax].Value));
                    strOriginalDiffTax = (Convert.ToString(dgrow.Cells[ACTax].Value));
                    // TryParse yields 0 for blank or non-numeric text, so such rows add nothing;
                    // the sum also includes the TOTAL row because it is taken before the TOTAL
                    // check.
                    double.TryParse(strOldTaxAmt, out tempOldTaxAmt);
                    dAmt = dAmt + tempOldTaxAmt;

                    // A row coded TOTAL contributes only to the ticketed sum above and is skipped
                    // for every check and update below.
                    if (strTaxcode != "TOTAL")
                    {
                        if (strTaxcode == "XF")
                        {
                            XF_Tax_Flg = true;
                        }
                        else if (strTaxcode == "ZP")
                        {
                            ZP_tax_Flg = true;
                        }
                        if (Convert.ToString(grdAddRemoveTaxes.Tag) == "NE" && strOldTaxAmt != "")
                        {
                            if (Convert.ToDouble(strOldTaxAmt) > 0)
                            {
                                objTax = new Tax();
                                objTax.TaxCode = strTaxcode;
                                objTax.TaxAmt = strOldTaxAmt;
                                mlstOrgTktTax.Add(objTax);
                            }
                        }
                        if (strPos.Length > 0)
                        {
                            strTax.Append("TAX");
                            strTax.Append(strPos);
                            strTax.Append("/");
                            strTax.Append("+");
                        }

                        // A positive additional collection becomes the next numbered tax item,
                        // e.g. the second such row with 150 under YQ appends "TAX2/150YQ+"; zero
                        // adds nothing and a negative amount stops the method.
                        if (strADC.Length > 0)
                        {
                            if (Convert.ToDouble(strADC) > 0)
                            {
                                itotTax += 1;
                                strTax_upd.Append("TAX");
                                strTax_upd.Append(itotTax.ToString());
                                strTax_upd.Append("/");
                                strTax_upd.Append(strADC);
                                strTax_upd.Append(strTaxcode);
                                strTax_upd.Append("+");

                                listAddTax.Add(new Tax { TaxNo = itotTax, TaxAmt = strADC, TaxCode = strTaxcode });

                                // Stores "number~amount" for K3, F2 and G1, e.g. "1~150" when the
                                // first numbered tax is K3 with 150.
                                if (strTaxcode == "K3")
                                    mJnTaxAmt = itotTax + "~" + strADC;
                                else if (strTaxcode == "F2")
                                    mF2TaxAmt = itotTax + "~" + strADC;
                                else if (strTaxcode == "G1")
                                    mG1TaxAmt = itotTax + "~" + strADC;
                                else if (strTaxcode == "XF")
                                {
                                    // An XF row with a collection needs a ZPXF value; when it is
                                    // blank the column is shown, the cell is unlocked and focused,
                                    // and the method stops so the user can enter it.
                                    strfqFOPcall = Convert.ToString(dgrow.Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF].Value);
                                    if (strfqFOPcall.Length == 0)
                                    {
                                        // This unlocks the current row's ZPXF cell.
                                        grdAddRemoveTaxes.Rows[index - 1].Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF].ReadOnly = false;
                                        grdAddRemoveTaxes.Columns[(int)clsCommon.EnmgrdFQTktTax.ZPXF].Visible = true;
                                        grdAddRemoveTaxes.CurrentCell = dgrow.Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF];
                                        MessageBox.Show("Please Enter XF.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return false;
                                    }
                                }
                                else if (strTaxcode == "ZP")
                                {
                                    // Same requirement for ZP; the value is kept and sent later as
                                    // "FBUTB1/ZP" followed by it, so with several ZP rows the last
                                    // one wins.
                                    strNewTaxAmt = Convert.ToString(dgrow.Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF].Value);
                                    if (strNewTaxAmt.Length == 0)
                                    {
                                        grdAddRemoveTaxes.Rows[index - 1].Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF].ReadOnly = false;
                                        grdAddRemoveTaxes.Columns[(int)clsCommon.EnmgrdFQTktTax.ZPXF].Visible = true;
                                        grdAddRemoveTaxes.CurrentCell = dgrow.Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF];
                                        MessageBox.Show("Please Enter ZP.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return false;
                                    }
                                }
                            }
                            else if (Convert.ToDouble(strADC) < 0)
                            {
                                // Focuses column 3 of the current row, the column the message asks
                                // the user to correct.
                                grdAddRemoveTaxes.CurrentCell = grdAddRemoveTaxes.Rows[index - 1].Cells[3];
                                MessageBox.Show("Please update 0 as additional collection ", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                mlstReIssueTax.Clear();
                                return false;
                            }
                        }

                        if (strTaxcode != string.Empty)
                        {
                            // Tax codes must be exactly two characters; blank codes are handled in
                            // the else branch below.
                            if (strTaxcode.Length != 2)
                            {
                                grdAddRemoveTaxes.CurrentCell = grdAddRemoveTaxes.Rows[index - 1].Cells[0];
                                MessageBox.Show("Please Enter Valid Tax Code", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                mlstReIssueTax.Clear();
                                return false;
                            }

                            // In "NE" mode a coded row needs a ticketed amount; only the exact
                            // texts "" and "0" are rejected here.
                            if (Convert.ToString(grdAddRemoveTaxes.Tag) == "NE" && (strOldTaxAmt == "" || strOldTaxAmt == "0"))
                            {
                                grdAddRemoveTaxes.CurrentCell = grdAddRemoveTaxes.Rows[index - 1].Cells[2];
                                MessageBox.Show("Please Enter Ticketed Tax value for Tax " + strTaxcode, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                mlstReIssueTax.Clear();
                                return false;
                            }

                            // TaxAmount is always "0"; blank FQ and original-difference cells are
                            // stored as "0" below.
                            objReIssueTax = new ReIssueTax();
                            objReIssueTax.TaxCode = strTaxcode;
                            objReIssueTax.TaxAmount = "0";
                            objReIssueTax.NewTaxAmt = strNewTax;
                            objReIssueTax.OldTaxAmt = strOldTaxAmt;
                            objReIssueTax.Difference = strADC;
                            objReIssueTax.OriginalDiff = strOriginalDiffTax;
                            // HigherAmt takes the larger of the FQ tax and the ticketed tax, e.g.
                            // FQ 500 against ticketed 450 gives "500"; a tie or a blank FQ cell
                            // keeps the ticketed text.
                            if (strhighertax != "" && Convert.ToDouble(strhighertax) > tempOldTaxAmt)
                            { objReIssueTax.HigherAmt = Convert.ToString(strhighertax); }
                            else
                            { objReIssueTax.HigherAmt = Convert.ToString(strOldTaxAmt); }
                            if (objReIssueTax.NewTaxAmt == "")
                                objReIssueTax.NewTaxAmt = "0";
                            if (objReIssueTax.OriginalDiff == "")
                                objReIssueTax.OriginalDiff = "0";
                            mlstReIssueTax.Add(objReIssueTax);
                        }
                        else
                        {
                            // A row without a code is rejected only when it carries a collection
                            // or ticketed amount; fully blank rows pass silently.
                            if (strADC != string.Empty || Convert.ToString(dgrow.Cells[TicketdTax].Value) != string.Empty)
                            {
                                grdAddRemoveTaxes.CurrentCell = grdAddRemoveTaxes.Rows[index - 1].Cells[0];
                                MessageBox.Show("Please Enter Tax Code", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                mlstReIssueTax.Clear();
                                return false;
                            }
                        }

                        // Copies the collection into the matching _objGDSReissue field for six
                        // codes, with YM stored in OT; other codes are not stored there.
                        if (strADC.Length > 0)
                            switch (strTaxcode)
                            {
                                case "IN": _objGDSReissue.IN = Convert.ToDouble(strADC); break;
                                case "K3": _objGDSReissue.K3 = Convert.ToDouble(strADC); break;
                                case "YQ": _objGDSReissue.YQ = Convert.ToDouble(strADC); break;
                                case "YR": _objGDSReissue.YR = Convert.ToDouble(strADC); break;
                                case "WO": _objGDSReissue.WO = Convert.ToDouble(strADC); break;
                                case "YM": _objGDSReissue.OT = Convert.ToDouble(strADC); break;
                            }
                    }
                }
                // Leaves itotTax one past the last numbered tax item.
                itotTax += 1;
                //Manual checking in japan airport for TK tax

                if (mstrReIssueType == "Partial Reissue" && mlstReIssueTax.Count > 0)
                {
                    // For partial reissues, a ticket carrying Japanese airport taxes (HJ, JP, OI,
                    // SW) but no TK tax needs user confirmation when the ticket was issued before
                    // the cut-off date. If the user continues, a history remark is written and the
                    // fare and taxes are updated as below.
                    bool ContainTKTax = mlstReIssueTax.Exists(x => x.TaxCode.Contains("TK"));
                    if (!ContainTKTax)
                    {
                        List<ReIssueTax> JAPtax = new List<ReIssueTax> { };
                        JAPtax = mlstReIssueTax.FindAll(x => x.TaxCode.Contains("HJ") || x.TaxCode.Contains("JP") || x.TaxCode.Contains("OI") || x.TaxCode.Contains("SW"));
                        // Convert.ToDateTime throws if the stored issue date cannot be parsed.
                        DateTime tktIssueDate = Convert.ToDateTime(mPNRTicket.TicketIssueDate);
                        DateTime REturnapplyDate = new DateTime(2019, 01, 07);
                        if (JAPtax.Count > 0 && tktIssueDate < REturnapplyDate)
                        {
                            if (MessageBox.Show("TK Tax of Japan does not exist do you want continue?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            { return false; }
                            // The history remark is written only after the user answers Yes.
                            clsFP.SendCommandAndGetResult("NP.H*TK tax of Japan to be collected for Tickets issued before 7th January");
                        }
                    }
                }

                // Per the message, all-zero ticketed taxes are usually caused by the system date
                // format.
                if (dAmt == 0)
                {
                    MessageBox.Show("All ticketed tax can’t be 0. Please verify date format of the system", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    mlstReIssueTax.Clear();
                    return false;
                }

                // Fetches the filed fare display for mLastFareFileNo and retries with a bare *FB
                // when the host reports an open manual fares screen.
                string strFQTax = clsFP.SendCommandAndGetResult(("*FB" + mLastFareFileNo));
                if (strFQTax.Contains("MANUAL FARES SCREEN ALREADY EXISTS"))
                {
                    strFQTax = clsFP.SendCommandAndGetResult("*FB");
                }
                // The update sequence runs only when the display starts with "*FB" and is longer
                // than 320 characters after trimming, or when the manual-screen message is
                // present; any other response is shown and the method returns false.
                if ((strFQTax.Substring(0, 3) == "*FB" && strFQTax.Trim().Length > 320) || (strFQTax.Contains("MANUAL FARES SCREEN ALREADY EXISTS")))
                {
                    // When the fare changed, the fare, equivalent and fare construction items are
                    // rewritten before the taxes; any rejection stops the chain with earlier
                    // updates already applied.
                    if (mFareFiled.FareChange == "Y")
                    {
                        // With an original base fare, FARE gets the original currency and amount
                        // and EQ gets either the grid's Old fare in glbCurrency for IT fares or
                        // the current base fare; without one, FARE gets that value directly and no
                        // EQ is sent.
                        if (mPNRTicket.BaseFareOrg != "")
                        {
                            if (!UpdateFareTax(("FBUFARE/" + mPNRTicket.BaseFareCurrencyOrg + mPNRTicket.BaseFareOrg)))
                                return false;
                            if (mPNRTicket.FareType == "IT")
                            {
                                string UpdBase = "FBUEQ/" + clsCommon.glbCurrency + Convert.ToString(grdTaxFare.Rows[0].Cells[(int)clsCommon.TaxFare.Old].Value);
                                if (!UpdateFareTax(UpdBase))
                                    return false;
                            }
                            else
                            {
                                if (!UpdateFareTax(("FBUEQ/" + mPNRTicket.BaseFareCurrency + mPNRTicket.BaseFare)))
                                    return false;
                            }
                        }
                        else
                        {
                            if (mPNRTicket.FareType == "IT")
                            {
                                if (!UpdateFareTax(("FBUFARE/" + clsCommon.glbCurrency + Convert.ToString(grdTaxFare.Rows[0].Cells[(int)clsCommon.TaxFare.Old].Value))))
                                    return false;
                            }
                            else
                            {

                                if (!UpdateFareTax(("FBUFARE/" + mPNRTicket.BaseFareCurrency + mPNRTicket.BaseFare)))
                                    return false;
                            }

                        }

                        if (!UpdateFareTax(("FBUFC/" + mPNRTicket.FareLadder)))
                            return false;
                    }

                    // Clears tax items 1 through 20 first; UpdateFareTax accepts "ITEMS DO NOT
                    // EXIST", so clearing items that are absent does not fail.
                    if (!UpdateFareTax("FBUTAX1/+TAX2/+TAX3/+TAX4/+TAX5/+TAX6/+TAX7/+TAX8/+TAX9/+TAX10/+TAX11/+TAX12/+TAX13/+TAX14/+TAX15/+TAX16/+TAX17/+TAX18/+TAX19/+TAX20/"))
                        return false;

                    // The PFC and TB1 items are emptied before any new XF or ZP values are written
                    // below.
                    if (XF_Tax_Flg == true)
                    {
                        if (!UpdateFareTax("FBUPFC/"))
                            return false;
                    }
                    if (ZP_tax_Flg == true)
                    {
                        if (!UpdateFareTax("FBUTB1/"))
                            return false;
                    }

                    // Drops the trailing "+", e.g. "TAX1/150YQ+TAX2/20K3+" is sent as
                    // "FBUTAX1/150YQ+TAX2/20K3".
                    if (strTax_upd.ToString().Length > 0)
                    {
                        if (strTax_upd.Length > 0)
                        {
                            if (!UpdateFareTax(("FBU" + strTax_upd.ToString().Substring(0, strTax_upd.ToString().Length - 1))))
                                return false;
                        }
                    }

                    if (strfqFOPcall.Trim().Length > 0)
                    {
                        if (!UpdateFareTax(("FBUPFC/" + strfqFOPcall)))
                            return false;
                    }
                    if (strNewTaxAmt.Length > 0)
                    {
                        if (!UpdateFareTax(("FBUTB1/ZP" + strNewTaxAmt)))
                            return false;
                    }
                }
                else
                {
                    MessageBox.Show(strFQTax.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;

        }

        /// <summary>
        /// Sends one host command and treats "DATA ACCEPTED" or "ITEMS DO NOT EXIST" as success;
        /// any other response is shown to the user and returns false, and callers stop their
        /// sequence on that false.
        /// </summary>
        private bool UpdateFareTax(string strCmd)
        {
            try
            {
                string strOut = clsFP.SendCommandAndGetResult(strCmd);
                if (strOut.Contains("DATA ACCEPTED") || strOut.Contains("ITEMS DO NOT EXIST"))
                { return true; }
                else
                {
                    MessageBox.Show(strOut.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks run in order: base fare, change fee presence and numeric form, GST on change fee,
        /// GST on no-show, then tax code; the first failure shows a message, focuses the related
        /// combo where there is one, and returns false.
        /// </summary>
        private bool ValidateChangeFee()
        {
            try
            {
                string tempchangefee = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value).Trim();
                // The parsed fee is 0 when the text is not a whole number, so the
                // GST-on-change-fee check below applies only to positive whole-number fees.
                long.TryParse(tempchangefee, out long converttempChangefee);
                // Convert.ToInt32 throws on a blank or non-integer no-show cell, and the exception
                // is rethrown by the catch.
                int tempNOShow = Convert.ToInt32(Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value).Trim());
                string tempFare = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.Fare)].Cells[Convert.ToInt16(clsCommon.TaxFare.Old)].Value);
                if (tempFare.Trim() == "" || !clsCommon.IsNumaric(tempFare))
                {
                    MessageBox.Show("Please Enter Base Fare.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                else
                {
                    if (tempchangefee.Trim() == "")
                    {
                        MessageBox.Show("Please Enter Change Fee.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                    else if (!clsCommon.IsNumaric(tempchangefee))
                    {
                        MessageBox.Show("Please Enter Numeric Value for Change Fee Amount.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    else
                    {
                        if (converttempChangefee > 0 && cmbServiceTax.Text.Trim() == "")
                        {
                            MessageBox.Show("Please Select GST on Change Fee.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            cmbServiceTax.Focus();
                            return false;
                        }
                        if (tempNOShow > 0 && cmbGSTonNOShow.Text.Trim() == "")
                        {
                            MessageBox.Show("Please Select GST on No Show.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            cmbGSTonNOShow.Focus();
                            return false;
                        }
                        // A tax code is demanded only when the tax option is checked and the fee
                        // text is anything other than exactly "0".
                        if (rdoTax.Checked && cmbChangeFeeTaxCode.Text.Trim().Length == 0 && tempchangefee != "0")
                        {
                            MessageBox.Show("Please Select Tax Code.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            cmbChangeFeeTaxCode.Focus();
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Returns "" when validateBuildFQCmd fails, otherwise the assembled command, which is also
        /// logged. For passenger 1, PCC XXXX, public fares, plating carrier AB and no other options
        /// it yields "FQP1/XXXX:N/CAB".
        /// </summary>
        private string BuildFQCommand()
        {
            string _returnfqCommand = string.Empty;
            try
            {
                string strPCC = string.Empty;

                string strPaxType = mPNRTicket.PaxType;
                if (!validateBuildFQCmd(out strPCC))
                {
                    return "";
                }
                StringBuilder strfqCmd = new StringBuilder();
                // The DataGridView indexer takes the column first, so both dates come from row 0;
                // the issue date is replaced by OrgTicketDate when present, and the booking date
                // becomes the earlier of the two.
                DateTime BookingDate = Convert.ToDateTime(grdTktDetails[Convert.ToInt16(clsCommon.ReissuegrdTkt.BookingDate), 0].Value);
                DateTime TicketIssueDate = Convert.ToDateTime(grdTktDetails[Convert.ToInt16(clsCommon.ReissuegrdTkt.TicketIssueDate), 0].Value);
                if (mPNRTicket.OrgTicketDate != null && mPNRTicket.OrgTicketDate.Length > 0)
                {
                    TicketIssueDate = Convert.ToDateTime(mPNRTicket.OrgTicketDate);
                }
                if (TicketIssueDate < BookingDate)
                    BookingDate = TicketIssueDate;
                strfqCmd.Append("FQ");

                // The account code is added for every fare type except private fares.
                if (txtAccountCode.Text.Trim().Length > 0 && cmbFareType.Text != "Private Fares")
                {

                    strfqCmd.Append("-:");
                    strfqCmd.Append(txtAccountCode.Text);
                    strfqCmd.Append("/");

                }
                strfqCmd.Append("P");
                strfqCmd.Append(mPaxNo);
                if (strPaxType == "Infant")
                {
                    strfqCmd.Append("**");
                    strfqCmd.Append("INF");
                }
                strfqCmd.Append("/");
                strfqCmd.Append(strPCC);
                // Only partial reissues carry the ticketing and booking dates in ddMMMyy form; the
                // ticketing date is prefixed ".T", or "/.H" when the country resolved from the
                // current city is "LANKA".
                if (mstrReIssueType == "Partial Reissue")
                {
                    clsFP objFp = new clsFP();
                    string country = string.Empty;
                    string airportcity = string.Empty;
                    airportcity = objFp.GetCity();
                    country = objFp.GetCountry(airportcity);
                    if (country != "LANKA")
                        strfqCmd.Append(".T");
                    else
                    {
                        strfqCmd.Append("/");
                        strfqCmd.Append(".H");
                    }
                    strfqCmd.Append(TicketIssueDate.ToString("ddMMMyy"));
                    strfqCmd.Append(".B");
                    strfqCmd.Append(BookingDate.ToString("ddMMMyy"));

                }
                if (cmbFareType.Text == "Public Fares")
                {
                    strfqCmd.Append(":N");
                }
                else if (cmbFareType.Text == "Private Fares")
                {
                    strfqCmd.Append(":P");
                }

                if (!string.IsNullOrEmpty(mPNRTicket.PlattingCarrier))
                {
                    strfqCmd.Append("/C");
                    strfqCmd.Append(mPNRTicket.PlattingCarrier);
                }

                if (txtBrandedFareNo.Text.Length > 0)
                {
                    strfqCmd.Append("/*:BF");
                    strfqCmd.Append(txtBrandedFareNo.Text);
                }

                if (chkUsePTCOnly.Checked)
                {
                    // Uses the first three characters of the selected PTC, shortens CNN to C and
                    // pads a one-digit age, e.g. CNN with age 7 appends "**C07".
                    string print = Convert.ToString(cmbPTC.SelectedItem).Substring(0, 3);
                    strfqCmd.Append("**" + print.Replace("CNN", "C"));
                    string age = txtAge.Text.Trim();
                    if (age != "")
                    {
                        age = age.Length == 1 ? "0" + age : age;
                        strfqCmd.Append(age);
                    }
                }

                _returnfqCommand = strfqCmd.ToString();
                clsFP.FPCommandLog(_returnfqCommand);
                return _returnfqCommand;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GetChangeFee runs before the USEDEXCHANGE switch, so it sees the original type; the
        /// switch then changes mstrReIssueType for later calls as well and rebuilds the command
        /// with dates. The command actually sent, possibly extended by executeFQFare, is stored in
        /// mFareFiled.FQCommand.
        /// </summary>
        private bool BuildFQFare()
        {
            try
            {
                string FQCommand = BuildFQCommand();
                if (FQCommand.Length == 0) { return false; }
                string CHGCalculate = GetChangeFee();
                if (CHGCalculate.Contains("CHANGES NOT PERMITTED"))
                {
                    MessageBox.Show(CHGCalculate, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (mstrReIssueType == "USEDEXCHANGE")
                {
                    mstrReIssueType = "Partial Reissue";
                    FQCommand = BuildFQCommand();
                }
                bool fqResult = executeFQFare(ref FQCommand, true);
                mFareFiled.FQCommand = FQCommand;
                return fqResult;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The preview command comes from validateBuildFQPreviewCmd and is stored before it is
        /// sent; the booking-date retry in executeFQFare is disabled for previews.
        /// </summary>
        private bool BuildFQPreviewFare()
        {
            try
            {
                string FQCommand = string.Empty;
                bool b = validateBuildFQPreviewCmd(ref FQCommand);
                if (!b)
                {
                    return false;
                }
                if (FQCommand.Length == 0) { return false; }
                string CHGCalculate = GetChangeFee();
                if (CHGCalculate.Contains("CHANGES NOT PERMITTED"))
                {
                    MessageBox.Show(CHGCalculate, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                mFareFiled.FQCommand = FQCommand;
                return executeFQFare(ref FQCommand, false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// When no fare is found, retries are allowed and the type is not partial reissue, ".B"
        /// plus today's date in ddMMMyy is appended and resent; fqCommand is updated through ref so
        /// callers record the retried command.
        /// </summary>
        private bool executeFQFare(ref string fqCommand, bool excuteNextCmd)
        {
            try
            {
                StringBuilder Rule = new StringBuilder();
                string FQFareResult = clsFP.SendCommandAndGetResult(fqCommand);
                if (FQFareResult.Contains("NO VALID FARE FOR INPUT CRITERIA") & excuteNextCmd && mstrReIssueType != "Partial Reissue")
                {
                    StringBuilder strfqCmd = new StringBuilder();
                    strfqCmd.Append(fqCommand);
                    strfqCmd.Append(".B");
                    strfqCmd.Append(DateTime.Now.ToString("ddMMMyy"));
                    fqCommand = strfqCmd.ToString();
                    FQFareResult = clsFP.SendCommandAndGetResult(fqCommand);
                }
                // Failure texts are tested before "PSGR" or "GRAND TOTAL", so a response
                // containing both counts as a failure and offers the manual fare path.
                if (FQFareResult.Contains("UNABLE TO FILE -") || FQFareResult.Contains("NO VALID FARE FOR INPUT CRITERIA"))
                {
                    displayInvalidFareMessage(FQFareResult);
                    return false;
                }
                else if (FQFareResult.Contains("PSGR") || FQFareResult.Contains("GRAND TOTAL"))
                {
                }
                else if (FQFareResult.Contains("INVALID PLATING CARRIER"))
                {
                    MessageBox.Show(FQFareResult.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                else
                {
                    MessageBox.Show(FQFareResult.Replace("@", Environment.NewLine) + "PLEASE CONTACT HELPDESK", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                // A priced response still returns false unless validateFareRule accepts it.
                if (!validateFareRule(FQFareResult, ref Rule))
                {
                    MessageBox.Show("UNABLE TO QUOTE FARE - CONTACT HELPDESK", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Offers a manual fare build; on two Yes answers it fills the manual grids from the first
        /// ticket and segments, writes a history remark, sends the closing command and swaps the
        /// tabs so only the manual fare tab replaces the change-fee, ticket and preview tabs.
        /// </summary>
        private void displayInvalidFareMessage(string strResult)
        {
            try
            {
                if (MessageBox.Show(strResult.Replace("@", Environment.NewLine) + "Do you want to build manual fare?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    resetManualFareGrid();
                    InitializeManualFareGrids(false);

                    fillManualFareGrids(lstPNRTicket[0], lstPNRSegment, mFareFiled);
                    // The manual tax grid is unbound after the fill.
                    grdManualTax.DataSource = null;
                    // Answering No here returns with the manual grids already reset and filled but
                    // the tabs unchanged.
                    if (MessageBox.Show("Manual fare build/Involuntary changes are at user's discretion.\nUser is expected to ensure the correctness of values.\n\nClick Yes to proceed or No to exit.", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                    else
                    {
                        MIRETOR.clsCommon.Securelog("Manual fare build/Involuntary changes are at user's discretion.User is expected to ensure the correctness of values:: User select YES");
                        string strfqfop = clsFP.SendCommandAndGetResult("NP.H***User accepted to proceed with manual fare build/involuntary changes***");
                        string resultCrypticPCCSign = clsFP.SendCommandAndGetResult("R.MIRETOR");
                        resetManualFareControls();

                        // When the filed fare has no plating carrier, the first ticket's carrier
                        // is shown and locked.
                        if (mFareFiled.PlattingCarrier == null)
                        {
                            txtManualPlattingCarrier.Text = Convert.ToString(lstPNRTicket[0].PlattingCarrier);
                            txtManualPlattingCarrier.Enabled = false;
                        }
                        AddTicketTab(tbManualFare);
                        RemoveTicketTab(TbChangeFee);

                        RemoveTicketTab(TbTicket);
                        RemoveTicketTab(tbFarePreview);
                    }
                }
                else
                {
                    MessageBox.Show("PLEASE CONTACT HELPDESK", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends remark batches through SendRemarks, reusing one list that is cleared after each
        /// batch, then edits DI lines and sends the closing commands.
        /// </summary>
        private void UpdateIXTELIORemarks()
        {
            try
            {
                string strPCC = mPNRTicket.TicketPCC;
                List<string> objListCommand_stored = new List<string> { };
                string strEmailPNR = mPNRTicket.GalileoPNR;
                string strEmailFileno = mFareFiled.FareFiledNo;
                string strTourCode = mFareFiled.TourCode;
                string strFOP = string.Empty;
                string strFOPRem = string.Empty;
                string strADC = string.Empty;
                // Takes the first two characters of the selected reason, which are embedded in the
                // fare-history remark below.
                string reasoncode = Convert.ToString(cmbReasonCode.SelectedItem).Substring(0, 2);
                // With no cash amount the form of payment comes from the host, "/D" is changed to
                // "*D" and a blank result falls back to "FINV 01", with remark EXE and ADC 0;
                // otherwise the remark is EXA and the cash amount becomes the ADC.
                if (txtFop1Cash.Text.Length == 0)
                {
                    strFOP = clsFP.GetFop();
                    if (strFOP.Contains("/D"))
                    {
                        strFOP = strFOP.Replace("/D", "*D");
                    }
                    if (strFOP.Length == 0)
                    {
                        strFOP = "FINV 01";
                    }
                    strFOPRem = "EXE";
                    strADC = "0";
                }
                else
                {
                    strFOPRem = "EXA";
                    string strFOPCommand;
                    strFOPCommand = cmbFop1.GetItemText(cmbFop1.SelectedItem);
                    strADC = txtFop1Cash.Text;

                    // A card FOP is code, number, "*D" and expiry in MMyy; choices other than Card
                    // or Invoice leave strFOP empty.
                    if (strFOPCommand == "Card")
                    {
                        strFOP = txtFop1CardCode.Text + txtFop1CardNo.Text + "*D" + dtpFop1Cardexp.Value.ToString("MMyy");
                    }
                    else if (strFOPCommand == "Invoice")
                    {
                        strFOP = "FINV 01";
                    }
                }

                if (!string.IsNullOrEmpty(strTourCode))
                {
                    strTourCode = "/TC" + strTourCode;
                }
                // The last segment's flight date is passed to the ETS remark builder.
                DateTime flZeroDate = Convert.ToDateTime(lstPNRSegment[lstPNRSegment.Count - 1].FlightDate);
                if (txtRemOtherRemarks.Text != "")
                {
                    objListCommand_stored.Add("RI.QI 8 F OTHRRMK : " + txtRemOtherRemarks.Text);
                }
                SendRemarks(objListCommand_stored);
                objListCommand_stored.Clear();
                // These history lines are all keyed by the fare-filed number; the third joins two
                // NP.HJ commands with "+" and uses the first 13 characters of the old ticket
                // number.
                objListCommand_stored.Add("NP.HJ*TK-XX" + strEmailFileno + "*FF" + strEmailFileno + "-TMU" + strEmailFileno + "/F" + strFOP + strTourCode + "/Z" + mCommandArgcommision);
                objListCommand_stored.Add("NP.HJ*TK-XX" + strEmailFileno + "*G-" + txtRemHighestfare.Text + "*L-" + txtRemLowestFare.Text + "-" + reasoncode + "/N-" + txtRemNormalFare.Text);
                objListCommand_stored.Add("NP.HJ*TK-XX" + strEmailFileno + "*TT-" + strFOPRem + "+NP.HJ*TK-XX" + strEmailFileno + "*OLD TKT-" + mPNRTicket.TicketNumber.Substring(0, 13) + "/ADC-" + strADC);
                objListCommand_stored.Add("NP.HJ*TK-XX" + strEmailFileno + "*TICKETING OFFICE : " + strPCC);

                string strResult;
                // When ETS is checked, the list is replaced by the remarks from
                // CreateTURSegmentRemarks plus an ETS history line and sent as one batch.
                if (chkETS.Checked)
                {
                    objListCommand_stored = clsFP.CreateTURSegmentRemarks(flZeroDate, strFOP, txtETSCallCharges.Text.Trim(), strPCC, txtETSReferences.Text.Trim(), strEmailPNR);
                    objListCommand_stored.Add("NP.HY*ETS TRANSACTION");
                    SendRemarks(objListCommand_stored);
                    objListCommand_stored.Clear();

                }
                // The T.TAU line with today's day and month is added and sent together with
                // whatever the list still holds.
                objListCommand_stored.Add("T.TAU/" + DateTime.Now.ToString("ddMMM"));
                SendRemarks(objListCommand_stored);
                objListCommand_stored.Clear();
                // The *DI display is split at "@" and line i is taken as item i + 1; lines
                // containing "-BA-" get mBANumber, and lines containing "-O-" get the order-by
                // number only when one was entered.
                strResult = clsFP.SendCommandAndGetResult("*DI");
                string[] remLines = strResult.Split('@');

                for (int i = 0; i < remLines.Length; i++)
                {
                    int id = i + 1;
                    if (remLines[i].Contains("-BA-"))
                    {
                        strResult = clsFP.SendCommandAndGetResult("DI." + id + "@FT-BA-" + mBANumber);
                    }
                    else if (remLines[i].Contains("-O-"))
                    {
                        string strOrderByNo = txtOrderBy.Text.Trim();
                        if (strOrderByNo != "")
                        {
                            strResult = clsFP.SendCommandAndGetResult("DI." + id + "@FT-O-" + strOrderByNo);
                        }
                    }
                }
                // Sends the application name with an encrypted ddMMMyyyyHHmmss timestamp followed
                // by "+ER", then a separate ER.
                string strOutcmd = clsCommon.ApplicationName(constmsg) + clsFP.Encryption(Microsoft.VisualBasic.DateAndTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";
                strResult = clsFP.SendCommandAndGetResult(strOutcmd);
                strResult = clsFP.SendCommandAndGetResult("ER");
                // The list passed here was cleared after the last batch, so UpdateEmail receives
                // it empty, and updateUDID runs after it.
                UpdateEmail(objListCommand_stored);
                updateUDID();
            }
            catch
            {
                throw;
            }
        }
    }
}
