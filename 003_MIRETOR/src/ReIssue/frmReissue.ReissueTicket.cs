/*
 * Finishes a ticket reissue from the form. It sends the filled form-of-payment, refund or
 * endorsement mask to the host, and when the reply asks for a refund decision it reshapes the form
 * and stops so the user can answer. Once the mask is accepted it saves the booking and takes one
 * of two paths. In "Post Issuance Facilitator" mode it prepares the remarks tab. Otherwise it
 * confirms with the user, issues the ticket with TKP commands and, for EMD change fees, fills the
 * EMD tab. mstrReIssueFop carries the last mask or reply between passes, and card data is masked
 * by MaskSecret before it is written to the secure log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using MIRETOR;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.IO;
using System.Net.Mail;
using System.Net;
using System.ServiceModel;
using MIRETOR.ProductLicensingService;

namespace ReIssue
{
    public partial class frmReissue : Form
    {


        /// <summary>
        /// Runs as one pass of a possibly repeated flow. A pass that stops on a refund prompt
        /// stores the host reply in mstrReIssueFop, and the next call starts from that reply
        /// instead of the original mask.
        /// </summary>
        private void ReissueTicket()
        {
            // Any exception goes to the caller through the bare rethrow, which keeps the original
            // stack trace.
            try
            {
                // output starts as the mask itself, so a mask with no refund choice and no
                // endorsement step flows on unchanged to the reply checks below.
                string output = mstrReIssueFop;
                string result = "";
                double sTaxDiff = 0;
                double totAmt = 0;
                double diff = 0;
                string refundMask = string.Empty;
                string ticketmask = string.Empty;
                // pcc is overwritten with clsFP.GetPCC() before it is compared with the ticketing
                // PCC, so this initial value only matters if that comparison is never reached.
                string pcc = MIRETOR.clsCommon.glbPCC.ToUpper();
                bool isIssueAllowed = true;

                // Validation and the FOP update run only on a first-pass mask. A stored refund
                // reply contains one of these markers, so a second pass skips straight to the
                // refund branches. For example, after the "*ER REFUND DUE" branch below has stored
                // the reply, the next call lands here with the marker present.
                if (!mstrReIssueFop.Contains("*ER REFUND DUE") && !mstrReIssueFop.Contains("CONTACT AIRLINE/APPLY FOR ACM") && !mstrReIssueFop.Contains("EMDRB *REFUND BALANCE ELECTRONIC MISCELLANEOUS DOCUMENT*"))
                {
                    // A failed validation ends the pass silently, and nothing has been sent to the
                    // host yet.
                    if(!ValidateReissueFop())return;

                    // UpdateReissueFop may replace output with the host's reply through the ref
                    // argument. A false result skips every step below, including saving.
                    isIssueAllowed = UpdateReissueFop(ref output);
                }


                if (isIssueAllowed)
                {
                    // Answers the refund Y/N field in the stored reply. The fill-in placeholder
                    // "Y/N ·." becomes "·N" or "·Y ", so the two answers differ in length by one
                    // trailing space.
                    if (grpRefund.Visible && (rdoRefundNo.Checked || rdoRefundYes.Checked))
                    {
                        refundMask = mstrReIssueFop;
                        if (rdoRefundNo.Checked == true)
                        {
                            refundMask = refundMask.Replace("Y/N ·.", "Y/N ·N");
                        }
                        else
                        {
                            refundMask = refundMask.Replace("Y/N ·.", "Y/N ·Y ");
                        }
                        // The marker character is stripped and the text trimmed before conversion,
                        // so the sent mask carries no leading or trailing blanks.
                        refundMask = refundMask.Replace("»", "").Trim();
                        refundMask = clsCommon.ConvertGalileoTerminalFillInFormat(refundMask);
                        output = clsFP.SendCommandAndGetRefundResult(refundMask);
                        // The stored extra command is sent only when it is non-empty and the host
                        // confirms the ticket modifiers were updated.
                        if (maddNpCmd.Length > 0)
                            if (output.Contains("TICKET MODIFIERS UPDATED"))
                            {
                                clsFP.SendCommand(maddNpCmd);
                            }
                    }
                    else if (grpRefund.Visible && txtEndorsement1.Enabled)
                    {
                        refundMask = mstrReIssueFop;
                        // Each endorsement is padded with dots to its field width of 48, 60 or 39
                        // so the mask keeps its layout. For example, a 6-character entry becomes
                        // the text plus 42 dots. PadRight never shortens, so longer text is sent
                        // as typed.
                        refundMask = refundMask.Replace("ENDORSEMENT ·................................................", "ENDORSEMENT ·" + (txtRefundEnd1).Text.PadRight(48, '.'));
                        refundMask = refundMask.Replace("·............................................................", "·" + (txtRefundEnd2).Text.PadRight(60, '.'));
                        // The third field's placeholder includes trailing spaces, and these are
                        // put back after the padded text so the replacement keeps the line length.
                        refundMask = refundMask.Replace("·.......................................                     ", "·" + (txtRefundEnd3).Text.PadRight(39, '.') + "                     ");
                        refundMask = refundMask.Replace("»", "").Trim();
                        refundMask = refundMask.Replace("»", "").Trim();
                        refundMask = clsCommon.ConvertGalileoTerminalFillInFormat(refundMask);
                        output = clsFP.SendCommandAndGetRefundResult(refundMask);
                        if (maddNpCmd.Length > 0)
                            if (output.Contains("TICKET MODIFIERS UPDATED"))
                            {
                                clsFP.SendCommand(maddNpCmd);
                            }
                    }

                    // The host still wants a refund decision. The form hides add-collect and the
                    // endorsement inputs, shows the cleaned reply as the prompt and stores the raw
                    // reply. The user then picks Yes or No and runs the action again, which enters
                    // the Y/N branch above.
                    if (output.Contains("*ER REFUND DUE") && !output.Contains("IGNORE AND RE-RETRIEVE B/FILE") && !output.Contains("TICKET MODIFIERS UPDATED"))
                    {
                        grpAddCollect.Enabled = false;
                        grpAddCollect.Visible = false;
                        chkAgreeAmount.Top = 127;
                        // '@' separates reply lines in host output, as the split further down also
                        // assumes. Line breaks and a long run of spaces are collapsed so the
                        // prompt fits the label.
                        lblRefund.Text = output.Replace("@", " ").Replace("»", "").Replace("\r\n", "").Replace(@"                                   ", " ");
                        lblRefund.Visible = true;
                        grpRefund.Top = 3;
                        grpRefund.Enabled = true;
                        grpRefund.Visible = true;
                        lblRefunEnd1.Visible = false;
                        lblRefundEnd2.Visible = false;
                        lblRefundEnd3.Visible = false;
                        txtRefundEnd1.Visible = false;
                        txtRefundEnd2.Visible = false;
                        txtRefundEnd3.Visible = false;
                        chkAgreeAmount.Visible = false;
                        // Storing the raw reply, not the cleaned label text, keeps the "Y/N ·."
                        // placeholder that the next pass replaces.
                        mstrReIssueFop = output;
                        return;
                    }

                    // The refund balance goes to an EMD, so the endorsement inputs are shown
                    // instead of Y/N. Both radio buttons are cleared and hidden, so the next pass
                    // fails the Y/N test and takes the endorsement branch.
                    if (output.Contains("EMDRB *REFUND BALANCE ELECTRONIC MISCELLANEOUS DOCUMENT*") && txtEndorsement1.Enabled && !output.Contains("TICKET MODIFIERS UPDATED"))
                    {
                        grpAddCollect.Enabled = false;
                        grpAddCollect.Visible = false;
                        chkAgreeAmount.Top = 127;
                        lblRefund.Text = "";
                        lblRefund.Visible = true;
                        grpRefund.Top = 3;
                        grpRefund.Enabled = true;
                        grpRefund.Visible = true;
                        lblRefunEnd1.Visible = true;
                        lblRefundEnd2.Visible = true;
                        lblRefundEnd3.Visible = true;
                        txtRefundEnd1.Visible = true;
                        txtRefundEnd2.Visible = true;
                        txtRefundEnd3.Visible = true;
                        chkAgreeAmount.Visible = false;
                        rdoRefundYes.Checked = false;
                        rdoRefundNo.Checked = false;
                        rdoRefundYes.Visible = false;
                        rdoRefundNo.Visible = false;
                        mstrReIssueFop = output;
                        return;
                    }

                    // When the host ignores the exchange, the booking is re-read. The ticket
                    // modifier copy is reapplied, and the form is refreshed only if that succeeds.
                    if (output.Contains("TICKET EXCHANGE IGNORED"))
                    {
                        clsFP.ExecuteCommand("IR");
                        result = "";
                        if (!UpdateReIssueTMUCopy(out result))
                        {
                            return;
                        }
                        btnRefresh.PerformClick();
                        return;
                    }

                    // Save with the reissue flag set. On a simultaneous-change error the modifier
                    // copy is reapplied and the form moves on via the next-ticket button. Any
                    // other save error ends the pass, leaving it to SavePNR to report.
                    string ErrMsg;
                    // Save After Reissue
                    if (!SavePNR(true, out ErrMsg))
                    {
                        if (ErrMsg.Contains("SIMULTANEOUS CHANGES TO BOOKING FILE"))
                        {
                            result = "";
                            if (!UpdateReIssueTMUCopy(out result))
                            {
                                return;
                            }
                            btnTktNext.PerformClick();
                        }
                        return;
                    }

                    clsFP.ExecuteCommand("IR");
                    clsFP.ExecuteCommand("IR");
                    // Collects history remarks raised during issuing. They are sent in one call
                    // only after an electronic ticket is generated.
                    List<string> lstNPValues = new List<string>(); //NP Implementation

                    UpdateRemarks();

                    // Facilitator mode never issues a ticket here. It seeds the fare remarks,
                    // saves, loads UDID rules, reason codes and contact lines, then swaps the
                    // reissue tab for the remarks tab.
                    if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                    {
                        string fop1 = txtFop1Cash.Text;
                        // With no cash amount in the first FOP, the three fare remarks are fixed
                        // at "0" and locked. Otherwise each is prefilled with that amount and left
                        // editable.
                        if (fop1 == "")
                        {
                            txtRemHighestfare.Text = "0";
                            txtRemLowestFare.Text = "0";
                            txtRemNormalFare.Text = "0";

                            txtRemHighestfare.Enabled = false;
                            txtRemNormalFare.Enabled = false;
                            txtRemLowestFare.Enabled = false;
                        }
                        else
                        {
                            txtRemHighestfare.Text = fop1;
                            txtRemLowestFare.Text = fop1;
                            txtRemNormalFare.Text = fop1;

                            txtRemHighestfare.Enabled = true;
                            txtRemNormalFare.Enabled = true;
                            txtRemLowestFare.Enabled = true;
                        }

                        // Save After Reissue
                        if (!SavePNR(true, out ErrMsg))
                        {
                            if (ErrMsg.Contains("SIMULTANEOUS CHANGES TO BOOKING FILE")) btnTktNext.PerformClick();
                            return;
                        }

                        GetUDIDRule();

                        // An empty mlstUDIT after GetUDIDRule shows the validation label.
                        // DispalyUDIT still runs either way.
                        if (mlstUDIT.Count == 0)
                        {
                            lblUDIDValidation.Visible = true;
                        }

                        DispalyUDIT();
                        //Getting Reason Code  Datasource
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                        // The using block disposes the service client even when GetAgencyInfo
                        // throws. The exception then reaches the outer rethrow.
                        using (MIRETOR.ProductLicensingService.ProductLicensingClient obju = new MIRETOR.ProductLicensingService.ProductLicensingClient())
                        {
                            MIRETOR.ProductLicensingService.Quotation qut = new MIRETOR.ProductLicensingService.Quotation();

                            qut = obju.GetAgencyInfo(mPNRTicket.GalileoPNR);

                            // Each reason code is listed as "key-value". A null dictionary adds
                            // nothing, which makes the missing-code label appear below.
                            if (qut.ReasonCode != null)
                            {
                                foreach (KeyValuePair<string, string> pair in qut.ReasonCode)
                                {
                                    cmbReasonCode.Items.Add(pair.Key + "-" + pair.Value);
                                }
                            }
                        }
                        if (!(cmbReasonCode.Items.Count > 0))
                        {
                            lblReasonCode.Visible = true;
                        }
                        else
                        {
                            lblReasonCode.Visible = false;
                        }

                        //Getting Attention To And IVMAIL
                        string stOutput = clsFP.SendCommandAndGetResult("*RI");
                        string[] arrOutput = stOutput.Split('@');
                        for (int i = 0; i < arrOutput.Length; i++)
                        {
                            if (arrOutput[i].Contains("ATTENTION TO"))
                            {
                                // Lines containing "ATTENTION TO" fill the first empty slot of
                                // arrAttentionTo, up to four. A fifth match, or any match once all
                                // four slots are filled from an earlier pass, is dropped. Slots
                                // already filled are never overwritten.
                                if (arrAttentionTo[0] == null)
                                {
                                    arrAttentionTo[0] = arrOutput[i].Trim();
                                }
                                else if (arrAttentionTo[1] == null)
                                {
                                    arrAttentionTo[1] = arrOutput[i].Trim();
                                }
                                else if (arrAttentionTo[2] == null)
                                {
                                    arrAttentionTo[2] = arrOutput[i].Trim();
                                }
                                else if (arrAttentionTo[3] == null)
                                {
                                    arrAttentionTo[3] = arrOutput[i].Trim();
                                }
                            }
                            else if (arrOutput[i].Contains("IVMAIL"))
                            {
                                if (arrIVMAIL[0] == null)
                                {
                                    arrIVMAIL[0] = arrOutput[i].Trim();
                                }
                                else if (arrIVMAIL[1] == null)
                                {
                                    arrIVMAIL[1] = arrOutput[i].Trim();
                                }
                                else if (arrIVMAIL[2] == null)
                                {
                                    arrIVMAIL[2] = arrOutput[i].Trim();
                                }
                                else if (arrIVMAIL[3] == null)
                                {
                                    arrIVMAIL[3] = arrOutput[i].Trim();
                                }
                            }
                        }
                        // Called only after both arrays have been filled from the remarks.
                        FillingItineraryandInvoiceEmail();

                        AddTicketTab(tbRemarks);
                        RemoveTicketTab(tbReIssue);
                    }
                    else
                    {
                        // Save After Reissue
                        if (!SavePNR(false, out ErrMsg))
                        {
                            if (ErrMsg.Contains("SIMULTANEOUS CHANGES TO BOOKING FILE"))
                            {
                                MessageBox.Show("SIMULTANEOUS CHANGES TO BOOKING FILE.REMARKS WILL BE UPDATED AGAIN", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                btnTktNext.PerformClick();
                            }
                            return;
                        }

                        // The reissue is logged before the permission check, so a user without
                        // reissue rights still gets the log and the saved booking before the form
                        // closes.
                        LogReissue();

                        if (!clsCommon.glbIsReissueAllowed)
                        {
                            this.Close();
                            return;
                        }

                        string ticketingPCC = string.Empty;
                        // Issuing is blocked unless the stored fare is confirmed as updated for
                        // this ticket. In that case a history remark records the failure and the
                        // user is asked to refresh.
                        if (!clsFP.isFEXUpdated(mLastFareFileNo, mPNRTicket.TicketNumber, TE))
                        {
                            clsFP.SendCommandAndGetResult("NP.H*ReIssue mask not updated for ticket " + mPNRTicket.TicketNumber);
                            MessageBox.Show("ReIssue mask not updated.Please refresh and retry", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (MessageBox.Show("Do you want to ReIssue Ticket?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The PCC is read again from the host here, because emulation may have
                            // changed it since the form opened.
                            pcc = clsFP.GetPCC();

                            ticketingPCC = mPNRTicket.TicketPCC;

                            // A ticket PCC stored with a leading zero still matches. For example,
                            // emulated "ABC" matches a ticket PCC of "0ABC". On a real mismatch
                            // the user may go on, and the mismatch is recorded as a history
                            // remark.
                            if (pcc != ticketingPCC && "0" + pcc != mPNRTicket.TicketPCC)
                            {
                                if (MessageBox.Show("Ticketing PCC -" + ticketingPCC + " is not matching with Emulated PCC-" + pcc + ". Do you want to continue?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    return;
                                }
                                else
                                {
                                    lstNPValues.Add("NP.H* Original Ticketing PCC- " + ticketingPCC + " reissued PCC-" + pcc);
                                }
                            }

                            // Issues against the stored fare file. An end-of-rule warning is
                            // answered by sending the same command once more.
                            result = clsFP.SendCommandAndGetResult("TKP" + mLastFareFileNo);

                            if(result.Contains("RULE - END WARNING"))
                            {
                                result = clsFP.SendCommandAndGetResult("TKP" + mLastFareFileNo);
                            }

                            // When the reply offers one of these follow-up commands, it is sent so
                            // the ticket is produced. The first one found in the reply is used.
                            if (result.Contains("TKPDTDAD"))
                            {
                                result = clsFP.SendCommandAndGetResult("TKPDTDAD");
                            }
                            else if (result.Contains("TKPDTAD"))
                            {
                                result = clsFP.SendCommandAndGetResult("TKPDTAD");
                            }

                            // For a missing e-ticket date the booking is redisplayed and
                            // UpdateNANBIssueTke runs. Issuing is then retried with bare "TKP",
                            // without the fare file number, only if that update succeeds. A failed
                            // update leaves the date error as the final reply.
                            if (result.Contains("VENDOR MSG: VALID DATE REQUIRED FOR E-TICKET"))
                            {
                                clsFP.SendCommand("*" + mGalPNR);
                                if (UpdateNANBIssueTke())
                                {
                                    result = clsFP.SendCommandAndGetResult("TKP");
                                    if (result.Contains("TKPDTDAD"))
                                    {
                                        result = clsFP.SendCommandAndGetResult("TKPDTDAD");
                                    }
                                    else if (result.Contains("TKPDTAD"))
                                    {
                                        result = clsFP.SendCommandAndGetResult("TKPDTAD");
                                    }
                                }
                            }
                            else if (result.Contains("TOUR CODE OR NET REMIT CODE REQUIRED"))
                            {
                                result = clsFP.SendCommandAndGetResult("TKP");
                                if (result.Contains("TKPDTDAD"))
                                {
                                    result = clsFP.SendCommandAndGetResult("TKPDTDAD");
                                }
                                else if (result.Contains("TKPDTAD"))
                                {
                                    result = clsFP.SendCommandAndGetResult("TKPDTAD");
                                }
                            }

                            // Success is judged only by this text in the final reply. Any other
                            // reply is shown to the user in the else branch.
                            if (result.Contains("ELECTRONIC TKT GENERATED"))
                            {
                                MessageBox.Show("Electronic Ticket Generated Successfully", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                // Redisplays the booking and re-reads it, logging both the record
                                // locator and the PCC, before the queued history remarks are sent
                                // and the booking is saved.
                                clsFP.SendCommand("*" + mGalPNR);
                                clsFP.FPCommandLog(mGalPNR);
                                clsFP.SendCommand("IR");
                                clsFP.FPCommandLog(pcc);
                                lstNPValues.Add("NP.H**Electronic Ticket Generated Successfully");
                                //Add NP Imp Code	
                                if (lstNPValues.Count > 0)
                                {
                                    SendRemarks(lstNPValues);
                                }

                                // The result of this save is not checked, so later steps run even
                                // if it fails.
                                SavePNR(false, out ErrMsg);

                                // For the PCCs listed here only, the modifier F@ command is also
                                // sent and logged, then an application remark with an encrypted
                                // timestamp is added and the booking is ended and re-read.
                                if (pcc == "5ED2" || pcc == "3R2W" || pcc == "7HV6" || pcc == "54CX" || pcc == "5SH5")
                                {
                                    ticketmask = "TMU" + mFareFiled.FareFiledNo + "F@";
                                    result = clsFP.SendCommandAndGetResult(ticketmask);
                                    clsFP.FPCommandLog(ticketmask + "\n" + result);
                                    
                                    string remarks = (clsCommon.ApplicationName(constmsg) + clsFP.Encryption(DateTime.Now.ToString("ddMMMyyyyHHmmss"))) + "+ER";
                                    clsFP.SendCommand(remarks);
                                    clsFP.SendCommand("ER");
                                    clsFP.SendCommand("IR");
                                }

                                // Reads the Difference column from grdTaxFare, with rows picked by
                                // the clsCommon.TaxFarerow values. Only the change fee cell treats
                                // an empty value as 0. The no-show difference stays a string and
                                // is passed to fillEMDData as is.
                                sTaxDiff = (Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ServiceTax)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value));
                                string chgFeeDiff = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                                chgFeeDiff = (chgFeeDiff == "") ? "0" : chgFeeDiff;
                                diff = Convert.ToDouble(chgFeeDiff);

                                string nsDiff = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);

                                double totalChangefee = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);

                                double domDiff = 0;

                                // The EMD tab opens only for EMD-type fees with a positive
                                // combined change fee and no-show difference. Other successful
                                // issues just refresh the form.
                                if (mChgFee.ChangeFeeType == "EMD" && totalChangefee > 0)
                                {
                                    // With a domestic fee currency set, domDiff is the part of the
                                    // change fee above the domestic amount. For example, diff 150
                                    // and domestic amount 100 give domDiff 50. Without one,
                                    // domDiff is the whole difference.
                                    if (mFareFiled.domChangeFeeCurrency != "")
                                        domDiff = diff - Convert.ToDouble(mFareFiled.domChangeFeeAmount);
                                    else
                                        domDiff = diff;

                                    #region "EMD Tab"
                                    AddTicketTab(tbIssueEMD);
                                    RemoveTicketTab(tbTicketModifiers);
                                    // The issued ticket number is fetched from the host for this
                                    // passenger and fare file, and the EMD form of payment is
                                    // copied from the first reissue FOP.
                                    string ticketNo = clsFP.GetIssuedTicketNo(mLastFareFileNo, mPNRTicket.PaxNo, TE);
                                    txtEMDTicketNo.Text = ticketNo;
                                    txtEMDPax.Text = mPNRTicket.PaxName;

                                    //File FOP
                                    cmbEMDFop.Text = cmbFop1.Text;
                                    cmbEMDCreditCard.SelectedIndex = cmbFop1CreditCard.SelectedIndex;
                                    txtEMDFopCardNo.Text = txtFop1CardNo.Text;
                                    txtemdFopCardCode.Text = txtFop1CardCode.Text;
                                    txtEMDFopAppCode.Text = txtFop1AppCode.Text;
                                    dtpEMDFopCardexp.Value = dtpFop1Cardexp.Value;
                                    // Card number, card code and approval code are shown masked in
                                    // the EMD tab.
                                    txtemdFopCardCode.UseSystemPasswordChar = true;
                                    txtEMDFopCardNo.UseSystemPasswordChar = true;
                                    txtEMDFopAppCode.UseSystemPasswordChar = true;

                                    txtEMDN71.Visible = false;
                                    lblN7.Visible = false;

                                    // For Business & Economy FF or TKT starts with 176 
                                    if (IsFirstDepartureAirportExist(mPNRTicket.FirstDepartureAirport) && (cmbClass.SelectedIndex == 2 || (Convert.ToString(mPNRTicket.TicketNumber)).ToString().StartsWith("176") && (cmbClass.SelectedIndex == 2 || cmbClass.SelectedIndex == 1)))
                                    {
                                        double chgAmt;
                                        // N7 is 1% of the change fee. For example, a fee of 250
                                        // gives 2.5, shown as "2.5N7". A fee that does not parse
                                        // leaves the N7 field hidden.
                                        if (double.TryParse(mChgFee.ChangeFeeAmt, out chgAmt))
                                        {
                                            double n71 = chgAmt * 1 / 100;
                                            txtEMDN71.Text = Convert.ToString(n71) + "N7";
                                            txtEMDN71.Visible = true;
                                            lblN7.Visible = true;
                                        }
                                    }

                                    // One fee type fills a single EMD row with the full difference
                                    // and service tax, hides the row label and moves the FOP panel
                                    // up to 122.
                                    if (mlstChangeFee.Count == 1)
                                    {
                                        txtEMDChangefee1.Text = mChgFee.ChangeFeeAmt;
                                        txtEMDSTax1.Text = Convert.ToString(sTaxDiff) + mChgFee.STaxCode;
                                        lblEMD1.Visible = false;
                                        pnlFOP.Top = 122;

                                        fillEMDData(mlstChangeFee[0].RFIC, mlstChangeFee[0].RFISC, mlstChangeFee[0].Description, Convert.ToString(diff), "", "1", nsDiff);
                                    }
                                    else
                                    {
                                        lblEMD1.Visible = true;
                                        pnlFOP.Top = 160;

                                        // With a domestic amount and currency, row 1 carries the
                                        // domestic fee. Row 2, read from the second mlstChangeFee
                                        // entry, gets the remainder only when domDiff is positive.
                                        // Otherwise the FOP panel moves back up to 122.
                                        if (mFareFiled.domChangeFeeAmount.Length > 0 && mFareFiled.domChangeFeeCurrency != "")
                                        {
                                            fillEMDData(mlstChangeFee[0].RFIC, mlstChangeFee[0].RFISC, mlstChangeFee[0].Description, mFareFiled.domChangeFeeAmount, "Dom", "1", nsDiff);

                                            if (domDiff > 0)
                                            {
                                                fillEMDData(mlstChangeFee[1].RFIC, mlstChangeFee[1].RFISC, mlstChangeFee[1].Description, domDiff.ToString(), "Int", "2", nsDiff);
                                                lblEMD2.Visible = true;
                                            }
                                            else
                                            {
                                                pnlFOP.Top = 122;
                                            }
                                        }
                                        else if (domDiff > 0)
                                        {
                                            if (mlstChangeFee.Count == 2)
                                            {
                                                fillEMDData(mlstChangeFee[1].RFIC, mlstChangeFee[1].RFISC, mlstChangeFee[1].Description, Convert.ToString(diff), "Int", "2", nsDiff);

                                                txtEMDRFIC2.Top = txtEMDRFIC1.Top;
                                                txtEMDRFIC2.Left = txtEMDRFIC1.Left;
                                                txtEMDRFISC2.Left = txtEMDRFISC1.Left;
                                                txtEMDRFISC2.Top = txtEMDRFISC1.Top;
                                                txtEMDDescription2.Top = txtEMDDescription1.Top;
                                                txtEMDDescription2.Left = txtEMDDescription1.Left;
                                                txtEMDChangefee2.Top = txtEMDChangefee1.Top;
                                                txtEMDChangefee2.Left = txtEMDChangefee1.Left;
                                                txtEMDSTax2.Top = txtEMDSTax1.Top;
                                                txtEMDSTax2.Top = txtEMDSTax1.Top;
                                                txtEMDN71.Top = txtEMDSTax1.Top;
                                                txtEMDN71.Left = txtEMDSTax1.Left;
                                            }
                                            else
                                                fillEMDData(mlstChangeFee[0].RFIC, mlstChangeFee[0].RFISC, mlstChangeFee[0].Description, Convert.ToString(diff), "", "1", nsDiff);
                                        }
                                        else if (totAmt > 0)
                                        {
                                            fillEMDData(mlstChangeFee[0].RFIC, mlstChangeFee[0].RFISC, mlstChangeFee[0].Description, "", "Dom", "1", nsDiff);
                                            fillEMDData(mlstChangeFee[1].RFIC, mlstChangeFee[1].RFISC, mlstChangeFee[1].Description, "", "Int", "2", nsDiff);
                                            txtEMDChangefee1.Enabled = true;
                                            txtEMDChangefee2.Enabled = true;
                                            txtEMDDescription1.BackColor = Color.White;
                                            txtEMDDescription2.BackColor = Color.White;
                                        }
                                    }

                                    // To Remove from TikcetIssued Tab
                                    RemoveTicketTab(tbReIssue);
                                    #endregion
                                    // Writes the chosen FOP to the secure log. The card number
                                    // keeps only its last four characters and the CVV is fully
                                    // starred. A failure while logging is shown and written to the
                                    // error log but not rethrown, so the EMD tab stays set up.
                                    try
                                    {
                                        StringBuilder sb = new StringBuilder();
                                        sb.Append("*****************Issue EMD old******************" + Environment.NewLine);
                                        if (cmbFop1.Text.ToLower() == "card")
                                        {
                                            sb.Append("FOP 1                      " + cmbFop1.Text + Environment.NewLine);
                                            sb.Append("Amount                     " + txtEMDFopCashAmt.Text + Environment.NewLine);
                                            sb.Append("Credit Card Code           " + txtFop1CardCode.Text + Environment.NewLine);
                                            sb.Append("Card No                    " + MaskSecret(txtFop1CardNo.Text) + Environment.NewLine);
                                            sb.Append("Expiry                     " + dtpEMDFopCardexp.Value + Environment.NewLine);
                                            sb.Append("CVV                        " + MaskSecret(txtFop1CVV.Text, 0) + Environment.NewLine);
                                            sb.Append("App.Code                   " + txtFop1AppCode.Text + Environment.NewLine);
                                        }
                                        else if (cmbFop1.Text.ToLower() == "cash")
                                        {
                                            sb.Append("FOP 1                      " + cmbFop1.Text + Environment.NewLine);
                                            sb.Append("Amount                     " + txtEMDFopCashAmt.Text + Environment.NewLine);
                                        }
                                        else if (cmbFop1.Text.ToLower() == "invoice")
                                        {
                                            sb.Append("FOP 1                      " + cmbFop1.Text + Environment.NewLine);
                                            sb.Append("Invoice 1                  " + txtInvoice1.Text + Environment.NewLine);
                                            sb.Append("Invoice 2                  " + txtInvoice2.Text + Environment.NewLine);
                                        }
                                        sb.Append("Endorsements =" + txtEMDEndorsements.Text + Environment.NewLine);
                                        sb.Append("Commission                     " + txtEMDCommission.Text + Environment.NewLine);
                                        sb.Append("Endorsements               " + txtEMDEndorsements.Text + Environment.NewLine);
                                        sb.Append("Commission                 " + txtEMDCommission.Text + Environment.NewLine);
                                        sb.AppendLine("**********************************************************************");
                                        MIRETOR.clsCommon.Securelog(sb.ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        MIRETOR.clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                                    }
                                }
                                else
                                {
                                    btnRefresh.PerformClick();
                                }
                            }
                            else
                            {
                                // A credit refusal is shown as just "REFUSE CREDIT". Any other
                                // failure reply is shown with its '@' separators turned into line
                                // breaks.
                                if (result.Contains("REFUSE CREDIT"))
                                {
                                    result = "REFUSE CREDIT";
                                }
                                MessageBox.Show(result.Replace("@", "\n"), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes the EMD tab's payment fields to the secure log under a header that includes
        /// value. It masks the card number and CVV the same way as the reissue log, and reports any
        /// error instead of throwing it.
        /// </summary>
        private void IssueEMDDetailsLogs(string value)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("*****************EMD Details " + value + "******************" + Environment.NewLine);
                sb.Append("FOP 1 =" + cmbEMDFop.Text + Environment.NewLine);
                sb.Append("Amount =" + txtEMDFopCashAmt.Text + Environment.NewLine);
                sb.Append("Credit Card Code =" + txtemdFopCardCode.Text + Environment.NewLine);
                sb.Append("Card No =" + MaskSecret(txtEMDFopCardNo.Text) + Environment.NewLine);
                sb.Append("Expiry =" + dtpEMDFopCardexp.Value + Environment.NewLine);
                sb.Append("CVV =" + MaskSecret(txtEMDFopCVV.Text, 0) + Environment.NewLine);
                sb.Append("App.Code =" + txtEMDFopAppCode.Text + Environment.NewLine);
                sb.Append("Endorsements =" + txtEMDEndorsements.Text + Environment.NewLine);
                sb.Append("Commission =" + txtEMDCommission.Text + Environment.NewLine);
                sb.AppendLine("**********************************************************************");
                MIRETOR.clsCommon.Securelog(sb.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                MIRETOR.clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
            }
        }

        /// <summary>
        /// Replaces all but the last visibleTail characters with '*'. For example, "1234567890"
        /// becomes "******7890". A value no longer than visibleTail is starred completely, so "123"
        /// becomes "***", and with visibleTail 0 every character is starred. Null or empty input is
        /// returned unchanged.
        /// </summary>
        private static string MaskSecret(string value, int visibleTail = 4)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // shown falls to 0 unless the value is strictly longer than the tail, so a short value
            // never shows its whole content.
            int shown = value.Length > visibleTail ? visibleTail : 0;
            return new string('*', value.Length - shown) + value.Substring(value.Length - shown);
        }
    }
}
