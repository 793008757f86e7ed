/*
 * Builds remark lines for the booking being reissued, sends them through clsFP.UpdateRemarks, and
 * runs the host-command checks and grid reads used while building a reissue fare. UpdateEmail and
 * UpdateRemarks turn form fields and the mPNRTicket and mFareFiled state into "RI." and "NP.H**"
 * lines, and SendRemarks submits them and shows any reply other than "SUCCESS". validateBuildFQCmd
 * reads the ticked grdFQ rows into mPNRTicket.ChangeSegments, sets mFareFiled.FareType and
 * DepartureArrival, and returns an "S" segment selector. The validateFareRule methods split
 * '@'-separated host replies into lines and look for rule-validation lines. validatedReturnSegment
 * gathers ticked itinerary segments and asks for confirmation, and CancelSegment then sends an "X"
 * command followed by "+ER" and "ER" commands, repeating them after "IR" when the reply reports
 * simultaneous changes.
 */
#region Using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ReIssue;
using MIRETOR;
#endregion

namespace ReIssue
{
    /// <summary>
    /// Summary description for frmReissue
    /// </summary>
    public partial class frmReissue : System.Windows.Forms.Form
    {

        /// <summary>
        /// UpdateEmail
        /// </summary>
        /// <param name="lstRemarks"></param>
        public void UpdateEmail(List<string> lstRemarks)
        {
            // Handles four attention-to slots and four invoice-mail slots in order, comparing each
            // stored remark in arrAttentionTo or arrIVMAIL with its text box. Each slot adds at
            // most one line: a rewrite that keeps the stored remark's number when both exist, a
            // new "QI" line when only the box has text, or, in slots two to four, a bare "RI.<n>@"
            // line when only the stored remark exists. Slot one has no third branch, so a stored
            // first remark with an empty box adds nothing. A slot with neither a stored remark nor
            // box text adds nothing.
            try
            {

                string strEmail = "";
                string sEmailnumber = ""; string strEm = "";
                string strData = "";
                int n;


                //Attantionto 1
                if (arrAttentionTo[0] != null && txtItineraryEmail1.Text.Trim() != "")
                {
                    n = arrAttentionTo[0].Trim().IndexOf(':');
                    strData = arrAttentionTo[0].Trim().Remove(n);
                    // Only the first character of the stored entry is taken as the remark number.
                    // Each "@" in the box text becomes "::", so the only "@" left in the line is
                    // the one after the number.
                    strEmail = "RI." + arrAttentionTo[0].Trim().Substring(0, 1).Trim() + "@" + strData.Trim().Substring(2).Trim() + " : " + txtItineraryEmail1.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrAttentionTo[0] == null && txtItineraryEmail1.Text.Trim() != "")
                {
                    // With no stored remark, the line starts with the fixed "RI.QI 9 ATTENTION TO"
                    // text and carries no remark number.
                    strEmail = "RI.QI 9 ATTENTION TO : " + txtItineraryEmail1.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }

                //Attantionto 2
                if (arrAttentionTo[1] != null && txtItineraryEmail2.Text.Trim() != "")
                {
                    n = arrAttentionTo[1].Trim().IndexOf(':');
                    strData = arrAttentionTo[1].Trim().Remove(n);
                    strEmail = "RI." + arrAttentionTo[1].Trim().Substring(0, 1).Trim() + "@" + strData.Trim().Substring(2).Trim() + " : " + txtItineraryEmail2.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrAttentionTo[1] == null && txtItineraryEmail2.Text.Trim() != "")
                {
                    strEmail = "RI.QI 9 ATTENTION TO : " + txtItineraryEmail2.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrAttentionTo[1] != null && txtItineraryEmail2.Text.Trim() == "")
                {
                    // The box is empty but a remark is stored, so the line is just "RI." plus the
                    // remark's first character and "@", for example "RI.3@", with no text after
                    // it.
                    sEmailnumber = arrAttentionTo[1].Trim().Substring(0, 1).Trim();
                    strEmail = "RI." + sEmailnumber + "@";
                    lstRemarks.Add(strEmail);
                }


                //Attantionto 3		
                if (arrAttentionTo[2] != null && txtItineraryEmail3.Text.Trim() != "")
                {
                    n = arrAttentionTo[2].Trim().IndexOf(':');
                    strData = arrAttentionTo[2].Trim().Remove(n);
                    strEmail = "RI." + arrAttentionTo[2].Trim().Substring(0, 1).Trim() + "@" + strData.Trim().Substring(2).Trim() + " : " + txtItineraryEmail3.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrAttentionTo[2] == null && txtItineraryEmail3.Text != "")
                {
                    strEmail = "RI.QI 9 ATTENTION TO : " + txtItineraryEmail3.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrAttentionTo[2] != null && txtItineraryEmail3.Text.Trim() == "")
                {
                    sEmailnumber = arrAttentionTo[2].Trim().Substring(0, 1).Trim();
                    strEmail = "RI." + sEmailnumber + "@";
                    lstRemarks.Add(strEmail);
                }

                //Attantionto 4		
                if (arrAttentionTo[3] != null && txtItineraryEmail4.Text != "")
                {
                    n = arrAttentionTo[3].Trim().IndexOf(':');
                    strData = arrAttentionTo[3].Trim().Remove(n);
                    strEmail = "RI." + arrAttentionTo[3].Trim().Substring(0, 1).Trim() + "@" + strData.Trim().Substring(2).Trim() + " : " + txtItineraryEmail4.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrAttentionTo[3] == null && txtItineraryEmail4.Text != "")
                {
                    strEmail = "RI.QI 9 ATTENTION TO : " + txtItineraryEmail4.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrAttentionTo[3] != null && txtItineraryEmail4.Text.Trim() == "")
                {
                    sEmailnumber = arrAttentionTo[3].Trim().Substring(0, 1).Trim();
                    strEmail = "RI." + sEmailnumber + "@";
                    lstRemarks.Add(strEmail);
                }

                //IVMAIL Index 1		
                if (arrIVMAIL[0] != null && txtInvoiceEmail1.Text != "")
                {
                    // Invoice-mail slots follow the same pattern as the attention-to slots. New
                    // lines use the "RI.QI 8 IVMAIL" prefix instead.
                    n = arrIVMAIL[0].Trim().IndexOf(':');
                    strData = arrIVMAIL[0].Trim().Remove(n);
                    strEmail = "RI." + arrIVMAIL[0].Trim().Substring(0, 1).Trim() + "@" + strData.Trim().Substring(2).Trim() + " : " + txtInvoiceEmail1.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrIVMAIL[0] == null && txtInvoiceEmail1.Text.Trim() != "")
                {
                    strEmail = "RI.QI 8 IVMAIL : " + txtInvoiceEmail1.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }

                //IVMAIL Index 2
                if (arrIVMAIL[1] != null && txtInvoiceEmail2.Text.Trim() != "")
                {
                    n = arrIVMAIL[1].Trim().IndexOf(':');
                    strData = arrIVMAIL[1].Trim().Remove(n);
                    strEmail = "RI." + arrIVMAIL[1].Trim().Substring(0, 1).Trim() + "@" + strData.Trim().Substring(2).Trim() + " : " + txtInvoiceEmail2.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrIVMAIL[1] == null && txtInvoiceEmail2.Text.Trim() != "")
                {
                    strEmail = "RI.QI 8 IVMAIL : " + txtInvoiceEmail2.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrIVMAIL[1] != null && txtInvoiceEmail2.Text.Trim() == "")
                {
                    sEmailnumber = arrIVMAIL[1].Trim().Substring(0, 1).Trim();
                    strEmail = "RI." + sEmailnumber + "@";
                    lstRemarks.Add(strEmail);
                }

                //IVMAIL Index 3		
                if (arrIVMAIL[2] != null && txtInvoiceEmail3.Text.Trim() != "")
                {
                    n = arrIVMAIL[2].Trim().IndexOf(':');
                    strData = arrIVMAIL[2].Trim().Remove(n);
                    strEmail = "RI." + arrIVMAIL[2].Trim().Substring(0, 1).Trim() + "@" + strData.Trim().Substring(2).Trim() + " : " + txtInvoiceEmail3.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrIVMAIL[2] == null && txtInvoiceEmail3.Text != "")
                {
                    strEmail = "RI.QI 8 IVMAIL : " + txtInvoiceEmail3.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrIVMAIL[2] != null && txtInvoiceEmail3.Text.Trim() == "")
                {
                    sEmailnumber = arrIVMAIL[2].Trim().Substring(0, 1).Trim();
                    strEmail = "RI." + sEmailnumber + "@";
                    lstRemarks.Add(strEmail);
                }

                //IVMAIL Index 4		
                if (arrIVMAIL[3] != null && txtInvoiceEmail4.Text != "")
                {
                    n = arrIVMAIL[3].Trim().IndexOf(':');
                    strData = arrIVMAIL[3].Trim().Remove(n);
                    strEmail = "RI." + arrIVMAIL[3].Trim().Substring(0, 1).Trim() + "@" + strData.Trim().Substring(2).Trim() + " : " + txtInvoiceEmail4.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrIVMAIL[3] == null && txtInvoiceEmail4.Text != "")
                {
                    strEmail = "RI.QI 8 IVMAIL : " + txtInvoiceEmail4.Text.Trim().Replace("@", "::");
                    lstRemarks.Add(strEmail);
                }
                else if (arrIVMAIL[3] != null && txtInvoiceEmail4.Text.Trim() == "")
                {
                    sEmailnumber = arrIVMAIL[3].Trim().Substring(0, 1).Trim();
                    strEmail = "RI." + sEmailnumber + "@";
                    lstRemarks.Add(strEmail);
                }

                // Lines were added from attention slot one through invoice slot four. Reversing
                // sends the invoice slot four line first and the attention slot one line last.
                lstRemarks.Reverse();
                SendRemarks(lstRemarks);
                // The list is the caller's own instance, so the caller gets it back empty. This
                // only happens when SendRemarks returns without throwing.
                lstRemarks.Clear();

            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// UpdateRemarks
        /// </summary>
        private void UpdateRemarks()
        {
            // Sends up to two batches through SendRemarks. When clsCommon.GlbStrApp is "Post
            // Issuance Facilitator", a batch of "RI.QI 8 F" lines goes first. Then, in every case,
            // a batch of "NP.H**" lines summarising old fare, new fare, change fee, GST, no-show
            // and additional collection is sent. Clearing the list between the two batches keeps
            // the first batch out of the second.
            try
            {
                List<string> lstRemarks = new List<string>();
                string strBaseFare;
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    string strPlatingCarrier = mPNRTicket.PlattingCarrier;
                    string PlatingFare = mFareFiled.BaseFare;
                    string taxandfees = Convert.ToString(Convert.ToDouble(mFareFiled.TotalFare.PadRight(10, ' ').Substring(3)) - Convert.ToDouble(PlatingFare.Substring(3)));
                    string strPaxType = mPNRTicket.PaxType;
                    string changefeeamount = mFareFiled.changeFeeAmount;
                    // Built from the local clock as HHmm, then " HRS ON ", then the two-digit day
                    // and the current culture's abbreviated month name.
                    string strPurchaseby = DateTime.Now.ToString("HHmm") + " HRS ON " + DateTime.Now.ToString("dd") + DateTime.Now.ToString("MMM");

                    string TransFee = GetTransactionFee();

                    // Strips the "Add Collect " prefix from the label. An empty label leaves an
                    // empty string, which selects the "0" line below.
                    string strAdditionalCost = lblAddCollection.Text.Replace("Add Collect ", "");
                    lstRemarks.Add("RI.QI 8 F SEGMENT :" + mFareFiled.DepartureArrival);
                    // PAXTYPE and TRANSFEE share one list entry, joined by "+RI.QI 8 F TRANSFEE"
                    // inside the string, rather than being two entries.
                    lstRemarks.Add("RI.QI 8 F PAXTYPE :" + strPaxType + "+RI.QI 8 F TRANSFEE : " + TransFee);
                    if (strAdditionalCost.Length > 0)
                    {
                        lstRemarks.Add("RI.QI 8 F TOTAL ADDITIONAL COST : INR " + strAdditionalCost);
                    }
                    else
                    {
                        lstRemarks.Add("RI.QI 8 F TOTAL ADDITIONAL COST : 0");
                    }
                    lstRemarks.Add("RI.QI 8 F PURCHASEBY : " + strPurchaseby);
                    SendRemarks(lstRemarks);
                    lstRemarks.Clear();
                }

                strBaseFare = mPNRTicket.BaseFare;
                // When the ticket's base fare fails clsCommon.IsNumaric, the value falls back to
                // the Old column of the Fare row in grdTaxFare.
                if (!clsCommon.IsNumaric(strBaseFare))
                {
                    strBaseFare = Convert.ToString(grdTaxFare.Rows[(Int16)clsCommon.TaxFarerow.Fare].Cells[(Int16)clsCommon.TaxFare.Old].Value);
                }
                // Old fare is base fare plus mPNRTicket.TotalTax, both parsed as double. For
                // example, 4000 and 850 give "NP.H** old fare -4850". A value that does not parse
                // throws FormatException, which the catch rethrows.
                lstRemarks.Add("NP.H** old fare -" + (Convert.ToDouble(strBaseFare) + Convert.ToDouble(mPNRTicket.TotalTax)));
                lstRemarks.Add("NP.H** New fare -" + mFareFiled.TotalFare);
                lstRemarks.Add("NP.H** change fee -" + mFareFiled.changeFeeAmount);
                lstRemarks.Add("NP.H** GST on change fee -" + mFareFiled.GstOnChangeFee);
                lstRemarks.Add("NP.H** NoShow -" + mFareFiled.noShowAmount);

                // This check uses the label's raw text, before the "Add Collect " prefix is
                // removed. The first batch instead checks the text after removal.
                if (lblAddCollection.Text.Length == 0)
                {
                    lstRemarks.Add("NP.H** Total additional collection -NA");
                }
                else
                {
                    lstRemarks.Add("NP.H** Total additional collection - " + lblAddCollection.Text.Replace("Add Collect ", ""));
                }
                SendRemarks(lstRemarks);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// SendRemarks
        /// </summary>
        /// <param name="lstRemarks"></param>
        private void SendRemarks(List<string> lstRemarks)
        {
            try
            {
                // Only the exact reply "SUCCESS" counts as success. Any other reply is shown with
                // each '@' turned into a line break, and the caller carries on without a retry.
                string strResult = clsFP.UpdateRemarks(lstRemarks);
                if (strResult != "SUCCESS")
                {
                    MessageBox.Show(strResult.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// validateFareRule for Partial and Full
        /// </summary>
        /// <param name="strResult"></param>
        /// <param name="sbFareLines"></param>
        /// <param name="segmentNo"></param>
        /// <returns></returns>
        private bool validateFareRule1(string strResult, ref StringBuilder sbFareLines, out string segmentNo)
        {
            // Counts each "THE FOLLOWING RULES FOR FARE BASIS" header in the '@'-separated reply.
            // When the line right after a header contains "RULES VALIDATION MET", that header's
            // count is put in front of segmentNo with a '~'. Example: headers one and three met
            // gives "3~1~". Scanning stops at the "FARE BASIS CODE MODIFIED FARE" line, and
            // sbFareLines is not written.
            try
            {
                string strReadLine;
                bool blnvalid = true;
                segmentNo = "";
                Int16 RuleDes = 0;
                string[] strArrResult = strResult.Split(new[] { '@' });
                // The bound Length - 1 skips the last piece, which keeps the strArrResult[i + 1]
                // lookup in range.
                for (int i = 0; i < strArrResult.Length - 1; i++)
                {
                    strReadLine = strArrResult[i].PadRight(64);
                    if (strReadLine.Contains("FARE BASIS CODE MODIFIED FARE"))
                    {
                        break;
                    }
                    if (strReadLine.Contains("THE FOLLOWING RULES FOR FARE BASIS"))
                    {
                        RuleDes++;
                        if (strArrResult[i + 1].Contains("RULES VALIDATION MET"))
                        {
                            // Prepending puts later matching headers first in the string.
                            segmentNo = RuleDes.ToString() + "~" + segmentNo;
                        }
                    }
                }
                if (blnvalid)
                {
                    return true;
                }
                return false;
            }
            catch (Exception error)
            {

                throw error;
            }

        }

        /// <summary>
        /// validate Fare Rule
        /// </summary>
        /// <param name="strResult"></param>
        /// <param name="sbFareLines"></param>
        /// <returns></returns>
        private bool validateFareRule(string strResult, ref StringBuilder sbFareLines)
        {
            // Walks the '@'-separated reply up to the "FARE BASIS CODE MODIFIED FARE" line. For
            // each rule header it appends the header and the line after it to sbFareLines, each
            // followed by "\n". Any header whose next line lacks "RULES VALIDATION MET" makes the
            // result false, but scanning continues, so every header before the stop line is
            // copied. A reply with no headers returns true.
            try
            {
                string strReadLine;
                bool blnvalid = true;
                string[] strArrResult = strResult.Split(new[] { '@' });
                for (int i = 0; i < strArrResult.Length - 1; i++)
                {
                    strReadLine = strArrResult[i].PadRight(64);
                    if (strReadLine.Contains("FARE BASIS CODE MODIFIED FARE"))
                    {
                        break;
                    }
                    if (strReadLine.Contains("THE FOLLOWING RULES FOR FARE BASIS"))
                    {
                        sbFareLines.Append(strReadLine.Trim());
                        sbFareLines.Append("\n");
                        sbFareLines.Append(strArrResult[i + 1].Trim());
                        sbFareLines.Append("\n");
                        // The check applies only to the line right after the header. A "RULES
                        // VALIDATION MET" text on any later line is not considered.
                        if (!strArrResult[i + 1].Contains("RULES VALIDATION MET"))
                        {
                            blnvalid = false;
                        }
                    }
                }
                if (blnvalid)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exc)
            {
                throw exc;
            }

        }

        /// <summary>
        /// validateFareRule
        /// </summary>
        /// <param name="fqcmd"></param>
        /// <returns></returns>
        private bool validateFareRule(FQCommand fqcmd)
        {
            // Sends fqcmd.GDCommand and judges the reply. It sets fqcmd.Status, reads the GRAND
            // TOTAL amount into fqcmd.TotalFare, and returns false on error texts, on the first
            // failed rule header, or when the total is zero.
            try
            {

                string strReadLine;
                bool blnvalid = true;
                string strResult = clsFP.SendCommandAndGetResult(fqcmd.GDCommand);

                // These two errors return before Status is written, so Status keeps whatever value
                // it held from earlier use. The "maximum" case stores its text in Status.
                if (strResult.Contains("NO VALID FARE FOR INPUT CRITERIA") || strResult.Contains("INVALID FARE BASIS CODE"))
                {
                    return false;
                }
                else if (strResult.Contains("MAXIMUM NUMBER OF FILED FARES EXCEEDED"))
                {
                    fqcmd.Status = "MAXIMUM NUMBER OF FILED FARES EXCEEDED";
                    return false;
                }
                else
                {
                    fqcmd.Status = "";

                }

                string[] strArrResult = strResult.Split(new[] { '@' });
                for (int i = 0; i < strArrResult.Length - 1; i++)
                {
                    strReadLine = strArrResult[i].PadRight(64);
                    if (strReadLine.Contains("GRAND TOTAL"))
                    {
                        fqcmd.TotalFare = Convert.ToDouble(strReadLine.Substring(45).Trim());
                    }
                    else if (strReadLine.Contains("FARE BASIS CODE MODIFIED FARE"))
                    {
                        break;
                    }
                    if (strReadLine.Contains("THE FOLLOWING RULES FOR FARE BASIS"))
                    {
                        // Returns at the first header whose following line lacks "RULES VALIDATION
                        // MET", leaving any later GRAND TOTAL line unread.
                        if (!strArrResult[i + 1].Contains("RULES VALIDATION MET"))
                        {
                            blnvalid = false;
                            return false;
                        }
                    }
                }
                // If no GRAND TOTAL line appears before the stop line, TotalFare keeps its
                // previous value. Only a zero value fails here.
                if (fqcmd.TotalFare == 0)
                {
                    return false;
                }
                return blnvalid;
            }
            catch (Exception exc)
            {
                throw exc;
            }

        }

        /// <summary>
        /// validatedReturnSegment
        /// </summary>
        /// <param name="sbSegmentNo"></param>
        /// <returns></returns>
        private bool validatedReturnSegment(StringBuilder sbSegmentNo)
        {
            // Appends the SegmentNo of every itinerary row whose first cell is ticked, each
            // followed by '.', so rows 2 and 4 give "2.4.". The builder is the caller's and is
            // appended to, not reset. With segments chosen, it asks to confirm cancellation. With
            // none, it asks whether to continue, and Yes returns true with nothing added.
            try
            {
                foreach (DataGridViewRow dr in grdItinerary.Rows)
                {
                    if (Convert.ToBoolean(dr.Cells[0].Value))
                    {
                        sbSegmentNo.Append(Convert.ToString(dr.Cells[(Int16)clsCommon.EnmFareGrd.SegmentNo].Value));
                        sbSegmentNo.Append(".");
                    }
                }
                if (sbSegmentNo.Length > 0)
                {
                    if (MessageBox.Show("Are you sure you want to cancel selected segments?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
                else
                {
                    if (MessageBox.Show("No Segment/s selected for cancellation.Do you want to Continue?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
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

        /// <summary>
        /// CancelSegment
        /// </summary>
        /// <param name="sbSegmentNo"></param>
        /// <returns></returns>
        private bool CancelSegment(StringBuilder sbSegmentNo)
        {
            // Runs only when the builder holds more than one character, since the shortest entry
            // is one number plus '.'. An empty builder sends nothing and still returns true. The
            // final reply is not checked, so the method returns true whenever no exception occurs.
            try
            {

                StringBuilder sbCmd = new StringBuilder();
                string strResult = string.Empty;

                if (sbSegmentNo.Length > 1)
                {
                    sbCmd.Append("X");
                    // Drops the trailing '.', so "2.4." becomes the command "X2.4".
                    sbCmd.Append(sbSegmentNo.ToString().Substring(0, sbSegmentNo.ToString().Length - 1));
                    clsFP.SendCommand(sbCmd.ToString());
                    // The command is the application name from clsCommon, then clsFP.Encryption of
                    // the current time formatted ddMMMyyyyHHmmss, then "+ER".
                    string strCmd = clsCommon.ApplicationName(constmsg) + clsFP.Encryption(DateAndTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";
                    strResult = clsFP.SendCommandAndGetResult(strCmd);
                    clsFP.FPCommandLog(strResult);
                    // On a simultaneous-change reply, "IR" is sent, the same X command is resent,
                    // and the "+ER" and "ER" steps are repeated. The reply passes through
                    // RuleNotAttachedWarning.
                    if (strResult.Contains("SIMULTANEOUS CHANGES TO BOOKING FILE"))
                    {
                        clsFP.SendCommand("IR");
                        clsFP.SendCommand(sbCmd.ToString());
                        strCmd = clsCommon.ApplicationName(constmsg) + clsFP.Encryption(DateAndTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";
                        strResult = clsFP.SendCommandAndGetResult(strCmd);
                        clsFP.FPCommandLog(strResult);
                        strResult = clsFP.SendCommandAndGetResult("ER");
                        clsFP.FPCommandLog(strResult);
                        strResult = RuleNotAttachedWarning(strResult);
                    }
                    // Another "ER" is always sent after the first attempt. A second
                    // simultaneous-change reply triggers one more retry, and no reply is checked
                    // after that.
                    strResult = clsFP.SendCommandAndGetResult("ER");
                    clsFP.FPCommandLog(strResult);
                    strResult = RuleNotAttachedWarning(strResult);
                    if (strResult.Contains("SIMULTANEOUS CHANGES TO BOOKING FILE"))
                    {
                        clsFP.SendCommand("IR");
                        clsFP.SendCommand(sbCmd.ToString());
                        strCmd = clsCommon.ApplicationName(constmsg) + clsFP.Encryption(DateAndTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";
                        strResult = clsFP.SendCommandAndGetResult(strCmd);
                        clsFP.FPCommandLog(strResult);
                        strResult = clsFP.SendCommandAndGetResult("ER");
                        clsFP.FPCommandLog(strResult);
                        strResult = RuleNotAttachedWarning(strResult);
                    }
                }
                return true;

            }
            catch (Exception exc)
            {
                throw exc;
            }


        }

        /// <summary>
        /// Fill Preview Cmd
        /// </summary>
        /// <param name="strCmd"></param>
        /// <returns></returns>
        private bool validateBuildFQPreviewCmd(ref string strCmd)
        {
            // Takes the command text from column 1 of the first grdFarePreview row whose check box
            // in column 0 is ticked. Later ticked rows are ignored. With none ticked, strCmd keeps
            // the value passed in, a message is shown and false is returned. The column positions
            // match those laid out in intializeFarePreviewGrid.
            try
            {
                bool blnValid = false;
                string strCmd1 = string.Empty;
                StringBuilder sbSegmentNo = new StringBuilder();
                foreach (DataGridViewRow dr in grdFarePreview.Rows)
                {
                    if (Convert.ToBoolean(dr.Cells[0].Value))
                    {
                        strCmd = Convert.ToString(dr.Cells[1].Value);
                        blnValid = true;
                        break;
                    }
                }
                if (!blnValid)
                {
                    MessageBox.Show("Please Select Fare", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }

        }

        /// <summary>
        /// Buils FQ Cmd
        /// </summary>
        /// <param name="strCmd"></param>
        /// <returns></returns>
        private bool validateBuildFQCmd(out string strCmd)
        {
            // Turns each ticked grdFQ row into a PNRSegment and builds the segment selector from
            // their numbers. strCmd is assigned before the validity check, so an empty string
            // comes back when nothing is ticked.
            try
            {

                bool blnValid = false;
                string strCmd1 = string.Empty;
                string sird = string.Empty;
                StringBuilder sbSegmentNo = new StringBuilder();
                StringBuilder sbSegmentNo1 = new StringBuilder();
                StringBuilder sb = new StringBuilder();
                List<PNRSegment> lstcseg = new List<PNRSegment>();
                PNRSegment objcseg = null;
                string[] ArrSegment;
                string strFRomSec = string.Empty;
                string strSecVia = string.Empty;
                string strDateCom = string.Empty;
                List<string> lstFiles = new List<string>();

                foreach (DataGridViewRow dr in grdFQ.Rows)
                {
                    if (Convert.ToBoolean(dr.Cells[(Int16)clsCommon.EnmFareGrd.Select].Value))
                    {
                        objcseg = new PNRSegment();
                        sird = Convert.ToString(dr.Cells[(Int16)clsCommon.EnmFareGrd.SegmentNo].Value);
                        sbSegmentNo.Append(sird);

                        // The Sectors cell is split on '/' and must give at least seven parts, in
                        // this order: departure, arrival, date, flight, class, status, time. Fewer
                        // parts throw IndexOutOfRangeException, which is rethrown.
                        ArrSegment = Convert.ToString(dr.Cells[(Int16)clsCommon.EnmFareGrd.Sectors].Value).Split('/');
                        objcseg.SegmentNumber = Convert.ToInt16(sird);
                        objcseg.DepartureAirport = ArrSegment[0].Trim();
                        // Departure airports of all ticked rows are gathered with spaces, and
                        // strSecVia keeps only the last arrival. Rows AAA/BBB then BBB/CCC give
                        // DepartureArrival "AAA BBB CCC".
                        strFRomSec += " " + objcseg.DepartureAirport;
                        objcseg.ArrivalAirport = ArrSegment[1].Trim();
                        strSecVia = objcseg.ArrivalAirport;
                        objcseg.FlightDate = ArrSegment[2].Trim();
                        // The first two characters of the flight part give the carrier, and the
                        // text from character 3 is padded to four digits. "XY 45" gives "XY" and
                        // "0045".
                        objcseg.Flight = ArrSegment[3].Trim().Substring(0, 2);
                        objcseg.FlightNumber = ArrSegment[3].Trim().Substring(3).PadLeft(4, '0');
                        objcseg.SegmentClass = ArrSegment[4].Trim();
                        objcseg.DepartureTime = ArrSegment[6].Trim();
                        objcseg.SegmentStatus = ArrSegment[5].Trim();
                        lstcseg.Add(objcseg);
                        sbSegmentNo.Append(".");
                        strDateCom = GetClassDescription(objcseg.Flight, objcseg.SegmentClass);
                        lstFiles.Add(strDateCom);
                        blnValid = true;
                    }
                }
                // ChangeSegments is replaced even when no row is ticked, leaving an empty list.
                mPNRTicket.ChangeSegments = lstcseg;
                // The highest class among the selected segments wins. Any BUSINESS gives BUSINESS,
                // otherwise any PREMIUM ECONOMY gives that, otherwise ECONOMY.
                if (lstFiles.Contains("BUSINESS", StringComparer.OrdinalIgnoreCase))
                {
                    mFareFiled.FareType = "BUSINESS";                    
                }
                else if (lstFiles.Contains("PREMIUM ECONOMY", StringComparer.OrdinalIgnoreCase))
                {
                    mFareFiled.FareType = "PREMIUM ECONOMY";
                }
                else
                {
                    mFareFiled.FareType = "ECONOMY";
                }

                mFareFiled.DepartureArrival = strFRomSec.Trim() + " " + strSecVia;

                // Builds "S" plus the numbers without the trailing '.', for example "S2.3".
                if (sbSegmentNo.Length > 1)
                {
                    sb.Append("S");
                    sb.Append(sbSegmentNo.ToString().Substring(0, sbSegmentNo.ToString().Length - 1));
                }
                strCmd = sb.ToString();

                if (!blnValid)
                {
                    MessageBox.Show("Please Select Sector", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        /// <param name="airline"></param>
        /// <param name="airlineClass"></param>
        /// <returns></returns>
        private string GetClassDescription(string airline, string airlineClass)
        {
            // Maps a carrier code and booking class to a cabin name by substring search in
            // '#'-separated class lists. Only the three listed carriers are checked, and only the
            // third has a PREMIUM ECONOMY list. Any carrier or class not matched falls through to
            // ECONOMY.
            try
            {
                if (airline == "AI")
                {
                    if ("C#D#J#Z".Contains(airlineClass))
                    {
                        return "BUSINESS";
                    }
                }
                else if (airline == "9W")
                {
                    if ("C#J#Z#I#P".Contains(airlineClass))
                    {
                        return "BUSINESS";
                    }
                }
                else if (airline == "UK")
                {
                    if ("C#J#D#Z".Contains(airlineClass))
                    {
                        return "BUSINESS";
                    }
                    else if ("S#R#T#P#U".Contains(airlineClass))
                    {
                        return "PREMIUM ECONOMY";
                    }
                }
                return "ECONOMY";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// FQ Command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBuildFare_Click(object sender, EventArgs e)
        {
            // Stores the last fare-filed number from clsFP.GetLastFarefiledNo in mLastFareFileNo,
            // shows that fare's details and rebuilds the fare grid. Any exception is shown in an
            // error message box and not rethrown.
            try
            {
                bool isValid = true;
                if (isValid)
                {
                    mLastFareFileNo = clsFP.GetLastFarefiledNo(TE);
                    this.showFareDetails(mLastFareFileNo, "", null);
                    this.InitializeFareGrid();

                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// intializeFarePreviewGrid
        /// </summary>
        /// <param name="fqCommand"></param>
        private void intializeFarePreviewGrid(string fqCommand)
        {
            // Rebuilds grdFarePreview with a check-box column at index 0 and an editable
            // "FareCommand" text column at index 1. These are the indexes
            // validateBuildFQPreviewCmd reads.
            try
            {
                grdFarePreview.Rows.Clear();
                grdFarePreview.Columns.Clear();
                grdFarePreview.AutoGenerateColumns = false;
                grdFarePreview.AllowUserToAddRows = false;
                grdFarePreview.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                grdFarePreview.ReadOnly = false;
                DataGridViewCheckBoxColumn chkBoxCol = new DataGridViewCheckBoxColumn();
                chkBoxCol.ReadOnly = false;
                chkBoxCol.Width = 40;
                grdFarePreview.Columns.Add(chkBoxCol);

                DataGridViewTextBoxColumn dtgtxtbox = new DataGridViewTextBoxColumn();
                dtgtxtbox.Name = "FareCommand";
                dtgtxtbox.HeaderText = "FareCommand";
                dtgtxtbox.ReadOnly = false;
                dtgtxtbox.Width = 500;
                grdFarePreview.Columns.Add(dtgtxtbox);

                // Row 0 always holds the command as given.
                grdFarePreview.Rows.Add();
                grdFarePreview.Rows[0].Cells[1].Value = fqCommand;
                grdFarePreview.Rows[0].Height = 1400;

                // For any reissue type other than "Partial Reissue", a second row adds ".B" and
                // today's date in ddMMMyy format to the same command.
                if (mstrReIssueType != "Partial Reissue")
                {
                    grdFarePreview.Rows.Add();
                    grdFarePreview.Rows[1].Cells[1].Value = fqCommand + ".B" + DateTime.Now.ToString("ddMMMyy");
                    grdFarePreview.Rows[1].Height = 1000;
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// IsFirstDepartureAirportExist
        /// </summary>
        /// <param name="FirstDepartureAirport"></param>
        /// <returns></returns>
        private bool IsFirstDepartureAirportExist(string FirstDepartureAirport)
        {
            // Returns true only when mPNRTicket is not null and the upper-cased text contains any
            // of the four airport codes as a substring. The text may therefore hold more than one
            // code or extra characters. mPNRTicket is only tested for null here.
            try
            {
                bool IsExist = false;

                if (mPNRTicket != null && !string.IsNullOrWhiteSpace(FirstDepartureAirport))
                {
                    FirstDepartureAirport = FirstDepartureAirport.ToUpper();

                    if (FirstDepartureAirport.Contains("COK") || FirstDepartureAirport.Contains("TRV") || FirstDepartureAirport.Contains("CCJ") || FirstDepartureAirport.Contains("CNN"))
                    {
                        IsExist = true;
                    }
                }

                return IsExist;
            }
            catch
            {
                throw;
            }

        }


    }
}
