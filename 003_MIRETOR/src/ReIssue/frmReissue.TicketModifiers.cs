/*
 * Drives a ticket reissue by sending text commands through clsFP and editing the fixed-width
 * screens that come back. UpdateTicketModifiers builds one modifier command from the form's fields
 * and sends it, storing it as a remark when the terminal accepts it. UpdateReIssueTMUCopy requests
 * the exchange screen for the first ticket and rewrites its fare total, blank original payment and
 * tax rows through UpdatePartialReissueCopy, using updateTaxScreen for the second page of the
 * non-PD layout. It then flattens the edited lines into fixed-width rows, sends them back and
 * shows add-collect or refund controls depending on the reply. Every editing method reads shared
 * form state: mPNRTicket, lstPNRTicket, mlstOrgTktTax, mLastFareFileNo, and the grid Tag that
 * decides which tax list is used.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ServiceModel;

using MIRETOR;




namespace ReIssue
{
    public partial class frmReissue : Form
    {
        #region Methods

        /// <summary>
        /// Update PNR form Partial Reissue 
        /// </summary>
        /// <param name="lstrResult"></param>
        /// <returns></returns>
        private bool UpdatePartialReissue(ref string lstrResult)
        {
            // Rewrites an exchange screen held in lstrResult in place: the fare total, the
            // original form of payment while it is still blank, and the first-page tax rows.
            // Unlike UpdatePartialReissueCopy, it replaces the tax rows every time. The screen
            // must therefore contain both "TTL VALUE:" and "PD T1"; if either is missing, IndexOf
            // returns -1, Substring throws, and the catch passes the exception on. The method
            // never returns false.
            try
            {
                double Totaltax = 0;
                string taxcode = string.Empty, taxamt = string.Empty;
                StringBuilder sbPassingTax = new StringBuilder();
                Tax objTax = new Tax();

                // Uses the ticket's own TaxList when the ticket is not an exchange and the
                // add/remove tax grid has no Tag; otherwise it uses mlstOrgTktTax.
                // UpdatePartialReissueCopy and updateTaxScreen repeat this rule, so all three
                // write the same taxes.
                List<Tax> list = null;
                if (!(mPNRTicket.IsExchange) && Convert.ToString(grdAddRemoveTaxes.Tag) == "")
                    list = mPNRTicket.TaxList;
                else
                    list = mlstOrgTktTax;
                // Shows the incoming screen text, followed by "3", in a modal message box; the
                // edit continues only after it is closed.
                MessageBox.Show(lstrResult + "3");
                string strTemp = string.Empty;
                int startindex = lstrResult.IndexOf("TTL VALUE:");
                // The 23 characters taken here match the width written back: "TTL VALUE:·" is 11
                // characters and the value is padded to 12. For example, currency "USD" and fare
                // "250.00" give "USD250.00...", so the span keeps its length. A value longer than
                // 12 characters is not cut and widens the line.
                string replaceString = lstrResult.Substring(startindex, 23);

                // When BaseFare itself is "IT" or "BT", the amount comes from txtITBTBaseFare
                // instead of the stored fare.
                if (mPNRTicket.BaseFare == "IT" || mPNRTicket.BaseFare == "BT")
                {
                    strTemp = "TTL VALUE:·" + (mPNRTicket.BaseFareCurrency + txtITBTBaseFare.Text).PadRight(12, '.');
                }
                else
                {
                    strTemp = "TTL VALUE:·" + (mPNRTicket.BaseFareCurrency + mPNRTicket.BaseFare).PadRight(12, '.');
                }
                /// Replace With PNR changed cost
                lstrResult = lstrResult.Replace(replaceString, strTemp);



                // The payment field is only rewritten while it is still dots, in either of the two
                // blank layouts. The 25 characters replaced equal "ORIG FOP:·" (10 characters)
                // plus a value padded to 15.
                if (lstrResult.Contains("ORIG FOP:·........") || lstrResult.Contains("ORIG FOP:·  ............."))
                {
                    int indexOriginalFOP = lstrResult.IndexOf("ORIG FOP:");
                    string strOriginalFOP = lstrResult.Substring(indexOriginalFOP, 25);
                    string strTempOriginalFOP = string.Empty;
                    // A payment not marked CARD is translated with GetFopCode. An "INVAGT" code is
                    // written as is. A code longer than 16 characters is replaced by the card
                    // code, the card number, "*D" and the MMyy expiry from the original-payment
                    // controls. Any other code is written padded to 15 with dots.
                    if (txtOriginalFOP.Text != "CARD")
                    {
                        strTempOriginalFOP = GetFopCode(mPNRTicket.FOP);
                        if (strTempOriginalFOP.Contains("INVAGT"))
                        {
                            strTempOriginalFOP = "ORIG FOP:·" + "INVAGT".PadRight(15, '.');
                            lstrResult = lstrResult.Replace(strOriginalFOP, strTempOriginalFOP);

                        }
                        else if (strTempOriginalFOP.Length > 16)
                        {
                            strTempOriginalFOP = txtOrgFopCCCode.Text.Trim() + txtOrgFopCardNo.Text.Trim() + "*D" + dtpOrgFopExp.Value.ToString("MMyy");
                        }
                        // This also runs after the INVAGT branch; by then the original span is
                        // already replaced, so this second Replace finds nothing to change.
                        strTempOriginalFOP = "ORIG FOP:·" + strTempOriginalFOP.PadRight(15, '.');
                        lstrResult = lstrResult.Replace(strOriginalFOP, strTempOriginalFOP);
                    }
                    else
                    {
                        // When the form marks the original payment as CARD, the field just shows
                        // "CC" padded with dots.
                        strTempOriginalFOP = "ORIG FOP:·" + "CC".PadRight(15, '.');
                        lstrResult = lstrResult.Replace(strOriginalFOP, strTempOriginalFOP);
                    }
                }


                // The old tax block is taken as the 129 characters starting at "PD T1", and the
                // rebuilt text replaces it as a whole.
                int index = lstrResult.IndexOf("PD T1");
                string result = lstrResult.Substring(index, 129);

                sbPassingTax.Append("PD T");

                // Builds up to eight slots in two rows of four. Slot 1 follows the leading "PD T",
                // slots 2 to 4 and 6 to 7 get a leading space, and slot 5 opens the second row
                // with " PD T". Each slot is the number, ":·", the amount padded to 8 with dots,
                // "·" and the tax code. Taxes from the eighth on are summed instead of written.
                for (int i = 0; i < list.Count; i++)
                {
                    objTax = list[i];
                    taxcode = objTax.TaxCode;
                    taxamt = objTax.TaxAmt;
                    if (i == 4)
                    {
                        sbPassingTax.Append(" PD T");
                        sbPassingTax.Append((i + 1) + ":·");
                        sbPassingTax.Append(taxamt.PadRight(8, '.')); ;
                        sbPassingTax.Append("·");
                        sbPassingTax.Append(taxcode);
                    }
                    else if (i == 0)
                    {
                        sbPassingTax.Append((i + 1) + ":·");
                        sbPassingTax.Append(taxamt.PadRight(8, '.')); ;
                        sbPassingTax.Append("·");
                        sbPassingTax.Append(taxcode);
                    }
                    else if (i < 7)
                    {
                        sbPassingTax.Append(" ");
                        sbPassingTax.Append((i + 1) + ":·");
                        sbPassingTax.Append(taxamt.PadRight(8, '.')); ;
                        sbPassingTax.Append("·");
                        sbPassingTax.Append(taxcode);
                    }
                    else
                    {
                        Totaltax = Totaltax + Convert.ToDouble(taxamt);
                    }
                }
                // With more than seven taxes, slot 8 holds the sum of taxes 8 onward under code
                // XT. For example, amounts 1.50 and 2.25 at positions 8 and 9 give "
                // 8:·3.75....·XT  ".
                if (list.Count > 7)
                {
                    sbPassingTax.Append(" 8:·" + Totaltax.ToString().PadRight(8, '.') + "·XT  ");
                }

                // Exactly four taxes leave the second row empty, written as one literal. Other
                // counts fill the unused slots in the loop below, which writes the same blank form
                // and starts a new row at slot 5. With eight or more taxes the loop does not run.
                if (list.Count == 4)
                {
                    sbPassingTax.Append(" PD T5:·........·.. 6:·........·.. 7:·........·.. 8:·........·..");
                }
                else
                {
                    for (int i = list.Count; i < 8; i++)
                    {
                        if (i == 4)
                        {
                            sbPassingTax.Append(" PD T");
                            sbPassingTax.Append((i + 1) + ":·........·..");
                        }
                        else
                        {
                            sbPassingTax.Append(" " + (i + 1) + ":·........·..");
                        }
                    }
                }

                // Trim drops the trailing spaces, such as those after "XT", before the new block
                // replaces the old one.
                lstrResult = lstrResult.Replace(result, sbPassingTax.ToString().Trim());
                return true;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        /// <summary>
        /// Updates reIssue
        /// </summary>
        /// <param name="lstrResult"></param>
        private bool UpdateReIssueTMUCopy(out string lstrResult)
        {
            // Requests the exchange screen for the first ticket in lstPNRTicket, edits it, sends
            // it back, and sets the add-collect or refund controls from the reply. It shows the
            // terminal text and returns false when the screen or the final reply is not one it
            // recognises. lstrResult ends as the last reply, cut to its first line on the
            // add-collect path.
            try
            {
                // Sends "IR" before the request; its reply is not read.
                clsFP.SendCommand("IR");

                /// Retrieve The First Ticket
                PNRTicket ticket = lstPNRTicket[0];
                

                // The command is "TMU", the last fare file number, "FEX" and the first 13
                // characters of the ticket number. A ticket number shorter than 13 characters
                // makes Substring throw.
                lstrResult = clsFP.SendCommandAndGetResult2("TMU" + mLastFareFileNo + "FEX" + ticket.TicketNumber.Substring(0, 13));
                clsFP.FPCommandLog(lstrResult);
                // When the terminal reports an existing modifier, the "F@" form of the command is
                // sent. Its reply is not kept, so the checks below still look at the first reply.
                if (lstrResult.Contains("MODIFIER ALREADY EXISTS"))
                {
                    clsFP.SendCommandAndGetResult("TMU" + mLastFareFileNo + "F@");
                }

                // Only a reply showing the exchange ticket header is edited; anything else is
                // shown to the user and the method returns false.
                if (lstrResult.Contains("*EX **TICKET FOR**:"))
                {
                    // Removes "»" before splitting, so the line count and the padding below work
                    // on the visible text only.
                    lstrResult = lstrResult.Replace("»", "").Trim();
                    string[] arrRe = lstrResult.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    string strResult = string.Empty;
                    string strCarrier = string.Empty;
                    // Walks the lines from the last up to, but not including, the first. It takes
                    // the seven characters at position 17 of the first line longer than 17
                    // characters; that line must be at least 24 characters long for the Substring
                    // to succeed.
                    for (int i = arrRe.Length - 1; i > 0; i--)
                    {
                        strResult = arrRe[i].Trim();
                        if (strResult.Length > 17)
                        {
                            strCarrier = strResult.Substring(17, 7);
                            break;
                        }
                        else
                        { continue; }
                    }


                    // For IT and BT fares the total is filled before the general edit. If the
                    // blank total still carries the default currency, it is replaced by currency
                    // plus base fare padded to 12. Otherwise an empty currency is defaulted to
                    // clsCommon.glbCurrency, and the all-dot total is filled from txtITBTBaseFare
                    // padded to 11.
                    if (mPNRTicket.FareType == "IT" || mPNRTicket.FareType == "BT")
                    {
                        if (lstrResult.Contains("TTL VALUE:·" + clsCommon.glbCurrency + "........."))
                        {
                            lstrResult = lstrResult.Replace("TTL VALUE:·" + clsCommon.glbCurrency + ".........", "TTL VALUE:·" + (mPNRTicket.BaseFareCurrency + mPNRTicket.BaseFare).PadRight(12, '.'));
                        }
                        else
                        {
                            if (mPNRTicket.BaseFareCurrency == null || mPNRTicket.BaseFareCurrency == "")
                            {
                                // This writes the default currency back into mPNRTicket, so the
                                // later fare-total edit sees it as well.
                                mPNRTicket.BaseFareCurrency = clsCommon.glbCurrency;
                            }

                            lstrResult = lstrResult.Replace("TTL VALUE:·...........", "TTL VALUE:·" + (mPNRTicket.BaseFareCurrency + txtITBTBaseFare.Text).PadRight(11, '.'));
                        }
                    }
                    // UpdatePartialReissueCopy edits lstrResult in place and returns true unless
                    // it throws.
                    if (this.UpdatePartialReissueCopy(ref lstrResult))
                    {
                        // Splits again because the edits above changed the text.
                        lstrResult = lstrResult.Replace("»", "").Trim();
                        arrRe = lstrResult.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        string result = string.Empty;
                        // A screen with a PD tax row is sent back directly; other layouts also go
                        // through updateTaxScreen for a second page.
                        if (lstrResult.Contains("PD T1:·"))
                        {
                            // Rebuilds the screen as one string of fixed-width rows: the first row
                            // is padded to 63 characters and each following row to 64. For
                            // example, three lines give 63 + 64 + 64 = 191 characters before Trim.
                            for (int intLp = 0; intLp < arrRe.Length; intLp++)
                            {
                                if (intLp == 0)
                                {
                                    strResult = arrRe[intLp].PadRight(63);
                                }
                                else if (arrRe[intLp].Contains(" 8:·"))
                                {
                                    strResult = arrRe[intLp] + " ";
                                    strResult = strResult.PadRight(64);

                                }
                                else
                                {
                                    strResult = arrRe[intLp].PadRight(64);
                                }
                                result += strResult;

                                clsFP.FPCommandLog(strResult);
                            }

                            lstrResult = result;

                            // The whole flattened screen is sent as one command, and the reply
                            // replaces lstrResult.
                            lstrResult = clsFP.SendCommandAndGetResult2(lstrResult.Trim());
                        }
                        else
                        {
                            for (int intLp = 0; intLp < arrRe.Length; intLp++)
                            {
                                if (intLp == 0)
                                {
                                    strResult = arrRe[intLp].PadRight(63);
                                }
                                else if (intLp == 3)
                                {
                                    //Adjusting the Issued In Exchange
                                    strResult = "".PadRight(64); //Add First Line
                                    strResult += arrRe[intLp].PadRight(64);
                                }
                                else
                                {
                                    strResult = arrRe[intLp].PadRight(64);
                                }
                                result += strResult;

                                clsFP.FPCommandLog(strResult);
                            }
                            lstrResult = result;
                            // The reply here is taken to be the tax screen. updateTaxScreen
                            // rewrites it, and the result is sent with SendCommandAndGetResult3;
                            // that reply is the one checked below.
                            lstrResult = clsFP.SendCommandAndGetResult2(lstrResult.Trim());
                            updateTaxScreen(ref lstrResult);
                            lstrResult = clsFP.SendCommandAndGetResult3(lstrResult.Trim());
                        }

                        // An add-collect reply fills the first payment group with the amount and
                        // with any card details found on the second line.
                        if (lstrResult.Contains("*MR       TOTAL ADD COLLECT"))
                        {
                            // Takes the text from position 29 onward and keeps its first
                            // space-separated token as the amount. The same token goes into the
                            // label text, the label Tag and the cash box.
                            string[] subAddColCol = lstrResult.Substring(29).Trim().Split(' ');
                            lblAddCollection.Text = "Add Collect " + subAddColCol[0];
                            lblAddCollection.Tag = subAddColCol[0];
                            txtFop1Cash.Text = subAddColCol[0];
                            grpAddCollect.Visible = true;
                            grpRefund.Visible = false;
                            chkAgreeAmount.Visible = true;
                            chkAgreeAmount.Top = 130;
                            String[] arrsubAddCollect = lstrResult.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                            // When the second line contains "*", it is read as card data split on
                            // "*". Part 0, trimmed, gives a two-character card code at position 3
                            // and the card number from position 5. Part 2 gives 20 characters of
                            // approval code with dots removed. Part 1 gives the expiry passed to
                            // FormatCardDate.
                            if (arrsubAddCollect.Length > 1 && arrsubAddCollect[1].Contains("*"))
                            {
                                arrsubAddCollect = arrsubAddCollect[1].Split('*');
                                // Any parse failure is swallowed. The fields filled before the
                                // failing step keep their values, and the Tag copies after it are
                                // skipped.
                                try
                                {
                                    txtFop1CardCode.Text = Convert.ToString(arrsubAddCollect[0].Trim().Substring(3, 2));
                                    txtFop1CardNo.Text = Convert.ToString(arrsubAddCollect[0].Trim().Substring(5));

                                    if (arrsubAddCollect.Length > 2)
                                    {
                                        // Substring(1, 20) needs part 2 to be at least 21
                                        // characters after trimming.
                                        txtFop1AppCode.Text = arrsubAddCollect[2].Trim().Substring(1, 20).Replace(".", "");
                                    }

                                    txtFop1CardCode.Tag = txtFop1CardCode.Text;
                                    txtFop1CardNo.Tag = txtFop1CardNo.Text;
                                    txtFop1AppCode.Tag = txtFop1AppCode.Text;

                                    dtpFop1Cardexp.Value = FormatCardDate(arrsubAddCollect[1].Trim().Substring(1, 2), (arrsubAddCollect[1] as string).Substring(3));
                                    dtpFop1Cardexp.Tag = dtpFop1Cardexp.Value;
                                }
                                catch
                                {
                                }
                            }
                            // Only the first line of the reply is kept as the result.
                            lstrResult = lstrResult.Split(new string[] { "\r\n" }, StringSplitOptions.None)[0];
                        }
                        else if (lstrResult.Contains("TICKET MODIFIERS UPDATED"))
                        {
                            // The modifiers were accepted with nothing to collect or refund, so
                            // both groups and the agreement box are hidden.
                            grpAddCollect.Visible = false;
                            grpRefund.Visible = false;
                            chkAgreeAmount.Visible = false;
                        }
                        else if (lstrResult.Contains("*ER REFUND DUE") && lstrResult.Contains("PROCEED WITH E-TICKET EXCHANGE Y/N") || (lstrResult.Contains("*ER REFUND DUE") && lstrResult.Contains("CREATE EMD Y/N")))
                        {
                            // Reached when the reply shows a refund due together with either
                            // prompt. Because && binds tighter than ||, both halves of the
                            // condition require "*ER REFUND DUE".
                            grpAddCollect.Enabled = false;
                            grpAddCollect.Visible = false;
                            chkAgreeAmount.Top = 127;
                            // The label shows the reply with "@" turned into spaces, "»" and line
                            // breaks removed, and one long run of spaces collapsed to a single
                            // space.
                            lblRefund.Text = lstrResult.Replace("@", " ").Replace("»", "").Replace("\r\n", "").Replace("                                   ", " ");
                            lblRefund.Visible = true;
                            grpRefund.Top = 3;
                            grpRefund.Enabled = true;
                            grpRefund.Visible = true;
                            // The three extra refund fields are shown only when the reply asks
                            // about creating an EMD.
                            if (lstrResult.Contains("CREATE EMD Y/N"))
                            {
                                lblRefunEnd1.Visible = true;
                                lblRefundEnd2.Visible = true;
                                lblRefundEnd3.Visible = true;
                                txtRefundEnd1.Visible = true;
                                txtRefundEnd2.Visible = true;
                                txtRefundEnd3.Visible = true;
                            }
                            else
                            {
                                lblRefunEnd1.Visible = false;
                                lblRefundEnd2.Visible = false;
                                lblRefundEnd3.Visible = false;
                                txtRefundEnd1.Visible = false;
                                txtRefundEnd2.Visible = false;
                                txtRefundEnd3.Visible = false;

                            }
                        }
                        else
                        {
                            // Any other final reply is shown as is, and the reissue stops.
                            MessageBox.Show(lstrResult, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }
                    else
                    {
                        // Sends "IR" again before returning false.
                        clsFP.SendCommand("IR");
                        return false;
                    }
                }
                else
                {
                    // "@" in the reply is turned into line breaks for display.
                    MessageBox.Show(lstrResult.Replace("@", "\n"), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
        /// Update PNR form Partial Reissue 
        /// </summary>
        /// <param name="lstrResult"></param>
        /// <returns></returns>
        private bool UpdatePartialReissueCopy(ref string lstrResult)
        {
            // Makes the same fare-total and original-payment edits as UpdatePartialReissue. The
            // tax rows are rewritten only when the first PD slot is still blank, so a screen that
            // already carries taxes keeps them. "TTL VALUE:" must still be present. The method
            // returns true or throws.
            try
            {
                string strTemp = string.Empty;
                int startindex = lstrResult.IndexOf("TTL VALUE:");
                string replaceString = lstrResult.Substring(startindex, 23);

                if (mPNRTicket.BaseFare == "IT" || mPNRTicket.BaseFare == "BT")
                {
                    strTemp = "TTL VALUE:·" + (mPNRTicket.BaseFareCurrency + txtITBTBaseFare.Text).PadRight(12, '.');
                }
                else
                {
                    strTemp = "TTL VALUE:·" + (mPNRTicket.BaseFareCurrency + mPNRTicket.BaseFare).PadRight(12, '.');
                }
                /// Replace With PNR changed cost
                lstrResult = lstrResult.Replace(replaceString, strTemp);



                if (lstrResult.Contains("ORIG FOP:·........") || lstrResult.Contains("ORIG FOP:·  ............."))
                {
                    int indexOriginalFOP = lstrResult.IndexOf("ORIG FOP:");
                    string strOriginalFOP = lstrResult.Substring(indexOriginalFOP, 25);
                    string strTempOriginalFOP = string.Empty;
                    if (txtOriginalFOP.Text != "CARD")
                    {
                        strTempOriginalFOP = GetFopCode(mPNRTicket.FOP);
                        if (strTempOriginalFOP.Contains("INVAGT"))
                        {
                            strTempOriginalFOP = "ORIG FOP:·" + "INVAGT".PadRight(15, '.');
                            lstrResult = lstrResult.Replace(strOriginalFOP, strTempOriginalFOP);

                        }
                        else if (strTempOriginalFOP.Length > 16)
                        {
                            strTempOriginalFOP = txtOrgFopCCCode.Text.Trim() + txtOrgFopCardNo.Text.Trim() + "*D" + dtpOrgFopExp.Value.ToString("MMyy");
                        }
                        strTempOriginalFOP = "ORIG FOP:·" + strTempOriginalFOP.PadRight(15, '.');
                        lstrResult = lstrResult.Replace(strOriginalFOP, strTempOriginalFOP);
                    }
                    else
                    {
                        strTempOriginalFOP = "ORIG FOP:·" + "CC".PadRight(15, '.');
                        lstrResult = lstrResult.Replace(strOriginalFOP, strTempOriginalFOP);
                    }
                }

                StringBuilder sbPassingTax = new StringBuilder();
                string taxcode = string.Empty, taxamt = string.Empty;
                double Totaltax = 0;
                Tax objTax = new Tax();

                // The tax list is chosen by the same rule as in UpdatePartialReissue and
                // updateTaxScreen.
                List<Tax> list = null;
                if (!(mPNRTicket.IsExchange) && Convert.ToString(grdAddRemoveTaxes.Tag) == "")
                    list = mPNRTicket.TaxList;
                else
                    list = mlstOrgTktTax;

                // Replace the empty tax lines with the ticket taxes
                if (lstrResult.Contains("PD T1:·........·.."))
                {
                    // Inside this check "PD T1" is known to exist, so IndexOf finds it; the 129
                    // characters from there must still fit in the string.
                    int index = lstrResult.IndexOf("PD T1");
                    string result = lstrResult.Substring(index, 129);

                    sbPassingTax.Append("PD T");

                    // Slots are built the same way as in UpdatePartialReissue: four per row, slot
                    // 5 starting with " PD T", and taxes from the eighth on summed into slot 8 as
                    // XT.
                    for (int i = 0; i < list.Count; i++)
                    {
                        objTax = list[i];
                        taxcode = objTax.TaxCode;
                        taxamt = objTax.TaxAmt;
                        if (i == 4)
                        {
                            sbPassingTax.Append(" PD T");
                            sbPassingTax.Append((i + 1) + ":·");
                            sbPassingTax.Append(taxamt.PadRight(8, '.')); ;
                            sbPassingTax.Append("·");
                            sbPassingTax.Append(taxcode);
                        }
                        else if (i == 0)
                        {
                            sbPassingTax.Append((i + 1) + ":·");
                            sbPassingTax.Append(taxamt.PadRight(8, '.')); ;
                            sbPassingTax.Append("·");
                            sbPassingTax.Append(taxcode);
                        }
                        else if (i < 7)
                        {
                            sbPassingTax.Append(" ");
                            sbPassingTax.Append((i + 1) + ":·");
                            sbPassingTax.Append(taxamt.PadRight(8, '.')); ;
                            sbPassingTax.Append("·");
                            sbPassingTax.Append(taxcode);
                        }
                        else
                        {
                            Totaltax = Totaltax + Convert.ToDouble(taxamt);
                        }
                    }
                    if (list.Count > 7)
                    {
                        sbPassingTax.Append(" 8:·" + Totaltax.ToString().PadRight(8, '.') + "·XT  ");
                    }

                    if (list.Count == 4)
                    {
                        sbPassingTax.Append(" PD T5:·........·.. 6:·........·.. 7:·........·.. 8:·........·..");
                    }
                    else
                    {
                        // For example, two taxes leave slots 3 to 8 blank, written as "
                        // 3:·........·.. 4:·........·.. PD T5:·........·.." and so on up to slot
                        // 8.
                        for (int i = list.Count; i < 8; i++)
                        {
                            if (i == 4)
                            {
                                sbPassingTax.Append(" PD T");
                                sbPassingTax.Append((i + 1) + ":·........·..");
                            }
                            else
                            {
                                sbPassingTax.Append(" " + (i + 1) + ":·........·..");
                            }
                        }
                    }
                    lstrResult = lstrResult.Replace(result, sbPassingTax.ToString().Trim());
                }
                return true;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        /// <summary>
        /// Update Taxes Screen
        /// </summary>
        /// <param name="lstrResult"></param>
        private void updateTaxScreen(ref string lstrResult)
        {
            // Rewrites the full tax screen returned after the first page. The XF entries starting
            // at "APT1" are rebuilt from the fare ladder, and the tax block starting at "T1 ·" is
            // rebuilt from the chosen tax list as 20 slots. Both markers must be present, because
            // the 64- and 323-character Substrings are taken first. The edited text is then
            // flattened into fixed-width rows in lstrResult for the caller to send.
            try
            {
                StringBuilder sbPassingTax = new StringBuilder();
                Tax objTax = new Tax();

                List<Tax> list = null;
                if (!(mPNRTicket.IsExchange) && Convert.ToString(grdAddRemoveTaxes.Tag) == "")
                    list = mPNRTicket.TaxList;
                else
                    list = mlstOrgTktTax;
                string taxcode = string.Empty, taxamt = string.Empty;
                int startindex = lstrResult.IndexOf("APT1");
                string replaceString = lstrResult.Substring(startindex, 64);
                string replaceXF = string.Empty;
                string strFP = mPNRTicket.FareLadderFull;

                // Looks for "XF " in the full fare ladder; count > 0 means a match at position 0
                // counts as absent, and then the APT row is left unchanged.
                int count = strFP.IndexOf("XF ");
                StringBuilder all = new StringBuilder();

                if (count > 0)
                {
                    // The text after "XF " is split on the literals "4.5", "5.0", "5.5" and "6.0".
                    // The last piece is treated as trailing text and is not written. For example,
                    // "ABC4.5DEF5.0 END" gives ABC, DEF and " END", which produce "APT1 ·ABC·4.50.
                    // APT2 ·DEF·4.50. " followed by blank APT3 and APT4 entries.
                    string[] arrApp = strFP.Substring(count + 3).Split(new string[] { "4.5", "5.0", "5.5", "6.0" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < arrApp.Length - 1; i++)
                    {
                        all.Append("APT");
                        all.Append(i + 1);
                        all.Append(" ·");
                        all.Append(arrApp[i]);
                        all.Append("·");
                        // Every written entry ends in "4.50.", whichever literal split it off.
                        all.Append("4.50. ");
                    }
                    // Math.Max keeps the start at 0 when the split yields nothing. When four or
                    // more entries were written, no blank fillers are added.
                    for (int i = Math.Max(0, arrApp.Length - 1); i < 4; i++)
                    {
                        all.Append("APT");
                        all.Append(i + 1);
                        all.Append(" ·...·..... ");
                    }
                    replaceXF = all.ToString();
                }

                int taxStartIndex = lstrResult.IndexOf("T1 ·");
                // The old tax block is the 323 characters from "T1 ·", replaced as a whole further
                // down.
                string replaceTaxes = lstrResult.Substring(taxStartIndex, 323);

                // Taxes are laid out four per row, with a line break before slots 1, 5, 9, 13 and
                // 17, giving rows T1–T4 through T17–T20. Slots 1 to 9 use "T{n} ·" and slots 10
                // onward use "T{n}·", so the extra digit takes the place of the space and the slot
                // width stays the same. A tax at position 21 or later is appended to the last row
                // without a break.
                for (int i = 0; i < list.Count; i++)
                {
                    objTax = list[i];
                    taxcode = objTax.TaxCode;
                    taxamt = objTax.TaxAmt;
                    if (i < 9)
                    {
                        switch (i)
                        {
                            case 0:
                            case 4:
                            case 8:
                                sbPassingTax.Append("\r\n");
                                sbPassingTax.Append("T" + (i + 1) + " ·");
                                sbPassingTax.Append(taxamt.PadRight(8, '.'));
                                sbPassingTax.Append("·");
                                sbPassingTax.Append(taxcode);
                                break;
                            default:
                                sbPassingTax.Append(" T" + (i + 1) + " ·");
                                sbPassingTax.Append(taxamt.PadRight(8, '.'));
                                sbPassingTax.Append("·");
                                sbPassingTax.Append(taxcode);
                                break;
                        }
                    }
                    else
                    {
                        switch (i)
                        {
                            case 12:
                            case 16:
                                sbPassingTax.Append("\r\n");
                                sbPassingTax.Append("T" + (i + 1) + "·");
                                sbPassingTax.Append(taxamt.PadRight(8, '.'));
                                sbPassingTax.Append("·");
                                sbPassingTax.Append(taxcode);
                                break;
                            default:
                                sbPassingTax.Append(" T" + (i + 1) + "·");
                                sbPassingTax.Append(taxamt.PadRight(8, '.'));
                                sbPassingTax.Append("·");
                                sbPassingTax.Append(taxcode);
                                break;
                        }
                    }
                }

                // Unused slots up to 20 are written blank with the same row breaks. The partial
                // text is logged after each blank slot.
                for (int i = list.Count; i < 20; i++)
                {
                    if (i < 9)
                    {
                        switch (i)
                        {
                            case 0:
                            case 4:
                            case 8:
                                sbPassingTax.Append("\r\n");
                                sbPassingTax.Append("T");
                                sbPassingTax.Append(i + 1 + " ·........·..");
                                break;
                            default:
                                sbPassingTax.Append(" T");
                                sbPassingTax.Append(i + 1 + " ·........·..");
                                break;
                        }
                    }
                    else
                    {
                        switch (i)
                        {
                            case 12:
                            case 16:
                                sbPassingTax.Append("\r\n");
                                sbPassingTax.Append("T");
                                sbPassingTax.Append(i + 1 + "·........·..");
                                break;
                            default:
                                sbPassingTax.Append(" T" + (i + 1) + "·........·..");
                                break;
                        }
                    }
                    clsFP.FPCommandLog(sbPassingTax.ToString());
                }
                // Trim removes the leading line break before the new block replaces the old one.
                lstrResult = lstrResult.Replace(replaceTaxes, sbPassingTax.ToString().Trim());
                // The APT row is only replaced when the fare ladder had XF entries.
                if (replaceXF != "")
                {
                    lstrResult = lstrResult.Replace(replaceString, replaceXF);
                }

                // Flattens the edited screen into fixed-width rows: the first row is 63 characters
                // and the others 64. After line index 8, a blank 64-character row is added, so the
                // later rows move down one.
                string[] arrRe = lstrResult.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                string strRes = string.Empty;
                string strResult = string.Empty;
                for (int intLp = 0; intLp < arrRe.Length; intLp++)
                {
                    if (intLp == 0)
                    {
                        strResult = arrRe[intLp].PadRight(63);
                    }
                    else if (intLp == 8)
                    {
                        strResult = arrRe[intLp].PadRight(64);
                        strResult += "".PadRight(64);
                    }
                    else
                    {
                        strResult = arrRe[intLp].PadRight(64);
                    }
                    strRes += strResult;

                    clsFP.FPCommandLog(strResult);
                }

                lstrResult = strRes;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Text Box Commission Key Press Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCommission_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The key press is dropped whenever clsCommon.chkNumeric returns true for it.
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Btn Continue Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Update New PNR
        /// </summary>
        private bool UpdateTicketModifiers()
        {
            // Builds one modifier command from the form and sends it. Each non-empty field adds a
            // segment ending in "/"; the first two endorsements end in "*" instead. An "@" after a
            // segment code is added when the field's Tag is non-empty and the change fee type is
            // not "Q SURCHARGE". On success the command is stored as a remark; on rejection the
            // terminal text is shown and false is returned.
            try
            {
                /// Retrieve The First Ticket
                PNRTicket ticket = lstPNRTicket[0];

                StringBuilder sb = new StringBuilder();
                sb.Append("TMU");
                sb.Append(mLastFareFileNo);

                // The commission goes in a "Z" segment.
                if (txtCommission.Text.Length > 0)
                {
                    sb.Append("Z");
                    if (Convert.ToString(txtCommission.Tag).Length > 0 && mChgFee.ChangeFeeType != "Q SURCHARGE")
                    {
                        sb.Append("@");
                    }
                    sb.Append(txtCommission.Text);
                    sb.Append("/");
                }

                // AI and VC segments are sent when the fare is not a net ticket, or, for a net
                // ticket, only with a Q SURCHARGE change fee. In that second branch the change fee
                // type is Q SURCHARGE, so no "@" is added.
                if (txtCarCode.Text.Length > 0 && !mFareFiled.NetTktData)
                {
                    sb.Append("AI");
                    if (Convert.ToString(txtCarCode.Tag).Length > 0 && mChgFee.ChangeFeeType != "Q SURCHARGE")
                    {
                        sb.Append("@");
                    }
                    sb.Append("-");
                    sb.Append(txtCarCode.Text);
                    sb.Append("/");
                }
                else if (txtCarCode.Text.Length > 0 && mFareFiled.NetTktData && mChgFee.ChangeFeeType == "Q SURCHARGE")
                {
                    sb.Append("AI");
                    if (Convert.ToString(txtCarCode.Tag).Length > 0 && mChgFee.ChangeFeeType != "Q SURCHARGE")
                    {
                        sb.Append("@");
                    }
                    sb.Append("-");
                    sb.Append(txtCarCode.Text);
                    sb.Append("/");
                }

                if (txtValueCode.Text.Length > 0 && !mFareFiled.NetTktData)
                {
                    sb.Append("VC");
                    if (Convert.ToString(txtValueCode.Tag).ToString().Length > 0 && mChgFee.ChangeFeeType != "Q SURCHARGE")
                    {
                        sb.Append("@");
                    }
                    sb.Append("-");
                    sb.Append(txtValueCode.Text);
                    sb.Append("/");
                }
                else if (txtValueCode.Text.Length > 0 && mFareFiled.NetTktData && mChgFee.ChangeFeeType == "Q SURCHARGE")
                {
                    sb.Append("VC");
                    if (Convert.ToString(txtValueCode.Tag).ToString().Length > 0 && mChgFee.ChangeFeeType != "Q SURCHARGE")
                    {
                        sb.Append("@");
                    }
                    sb.Append("-");
                    sb.Append(txtValueCode.Text);
                    sb.Append("/");
                }

                // A tour code is only sent when no carrier code was entered. It is then sent for a
                // non-net fare, or when a new fare has been updated.
                if (txtTourcode.Text.Trim().Length > 0 && txtCarCode.Text.Trim().Length == 0)
                {
                    if (txtTourcode.Text.Length > 0 && !mFareFiled.NetTktData)
                    {
                        sb.Append("TC");
                        if (Convert.ToString(txtTourcode.Tag).Length > 0 && mChgFee.ChangeFeeType != "Q SURCHARGE")
                        {
                            sb.Append("@");
                        }
                        sb.Append(txtTourcode.Text);
                        sb.Append("/");
                    }
                    else if (txtTourcode.Text.Length > 0 && mFareFiled.IsNewFareUpdated)
                    {
                        sb.Append("TC");
                        if (Convert.ToString(txtTourcode.Tag).Length > 0 && mChgFee.ChangeFeeType != "Q SURCHARGE")
                        {
                            sb.Append("@");
                        }
                        sb.Append(txtTourcode.Text);
                        sb.Append("/");
                    }

                }

                // With a Tag on the first endorsement, "EB@" is written before the normal "EB"
                // segment, giving for example "EB@EBNONREF*".
                if (txtEndorsement1.Text.Length > 0)
                {
                    if (Convert.ToString(txtEndorsement1.Tag).Length > 0)
                    {
                        sb.Append("EB@");
                    }
                    sb.Append("EB");
                    sb.Append(txtEndorsement1.Text);
                    sb.Append("*");
                }

                if (txtEndorsement2.Text.Length > 0)
                {
                    sb.Append("EB");
                    sb.Append(txtEndorsement2.Text);
                    sb.Append("*");
                }
                if (txtEndorsement3.Text.Length > 0)
                {
                    sb.Append("EB");
                    sb.Append(txtEndorsement3.Text);
                    sb.Append("/");
                }



                // The fare type marker "IT/" or "BT/" is added only for Q SURCHARGE, EMD or TAX
                // change fees on a non-net fare.
                if ((mChgFee.ChangeFeeType == "Q SURCHARGE" || mChgFee.ChangeFeeType == "EMD" || mChgFee.ChangeFeeType == "TAX") && !mFareFiled.NetTktData)
                {
                    if (ticket.FareType == "IT")
                    {
                        sb.Append("IT");
                        sb.Append("/");
                    }
                    else if (ticket.FareType == "BT")
                    {
                        sb.Append("BT");
                        sb.Append("/");
                    }
                }

                // The plating carrier segment depends only on the box being enabled; an empty box
                // still adds "C/".
                if (txtPlattingCarrier.Enabled)
                {
                    sb.Append("C");
                    sb.Append(txtPlattingCarrier.Text);
                    sb.Append("/");
                }

                // The original card segment is added only when code, number and expiry are all
                // filled, and it carries no trailing "/".
                if (txtOrgFopCCCode.Text.Length > 0 && txtOrgFopCardNo.Text.Length > 0 && txtOrgCCExp.Text.Length > 0)
                {
                    sb.Append("OFP");
                    sb.Append(txtOrgFopCCCode.Text);
                    sb.Append(txtOrgFopCardNo.Text);
                    sb.Append("*D");
                    sb.Append(txtOrgCCExp.Text);
                }

                string strTMUCmd = sb.ToString();
                // Only a final "/" is removed; a command ending in an endorsement "*" is sent as
                // is. For example, file number 1, commission 5 and value code ABC without Tags
                // build "TMU1Z5/VC-ABC/", which is sent as "TMU1Z5/VC-ABC".
                if (strTMUCmd.Substring(strTMUCmd.Length - 1) == "/")
                {
                    strTMUCmd = strTMUCmd.Substring(0, strTMUCmd.Length - 1);
                }

                // Nothing is sent when no segment was added; with a one-character file number, the
                // bare command "TMU1" is 4 characters.
                if (strTMUCmd.Length > 4)
                {
                    string strFPR;
                    // Without an existing tour code, every "@" is stripped before sending.
                    if (!mFareFiled.IsExistTourCode)
                    {
                        strFPR = clsFP.SendCommandAndGetResult(strTMUCmd.Replace("@", ""));
                    }
                    else
                    {
                        strFPR = clsFP.SendCommandAndGetResult(strTMUCmd);
                    }

                    if (!strFPR.Contains("TICKET MODIFIERS UPDATED"))
                    {
                        clsFP.FPCommandLog(strFPR);
                        MessageBox.Show(strFPR.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    else
                    {
                        List<string> remarksList = new List<string>();
                        // The remark keeps the built command, including any "@", with hyphens
                        // turned into spaces. For example, "TMU1Z5/VC-ABC" gives "NP.H**TMU1Z5/VC
                        // ABC".
                        remarksList.Add("NP.H**" + strTMUCmd.Replace("-", " "));
                        this.SendRemarks(remarksList);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Ticket Modifiers button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnModifiers_Click(object sender, EventArgs e)
        {
            // Runs only after ValidateTicketModifiers passes and the modifier command succeeds. It
            // then executes a command made of the application name, the encrypted current time in
            // ddMMMyyyyHHmmss form and "+ER", followed by "ER". Finally it calls UpdateReIssueTMU
            // and keeps its out text in mstrReIssueFop. Any exception is shown in a message box.
            try
            {
                string strResult = string.Empty;
                if (this.ValidateTicketModifiers())
                {
                    if (this.UpdateTicketModifiers())
                    {
                        string strCmd = clsCommon.ApplicationName(constmsg) + clsFP.Encryption(DateTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";
                        clsFP.ExecuteCommand(strCmd);

                        clsFP.ExecuteCommand("ER");
                        this.UpdateReIssueTMU(out strResult);
                        mstrReIssueFop = strResult;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion


        private string CreateFopCommand()
        {
            // Formats the payment line from the first payment controls, chosen by the combo box's
            // item text. Any selection other than Cash, Card or Invoice returns an empty string.
            try
            {
                string command = string.Empty;
                string value = string.Empty;
                string paymentType = cmbFop1.GetItemText(cmbFop1.SelectedItem);
                string card = string.Empty;
                if (paymentType == "Cash")
                {
                    // The amount is padded to 57 characters; for example, cash "100" gives "
                    // /F·S$100" followed by 54 dots.
                    command = " /F·S$" + txtFop1Cash.Text.PadRight(57, '.');
                }
                else if (paymentType == "Card")
                {
                    // Card text is the card code, number, "*D" and the MMyy expiry, then the
                    // optional "*I" CVV, "*A" approval code and "$" amount, in that order.
                    card = txtFop1CardCode.Text + txtFop1CardNo.Text + "*D" + dtpFop1Cardexp.Value.ToString("MMyy");
                    if (txtFop1CVV.Text.Length > 0)
                    {
                        card = card + "*I" + txtFop1CVV.Text;
                    }
                    if (txtFop1AppCode.Text.Length > 0)
                    {
                        card = card + "*A" + txtFop1AppCode.Text;
                    }
                    if (txtFop1Cash.Text.Length > 0)
                    {
                        card = card + "$" + txtFop1Cash.Text;
                    }
                    // Only the card text is padded to 57; a card text longer than that is not cut.
                    command = " /F·" + card.PadRight(57, '.');
                }
                else if (paymentType == "Invoice")
                {
                    // The invoice line joins the two invoice boxes with no padding.
                    command = " /F·INV" + txtInvoice1.Text + txtInvoice2.Text;
                }

                return command;
            }
            catch (Exception)
            {
                throw;
            }
        }



    }
}
