/*
 * Runs the first tab's Continue step of a refund form. It checks the typed ticket number,
 * ticketing date and ticketing PCC, and compares the first PNR ticket's PCC with the current
 * emulated PCC. It then sends a TRNE refund request through clsFP and reads the reply. When the
 * reply is a refund screen, fixed labels are located in the text and the characters at set offsets
 * are copied into form fields and recorded in mlstScreen1. Cancellation fee, GST and RAF values
 * come from RefundRule.GetCancellationFee, with CheckIsAirlineUK and CheckIsAirlineMU overriding
 * the GST controls by PlattingCarrier. validateConti2 checks the fields that the next step needs
 * before it may proceed.
 */
using System;

using System.Text;
using System.Windows.Forms;
using MIRETOR;
namespace Refund
{
    public partial class frmRefund : Form
    {
        //^***************Button-Contine from 1st Tab |START|**********
        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Any exception from the host calls, conversions or fixed Substring offsets ends in
            // the catch at the bottom, which only shows its message; controls already changed
            // before the throw keep their new state.
            try
            {
                string lstrTrnCmd = "";
                string lstrTicket = "";
                string lstrMODate;
                string lstrTotalBFare = string.Empty;
                string lstrOrgFOP = String.Empty;
                string lstrFieldValue = string.Empty;
                //^**********************26-May-11: Mandatory Check

                lstrOrgFOP = txtTktPCC.Text.ToString();
                // The picker value is formatted as day, three-letter month and two-digit year, but
                // the variable is reassigned from the ticket date text box below, so the text box
                // is what reaches the TRNE command.
                lstrMODate = dtpIssueDate.Value.ToString("ddMMMyy");
                 
                // groupBox3 is enabled before any check runs, so it stays enabled even when one of
                // the checks below returns early.
                groupBox3.Enabled = true;

                // Taking Ticket date from Ticket date text box
                lstrMODate = txtTktDate.Text;

                // Clearing the commission box first means a value from an earlier ticket does not
                // remain if the new reply has no commission label.
                txtCommision.Text = "";
                lstrTicket = txtTktNo.Text.ToString();
                // Accepts 13 characters with no dash or 17 characters containing a dash; for
                // example 1234567890123 passes, while 123-4567890123 (14 characters with a dash)
                // is rejected.
                if (lstrTicket == "" || (lstrTicket.Length != 13 && !lstrTicket.Contains("-")) || (lstrTicket.Length != 17 && lstrTicket.Contains("-")))
                {
                    MessageBox.Show("Please Enter Correct Ticket No", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                //^**********************************Code Added on 20-Apr-2011
                if (lstrMODate == "")
                {
                    MessageBox.Show("Please Select Ticketing Date", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                // At least three characters are required, which also keeps the Substring(0, 1)
                // call on this value further down from failing on an empty string.
                if (lstrOrgFOP == "" || lstrOrgFOP.Length < 3)
                {
                    MessageBox.Show("Please Fill The Ticketing PCC", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                //^*******************************16-JUN-11
                string lstrCurrentPCC = clsFP.GetPCC();
                string lstrPNRTicketPcc = "";
                bool ticketWithLocator = false;
                // Only the first entry of lstPNRTicket is consulted for PCC, GDS type, locator and
                // FOP; an empty list goes to the else branch and stops the refund.
                if (lstPNRTicket.Count > 0)
                {
                    lstrPNRTicketPcc = lstPNRTicket[0].TicketPCC;
                    // AirlinePNR is split on RLOC and the text after the first RLOC, with @
                    // removed and trimmed, is the locator; if that text is empty ticketWithLocator
                    // becomes true, so "RLOC@" sets it while "RLOC ABC123" does not.
                    if (lstPNRTicket[0].AirlinePNR.Contains("RLOC"))
                    {
                        string uid = string.Empty;
                        string[] uidSplit = lstPNRTicket[0].AirlinePNR.Split(new string[] { "RLOC" }, StringSplitOptions.None);
                        if (uidSplit.Length > 1) uid = uidSplit[1].Replace("@", "").Trim();
                        if (uid == "") ticketWithLocator = true;
                    }
                    // OtherGDS tickets and tickets with an empty locator text skip the PCC
                    // comparison and only get an information message.
                    if (lstPNRTicket[0].GDSTYPE == "OtherGDS" || ticketWithLocator)
                    {
                        MessageBox.Show("Ticket to be refunded in same IATA and ensure all the details are correctly updated as the ticket was issued on other GDS.", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        // The card-detail group is shown only for an FOP longer than 15 characters
                        // that does not contain INVAGT, and the expiry picker then allows no date
                        // before today.
                        if (lstPNRTicket[0].FOP.Length > 15 && !lstPNRTicket[0].FOP.Contains("INVAGT"))//030522: fop insufficient length giving error: UFOP:INV: MP:INVAGT
                        {
                            grpOCardDetail.Enabled = true;
                            grpOCardDetail.Visible = true;
                            dtpCardExp.MinDate = System.DateTime.Today;
                        }
                    }
                    else
                    {
                        // A match also counts when the ticket PCC is the current PCC with one
                        // leading zero added, e.g. current 1AB and ticket 01AB; with a mismatch
                        // and IsRLOCExist true the refund stops here.
                        if (lstrCurrentPCC != lstrPNRTicketPcc && ("0" + lstrCurrentPCC) != lstrPNRTicketPcc && lstPNRTicket[0].IsRLOCExist)
                        {
                            MessageBox.Show("Ticketing PCC -" + lstrPNRTicketPcc + " is not matching with Emulated PCC-" + lstrCurrentPCC, M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            return;
                        }
                        // The same mismatch without IsRLOCExist leaves the choice to the user, and
                        // either answer is written to both the secure log and the error log.
                        if (lstrCurrentPCC != lstrPNRTicketPcc && ("0" + lstrCurrentPCC) != lstrPNRTicketPcc && !lstPNRTicket[0].IsRLOCExist)
                        {
                            if (System.Windows.Forms.DialogResult.No == MessageBox.Show("Is the refund being processed in the same IATA.Select YES to proceed!", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning))
                            {
                                clsCommon.Securelog("Is the refund being processed in the same IATA-User select NO");
                                clsCommon.ErrLog("Is the refund being processed in the same IATA-User select NO");
                                return;
                            }
                            else
                            {
                                clsCommon.Securelog("Is the refund being processed in the same IATA-User select YES");
                                clsCommon.ErrLog("Is the refund being processed in the same IATA-User select YES");
                            }
                        }

                    }
                }
                else
                {
                    // Without the ticket's details no refund entry is sent.
                    MessageBox.Show(" UNABLE TO RETRIEVE TICKET FROM GD", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                string lstrAccCode = "";
                // An empty account code is allowed and leaves lstrAccCode empty; a non-empty one
                // must pass IsAlphaNumeric or the method returns with focus on the box.
                if (txtAccountCode.Text.Trim() != "" && MIRETOR.clsCommon.IsAlphaNumeric(txtAccountCode.Text.Trim()))
                {
                    lstrAccCode = txtAccountCode.Text.Trim();
                }
                else if (txtAccountCode.Text.Trim() != "" && !MIRETOR.clsCommon.IsAlphaNumeric(txtAccountCode.Text.Trim()))
                {
                    MessageBox.Show("Only Alpha Numeric allowed in Account Code", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    txtAccountCode.Focus();
                    return;
                }
                
                string lstrCurrentPCCAnother = "";
                // IR is sent before the PCC is read again; the result is trimmed, upper-cased and
                // stripped of one leading zero, e.g. 0ABC becomes ABC, and an empty result makes
                // Substring(0, 1) throw into the catch.
                clsFP.SendCommand("IR");
                lstrCurrentPCCAnother = "";//Reinitialized var            
                lstrCurrentPCCAnother = clsFP.GetPCC().Trim().ToUpper();
                if (lstrCurrentPCCAnother.Substring(0, 1) == "0")
                {
                    lstrCurrentPCCAnother = lstrCurrentPCCAnother.Substring(1);
                }
                // One leading zero is removed from the typed ticketing PCC so it can follow /OW;
                // 0XYZ becomes XYZ, while 00XYZ keeps its second zero.
                if (lstrOrgFOP.Substring(0, 1) == "0")
                {
                    lstrOrgFOP = lstrOrgFOP.Substring(1);
                }
                // The first request is TRNE, the ticket number, a slash and the ticket date text,
                // with no owner modifier.
                lstrTrnCmd = "TRNE" + lstrTicket + "/" + lstrMODate;
                // The reply is handled below as one string whose lines are separated by @.
                lstrTotalBFare = clsFP.SendCommandAndGetRefundResult(lstrTrnCmd);
                bool lblnRefundScreen = false;
                bool lblnOwnerResent = false;
                // This loop repeats, at most once, only when the host answers INVALID OWNING PSEUDO
                // CITY. That pass resends the request with an /OW owning-PCC modifier. The loop exits
                // through a break on a real refund screen, on any reply other than that error or on
                // that error after the resend, or through a return on the known error texts.
                while (true)
                {
                //^*****************************22-Sep-2011://If the ticket issued with SubAgenyPCc-
                string[] TempSysData = lstrTotalBFare.Split('@');
                string strMessage = string.Empty;//@Make complete string(purpose to show)
                string strMessagenew = string.Empty;//Used for each line
                string strmsgLineLength = string.Empty;
                // Each @-separated piece is padded to a fixed width, 63 for the first and 64 for
                // the rest, to build a screen image; PadRight never shortens, so a longer piece
                // keeps its full length.
                for (int i = 0; i < TempSysData.Length; i++)
                {
                    if (i == 0)
                        strMessagenew = TempSysData[i].PadRight(63);
                    else
                        strMessagenew = TempSysData[i].PadRight(64);

                    strmsgLineLength = strmsgLineLength + strMessagenew;
                    strMessage = strMessage + System.Environment.NewLine + strMessagenew;
                }
                // mstrComandScreen holds the padded image of the latest reply during the loop and
                // is overwritten with the trimmed reply once a refund screen is found.
                mstrComandScreen = strmsgLineLength;

                //^*********************************************************************
                // If ticket was issued with Subagency PCC then we need to use OW modifier with that PCC
                if (lstrTotalBFare.IndexOf("USE OW MODIFIER TO MANUALLY INPUT OWNING AGENCY PCC") > -1)//***27-SEP-2011***
                {
                    // Using subagency PCC as ticketing PCC.-ower change
                    lstrTrnCmd = "TRNE" + lstrTicket + "/" + lstrMODate + "/OW" + lstrOrgFOP;
                    // When the host asks for the OW modifier, the request is resent at once with
                    // the typed ticketing PCC, and the new reply goes through the checks below in
                    // the same pass.
                    lstrTotalBFare = clsFP.SendCommandAndGetRefundResult(lstrTrnCmd);
                }
                // A leading » is dropped, then everything from the next » onward is cut off, so
                // only the first section of the reply is examined; an empty reply makes
                // Substring(0, 1) throw into the catch.
                if (lstrTotalBFare.Substring(0, 1) == "»") lstrTotalBFare = lstrTotalBFare.Substring(1);
                if (lstrTotalBFare.IndexOf("»") > -1) lstrTotalBFare = lstrTotalBFare.Substring(0, lstrTotalBFare.IndexOf("»"));
                //^*************************
                if (lstrTotalBFare.IndexOf("TICKET ALREADY VOID/REFUNDED") > -1)
                {
                    MessageBox.Show(lstrTotalBFare, M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                if (lstrTotalBFare.IndexOf("UNABLE TO PROCESS ELECTRONIC TICKET REFUND") > -1)
                {
                    MessageBox.Show(lstrTotalBFare, M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                // A reply counts as the refund screen only when it contains both *TRN1 and DATE OF
                // REFUND:, and this is the only place lblnRefundScreen becomes true.
                if (lstrTotalBFare.IndexOf("*TRN1") > -1 && lstrTotalBFare.IndexOf("DATE OF REFUND:") > -1)
                {
                    lblnRefundScreen = true;
                    break;
                }
                //^*********************************************************************
                //  Query For  Invalid Input Error
                if (lstrTotalBFare.IndexOf("INVALID INPUT  ") > -1)
                {
                    MessageBox.Show(lstrTotalBFare, M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }

                // Any reply other than the owning-pseudo-city error ends the loop, and so does
                // that error once the owner resend has been tried, so the owner resend happens at
                // most once.
                if (!lstrTotalBFare.Contains("INVALID OWNING PSEUDO CITY") || lblnOwnerResent)
                {
                    break;
                }
                //If PCC is Numeric then use it as it is else use the current PCC
                string lstPnrPCC = lstPNRTicket[0].TicketPCC;
                string PCCForRF = "";
                // The PCC after /OW is the ticket's own PCC when NumericChar accepts it, otherwise
                // the current PCC from GetPCC, which is trimmed below but keeps any leading zero.
                if (clsFP.NumericChar(lstPnrPCC))
                {
                    PCCForRF = lstPnrPCC;
                }
                else
                {
                    PCCForRF = clsFP.GetPCC();
                }
                // lblnOwnerResent is set before the resend so that, if the same error comes back,
                // the next pass breaks instead of resending again.
                lstrTrnCmd = "TRNE" + lstrTicket + "/" + lstrMODate + "/OW" + PCCForRF.Trim();
                lblnOwnerResent = true;
                lstrTotalBFare = clsFP.SendCommandAndGetRefundResult(lstrTrnCmd);
                }
            // A reply that ended the loop without being a refund screen is shown as it is, and
            // nothing further on the form is filled.
            if (!lblnRefundScreen)
            {
                MessageBox.Show(lstrTotalBFare, M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            //^**********************************Code Added on 17-Sep-2011
        
            mstrComandScreen = lstrTotalBFare;
            //^********************************13-Jul-11
            int pos = -1;
            String pstrCheck = "";
            // lstrData is reused for every field below; before each search DataType is set and POS
            // is reset to -1, so a label that is not found is recorded in mlstScreen1 with POS -1.
            STRUCT_SCREEN_DATA lstrData = new STRUCT_SCREEN_DATA();
            pstrCheck = "";
            pos = -1;
            lstrData.DataType = "Comm";
            lstrData.POS = -1;
            // The longer label COMM RATE/AMOUNT is tried first, and COMM RATE is the fallback.
            pstrCheck = "COMM RATE/AMOUNT";
            pos = lstrTotalBFare.IndexOf(pstrCheck);

            if (pos == -1)//---------Code Added on 19-Mar-10
            {
                pstrCheck = "COMM RATE";
                pos = lstrTotalBFare.IndexOf(pstrCheck);
            }

            // The value is read five characters long from pos + 2 + label length; for example COMM
            // RATE (9 characters) found at index 100 gives a read starting at 111.
            pos = pos + 2; //--- If .00 is displayed in Comm  then POS value wrong ---19-Mar-10

            if (pos > -1)
            {
                //^********************Load Comission Part
                lstrFieldValue = lstrTotalBFare.Substring(pos + pstrCheck.Length, 5).ToString();
                lstrFieldValue = lstrFieldValue.Trim();
                lstrData.POS = pos + pstrCheck.Length;
                lstrData.Value = lstrTotalBFare.Substring(pos + pstrCheck.Length, 5).ToString();
                // ^`Comm Calculaction
                // In case if "." is displayed at the place of comm then position difference.
                if (lstrFieldValue.IndexOf(".") == 0)
                {
                    // When the five characters start with a dot, the value is read instead from
                    // the character after the next middle dot (·, a different character from the
                    // plain dot tested above), searching from pos.
                    pos = lstrTotalBFare.IndexOf("·", pos);
                    lstrFieldValue = lstrTotalBFare.Substring(pos + 1, 5).ToString();
                    lstrFieldValue = lstrFieldValue.Trim();
                    lstrData.POS = pos + 1;
                    lstrData.Value = lstrTotalBFare.Substring(pos + 1, 5).ToString();
                }
                // Padding to ten characters keeps Substring(4, 1) in range for short values; a dot
                // in the fifth place cuts the value to four characters, so "1234." becomes "1234".
                if (lstrFieldValue.PadRight(10).Substring(4, 1) == ".") lstrFieldValue = lstrFieldValue.Substring(0, 4);
                // A dot at index 0 or 1 gets leading zeros and exactly two decimals: "5.00" has
                // its dot at 1, so it becomes "0" + "5." + "00" = "05.00", and "5.123" becomes
                // "05.12".
                if (lstrFieldValue.IndexOf(".") > -1 && lstrFieldValue.IndexOf(".") < 2) lstrFieldValue = "".PadLeft(lstrFieldValue.IndexOf("."), '0') + lstrFieldValue.Substring(0, lstrFieldValue.IndexOf(".") + 1) + lstrFieldValue.Substring(lstrFieldValue.IndexOf(".") + 1, 2);
                // $End
                txtCommision.Text = lstrFieldValue;
            }
            //^**************************16-May-11********************
            mlstScreen1.Add(lstrData);
            //^Reset
            rdoDom.Checked = false;
            // Both radio buttons are cleared before reading, so the previous ticket's choice
            // cannot remain when the DOM/INT field is missing or blank.
            rdoInt.Checked = false;
            //^***
            pos = -1;
            pstrCheck = "DOM/INT";
            lstrData.DataType = "Domint";
            lstrData.POS = -1;
            pos = lstrTotalBFare.IndexOf(pstrCheck);
            if (pos > -1)
            {
                lstrFieldValue = lstrTotalBFare.Substring(pos + 1 + pstrCheck.Length, 1).ToString();
                lstrFieldValue = lstrFieldValue.Trim();
                lstrData.POS = pos + pstrCheck.Length + 1;
                if (lstrFieldValue == "D")
                {
                    rdoDom.Checked = true;
                }
                else if (lstrFieldValue == "I")
                {
                    rdoInt.Checked = true;
                }
                else if (lstrFieldValue == "·")
                {
                    lstrData.POS = lstrData.POS + 1;
                    lstrFieldValue = ".";
                }
                lstrData.Value = lstrFieldValue;
            }
            mlstScreen1.Add(lstrData);
            // $End
            //^*******Load Used CC or Cash value
            pos = -1;
            pstrCheck = "CASH AMT USED";
            lstrData.DataType = "Cash_Used";
            lstrData.POS = -1;
            pos = lstrTotalBFare.IndexOf(pstrCheck);
            if (pos > -1)
            {
                //^*****Used Cash
                lstrData.POS = pos + pstrCheck.Length + 7;
                // The recorded POS is seven past the label end and nine characters are stored, but
                // the box is filled from the ten characters just before the label, trimmed with
                // dots removed, so "    120.00" becomes 12000; a label within the first ten
                // characters makes Substring throw.
                lstrData.Value = lstrTotalBFare.Substring(lstrData.POS, 9).ToString();
                lstrFieldValue = lstrTotalBFare.Substring(pos - 10, 10).ToString();
                lstrFieldValue = lstrFieldValue.Trim();
                lstrFieldValue = lstrFieldValue.Replace(".", "");
                txtPaidCash.Text = lstrFieldValue;
            }
            mlstScreen1.Add(lstrData);
            //******Used CC
            pos = -1;
            pstrCheck = "CREDIT AMT USED";
            lstrData.DataType = "CC_Used";
            lstrData.POS = -1;
            pos = lstrTotalBFare.IndexOf(pstrCheck);
            if (pos > -1)
            {
                //^*********Used CC
                lstrData.POS = pos + pstrCheck.Length + 5;
                // Same as the cash entry, but the recorded POS is five past the label end and the
                // amount before the label goes into txtPaidCC.
                lstrData.Value = lstrTotalBFare.Substring(lstrData.POS, 9).ToString();
                lstrFieldValue = lstrTotalBFare.Substring(pos - 10, 10).ToString();
                lstrFieldValue = lstrFieldValue.Trim();
                lstrFieldValue = lstrFieldValue.Replace(".", "");
                txtPaidCC.Text = lstrFieldValue;
            }
            mlstScreen1.Add(lstrData);
            //******Tax Amount
            pos = -1;
            pstrCheck = "TOTAL TAX AMOUNT PAID";
            lstrData.DataType = "Tax_Amount";
            lstrData.POS = -1;
            pos = lstrTotalBFare.IndexOf(pstrCheck);
            if (pos > -1)
            {
                //^********Tax Amount
                lstrData.POS = pos + pstrCheck.Length + 4;
                // Eight characters starting four past the label are read; exactly eight dots means
                // the field is blank, so the box is enabled and its text left alone, otherwise the
                // dots are stripped and the digits are shown.
                lstrData.Value = lstrTotalBFare.Substring(lstrData.POS, 8).ToString();
                lstrFieldValue = lstrTotalBFare.Substring(lstrData.POS, 8).ToString();
                lstrFieldValue = lstrFieldValue.Trim();
                //^***Enable Tax Amount Tbx
                if (lstrFieldValue == "........")
                {
                    lstrFieldValue = lstrFieldValue.Replace(".", "");
                    txtTaxAmount.Enabled = true;
                }
                else
                {
                    lstrFieldValue = lstrFieldValue.Replace(".", "");
                    txtTaxAmount.Text = lstrFieldValue;
                }
            }
            mlstScreen1.Add(lstrData);
            //******Cash Amount Exclude Tax Paid 
            pos = -1;
            pstrCheck = "CASH AMT EX TAX PAID";
            lstrData.DataType = "Paid_Cash";
            lstrData.POS = -1;
            pos = lstrTotalBFare.IndexOf(pstrCheck);
            if (pos > -1)
            {
                //^****Paid Cash Amount Exclude Tax
                lstrData.POS = pos + pstrCheck.Length + 4;
                // Nine dots marks a blank paid-cash field: the box is enabled and cleared,
                // overriding any amount set from CASH AMT USED above; a filled value is only
                // recorded in mlstScreen1.
                lstrData.Value = lstrTotalBFare.Substring(lstrData.POS, 9).ToString();
                lstrFieldValue = lstrTotalBFare.Substring(lstrData.POS, 9).ToString();
                lstrFieldValue = lstrFieldValue.Trim();
                //^******Enable Paid Cash
                if (lstrFieldValue == ".........")
                {
                    lstrFieldValue = lstrFieldValue.Replace(".", "");
                    txtPaidCash.Enabled = true;
                    txtPaidCash.Text = "";
                }
            }
            mlstScreen1.Add(lstrData);
            // ^******CC Amount Exclude Tax Paid 
            pos = -1;
            pstrCheck = "CREDIT AMT EX TAX PAID";
            lstrData.DataType = "Paid_CC";
            lstrData.POS = -1;
            pos = lstrTotalBFare.IndexOf(pstrCheck);
            if (pos > -1)
            {
                //^****Paid CC Amount Exclude Tax
                lstrData.POS = pos + pstrCheck.Length + 2;
                // Same rule for the credit side, with the value starting two past the label end
                // and nine dots enabling and clearing txtPaidCC.
                lstrData.Value = lstrTotalBFare.Substring(lstrData.POS, 9).ToString();
                lstrFieldValue = lstrTotalBFare.Substring(lstrData.POS, 9).ToString();
                lstrFieldValue = lstrFieldValue.Trim();
                //^******Enable Paid CC
                if (lstrFieldValue == ".........")
                {
                    lstrFieldValue = lstrFieldValue.Replace(".", "");
                    txtPaidCC.Enabled = true;
                    txtPaidCC.Text = "";
                }
            }
            mlstScreen1.Add(lstrData);
            pos = -1;
            pstrCheck = "CANCELLATION CHARGE";
            lstrData.DataType = "Cancel_Amt";
            lstrData.POS = -1;
            pos = lstrTotalBFare.IndexOf(pstrCheck);
            if (pos > -1)
            {
                // The cancellation charge (eight characters) and the unused-taxes flag (one
                // character) are only located and recorded in mlstScreen1; no control is filled
                // from them.
                lstrData.POS = pos + pstrCheck.Length + 2;
                lstrData.Value = lstrTotalBFare.Substring(lstrData.POS, 8).ToString();
            }
            mlstScreen1.Add(lstrData);

            pos = -1;
            //CheckBox for PNR That Have Unused Taxes
            pstrCheck = "UNUSED TAXES TO BE REFUNDED Y/N";
            lstrData.DataType = "UnusedTax_Refund";
            lstrData.POS = -1;
            pos = lstrTotalBFare.IndexOf(pstrCheck);
            if (pos > -1)
            {
                lstrData.POS = pos + pstrCheck.Length + 2;
                lstrData.Value = lstrTotalBFare.Substring(lstrData.POS, 1).ToString();
            }
            mlstScreen1.Add(lstrData);
            //^*********************
            //^*******Cash,CC Else Condition
            if (txtPaidCC.Text.ToString() == "" && txtPaidCash.Text.ToString() == "")
            {
                // With both paid amounts empty, all four amount boxes are opened; with only the CC
                // amount empty, the CC boxes are locked and used cash is opened, and the reverse
                // applies when only cash is empty; when both hold values these states are left
                // unchanged.
                txtPaidCC.Enabled = true;
                txtPaidCash.Enabled = true;
                txtUsedCC.Enabled = true;
                txtUsedCash.Enabled = true;
            }
            else if (txtPaidCC.Text.ToString() == "")
            {
                txtPaidCC.Enabled = false;
                txtUsedCC.Enabled = false;
                txtUsedCash.Enabled = true;
            }
            else if (txtPaidCash.Text.ToString() == "")
            {
                txtPaidCash.Enabled = false;
                txtUsedCC.Enabled = true;
                txtUsedCash.Enabled = false;
            }
            // The first tab is locked once its reply is parsed, and the later groups are prepared
            // by GrpStart, GrpConti and GrpContiTwo in that order; CheckIsAirlineUK runs between
            // them for its effect on the GST controls.
            btnContinue.Enabled = false;
            grpStart.Enabled = false;
            GrpStart();
            grpConti.Enabled = true;
            CheckIsAirlineUK(lstPNRTicket[0], lstrAccCode);           
            // The GST-on-RAF label and box are shown only when an account code was given and
            // PlattingCarrier is exactly UK, compared here without the trim and upper-casing that
            // CheckIsAirlineUK applies.
            if (lstrAccCode != "" && !string.IsNullOrWhiteSpace(lstPNRTicket[0].PlattingCarrier) && lstPNRTicket[0].PlattingCarrier == "UK")
            {
                    lblAdd3.Visible = true;
                    lblGSTonRAF.Visible = true;
                    txtGSTonRAF.Visible = true;
            }
            GrpConti();
            btnConti2.Enabled = true;
            GrpContiTwo();
            // 17-May-2011 : For all 0 tax tickets the UNUSED TAXES TO BE REFUNDED Y/N is unchecked and disabled
            if (txtTaxAmount.Text.ToString().Trim() == "" && !txtTaxAmount.Enabled)
            {
                chkUnUsedTax.Checked = false;
                chkUnUsedTax.Enabled = false;
            }
            //^********Cancellation Fee 
            string lstrCountryCD = MIRETOR.clsCommon.glbCountryCode;
            // RefundRule receives the first ticket and is asked for the fee by ticket number,
            // account code and global country code; a null result skips all fee handling and
            // leaves the fee boxes as they were.
            MIRETOR.ReissueRefundRule.RefundRule objRefund = new MIRETOR.ReissueRefundRule.RefundRule();
            objRefund.TicketDetails = lstPNRTicket[0];
            MIRETOR.Entity.RefundCharges CancDetails = objRefund.GetCancellationFee(lstPNRTicket[0].TicketNumber, lstrAccCode, lstrCountryCD);
            
            // 16 Mar 2018 - ACM Charge
            if (CancDetails != null)
            {
                // The airport test uses Contains, so any FirstDepartureAirport text that holds
                // COK, TRV, CCJ or CCN qualifies.
                if (objRefund.TicketDetails != null && objRefund.TicketDetails.FirstDepartureAirport != null
                    && (objRefund.TicketDetails.FirstDepartureAirport.ToUpper().Contains("COK") 
                         || objRefund.TicketDetails.FirstDepartureAirport.ToUpper().Contains("TRV") 
                         || objRefund.TicketDetails.FirstDepartureAirport.ToUpper().Contains("CCJ")
                         || objRefund.TicketDetails.FirstDepartureAirport.ToUpper().Contains("CCN")
                        ))
                {
                    // For those departures, when ServiceFeePercentage is neither 5 nor 0, the fee
                    // is raised by one hundredth of itself, so 1000 becomes 1010, and
                    // IsN7TaxExists is set.
                    if (CancDetails.ServiceFeePercentage != 5 
                        && CancDetails.ServiceFeePercentage != 0)
                    {
                        var amount =  CancDetails.CancellationFeeAmount;
                        CancDetails.CancellationFeeAmount = amount + ( (amount * 1/100));
                        IsN7TaxExists = true;
                    }
                }
                // End
                if (CancDetails.ErrorDescription != "")
                {
                    //^******19-Apr-11:On Tab-3 Label is shown instead of a control, Message will be shown only for informing Agnt
                    lblMsg.Text = CancDetails.ErrorDescription;
                    // An error text is shown in lblMsg and in a message; for a UK or MU
                    // PlattingCarrier the method returns after those checks adjust the GST
                    // controls, which also skips the summary log, otherwise the unconditional
                    // block below shows the GST combo and label.
                    MessageBox.Show(CancDetails.ErrorDescription, M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    if (CheckIsAirlineUK(lstPNRTicket[0],""))
                    {
                        return;
                    }
                    
                    if (CheckIsAirlineMU(lstPNRTicket[0]))
                    {
                        return;
                    }
                    {
                        cmbGSTPercent.Visible = true;
                        lblGSTPercent.Visible = true;
                    }                  
                    
                }
                else
                {
                    //^********19-Mar-2011:Load Label Remarks Value
                    lblRefundRemark.Text = CancDetails.Remark;
                    txtCancellationFee.Text = Convert.ToString(CancDetails.CancellationFeeAmount);
                    txtCancellationFee.Tag = Convert.ToString(CancDetails.CancellationFeeAmount);                    
                    // Service charge, GST and RAF are filled only when the global country code is
                    // IN; any other country shows NA for service charge and RAF, disables both,
                    // and totals only the cancellation fee.
                    if (lstrCountryCD == "IN")
                    {
                        txtCancellationServiceCharge.Tag = Convert.ToString(CancDetails.ServiceFee);
                        txtCancellationServiceCharge.Text = Convert.ToString(CancDetails.ServiceFee);
                        
                        string strGSTPer = Convert.ToString(CancDetails.ServiceFeePercentage);
                        // An MU ticket forces the GST text to 18 whatever ServiceFeePercentage
                        // says, and CheckIsAirlineMU has already selected combo entry 4 and locked
                        // it.
                        if (CheckIsAirlineMU(lstPNRTicket[0]))
                        {
                            strGSTPer = "18";
                        }

                        if (strGSTPer != "0")
                        {
                            lblGST.Text = "GST " + strGSTPer + " %";
                            // FindString returns the first item that starts with the percentage
                            // text; the > 0 test excludes index 0, so a match on the first item
                            // leaves the selection as it was, and on a match ServiceFee is
                            // reloaded from the service-charge box.
                            int iIndex = cmbGSTPercent.FindString(Convert.ToString(strGSTPer));
                            if (iIndex > 0)
                            {
                                cmbGSTPercent.SelectedIndex = iIndex;
                                CancDetails.ServiceFee = Convert.ToDouble(txtCancellationServiceCharge.Text);
                            }
                        }                       
                        
                        if (MIRETOR.clsCommon.GlbStrApp == "Post Issuance Facilitator")
                        {
                            // Convert.ToInt32 rounds to the nearest whole number with ties going
                            // to the even one, so a service fee of 12.5 is shown as 12 and 13.5 as
                            // 14.
                            txtCancellationServiceCharge.Text = Convert.ToString(Convert.ToInt32(CancDetails.ServiceFee));
                            cmbGSTPercent.Visible = false;
                            lblGSTPercent.Visible = false;
                            txtCacelChrgs.Text = Convert.ToString(CancDetails.CancellationFeeAmount + CancDetails.ServiceFee + clsCommon.roundOff(CancDetails.RAF));
                        }
                        else
                        {
                            
                            cmbGSTPercent.Visible = true;
                            lblGSTPercent.Visible = true;
                        }

                        // Called again without an account code, so for a UK ticket the service
                        // charge box is reset to 0 after the branch above filled it, while the
                        // total below still uses CancDetails.ServiceFee.
                        CheckIsAirlineUK(lstPNRTicket[0]);
                      

                        txtCancellationRAF.Text = Convert.ToString(clsCommon.roundOff(CancDetails.RAF));
                        // The RAF box shows the value passed through clsCommon.roundOff, while its
                        // Tag keeps the raw RAF.
                        txtCancellationRAF.Tag = Convert.ToString(CancDetails.RAF);
                        // The total is fee + service fee + rounded RAF; for example a fee of 1000
                        // and a service fee of 180 give 1180 plus the rounded RAF.
                        txtCacelChrgs.Text = Convert.ToString(CancDetails.CancellationFeeAmount + CancDetails.ServiceFee + clsCommon.roundOff(CancDetails.RAF));
                    }
                    else
                    {
                        // Override combo value and text 28 Apr 2017
                        cmbGSTPercent.Visible = false;
                        lblGSTPercent.Visible = false;
                        txtCacelChrgs.Text = Convert.ToString(CancDetails.CancellationFeeAmount);
                        txtCancellationServiceCharge.Text = "NA";
                        txtCancellationRAF.Text = "NA";
                        txtCancellationServiceCharge.Enabled = false;
                        txtCancellationRAF.Enabled = false;
                    }
                }
            }
            // The summary records the fields as they now stand in the secure log, and is reached
            // only after a refund screen was found and no early return happened.
            StringBuilder sb = new StringBuilder();
            sb.Append("*****************1st Screen REFUND Account Code New Value******************" + System.Environment.NewLine);
            sb.Append("Account Code                   " + txtAccountCode.Text + System.Environment.NewLine);
            sb.Append("*****************1st Screen REFUND Old Value******************" + System.Environment.NewLine);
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
            sb.Append("Original FOP                                                     " + txtFOP.Text + System.Environment.NewLine);
            sb.Append("RadioDOM                                                         " + rdoDom.Checked.ToString() + System.Environment.NewLine);
            sb.Append("RadioINT                                                          " + rdoInt.Checked.ToString() + System.Environment.NewLine);
            sb.Append("Tax Amount                                                       " + txtTaxAmount.Text + System.Environment.NewLine);
            sb.Append("**********************************************************************" + System.Environment.NewLine);
            clsCommon.Securelog(sb.ToString());
            }
        catch (Exception ex)
        {
            // Only the exception text is shown; nothing is logged here and the form keeps whatever
            // state it had reached.
            MessageBox.Show(ex.Message.ToString(), M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
    }
    #region Get Refund AirLinesDetails and Disable cmbRFGST
    /// <summary>
    /// Returns true only when PlattingCarrier, trimmed and upper-cased, is UK; then combo entry 1
    /// is selected and locked, the service charge is forced to 0 and locked, and GST on RAF is
    /// enabled only when an account code is passed. A null ticket, a null carrier or any other
    /// carrier changes nothing and returns false.
    /// </summary>
    private bool CheckIsAirlineUK(MIRETOR.PNRTicket PNRTick, string AccountCode = "")
    {
        try
        {
            bool isUK = false;
            
            if (PNRTick != null && PNRTick.PlattingCarrier != null)
            {
                if (PNRTick.PlattingCarrier.ToUpper().Trim() == "UK")
                {
                    cmbGSTPercent.SelectedIndex = 1;
                    cmbGSTPercent.Enabled = false;
                    cmbGSTPercent.Visible = true;
                    lblGSTPercent.Visible = true;
                    txtCancellationServiceCharge.Text = "0";
                    txtCancellationServiceCharge.Enabled = false;
                    if (AccountCode != "")
                    {
                        txtGSTonRAF.Enabled = true;
                    }
                    isUK = true;
                    return isUK;
                }

               
                return isUK;
            }
            return isUK;
        }
        catch
        {
            throw;
        }
    }
    /// <summary>
    /// Returns true only for a trimmed, upper-cased PlattingCarrier of MU; then combo entry 4 is
    /// selected and locked and both the RAF and service-charge boxes are disabled, while other
    /// input changes nothing and returns false.
    /// </summary>
    private bool CheckIsAirlineMU(MIRETOR.PNRTicket PNRTick)
    {
        try
        {
            bool isMU = false;

            if (PNRTick != null && PNRTick.PlattingCarrier != null)
            {
                if (PNRTick.PlattingCarrier.ToUpper().Trim() == "MU")
                {
                    cmbGSTPercent.SelectedIndex = 4;

                    cmbGSTPercent.Enabled = false;
                    cmbGSTPercent.Visible = true;
                    lblGSTPercent.Visible = true;
                    txtCancellationRAF.Enabled = false;
                    txtCancellationServiceCharge.Enabled = false;
                    isMU = true;
                    return isMU;
                }


                return isMU;
            }
            return isMU;
        }
        catch
        {
            throw;
        }
    }
    #endregion

    /// <summary>
    /// Has an empty body, so rejected mask input on the commission box gets no response here.
    /// </summary>
    private void txtCommision_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
    {

    }
//^**************Button-Contine from 1st Tab |END|**********
    private bool validateConti2()
    {
        // Returns false at the first failing check after showing its warning, and true only when
        // every check passes; several checks also move focus to the box at fault.
        try
        {
            // Emptiness is tested after trimming, so a typed 0 counts as filled, as the messages
            // ask.
            if (txtPaidCash.Text.ToString().Trim() == "" && txtPaidCC.Text.ToString().Trim() == "")
            {
                MessageBox.Show("Paid(CC,Cash or Both) amount is mandatory,If not applicable please input “0”.", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            if (txtUsedCash.Text.ToString().Trim() == "" && txtUsedCC.Text.ToString().Trim() == "")
            {
                MessageBox.Show("Used(CC,Cash or Both) amount is mandatory,If not applicable please input “0”.", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            // The tax amount is required only while its box is enabled; a disabled, empty tax box
            // passes.
            if (txtTaxAmount.Text.ToString().Trim() == "" && txtTaxAmount.Enabled)
            {
                MessageBox.Show("Paid tax amount  is mandatory. If not applicable please input “0”.", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                txtTaxAmount.Focus();
                return false;
            }
            if (rdoDom.Checked == false && rdoInt.Checked == false)
            {
                MessageBox.Show(" Please select DOM/INT.", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            if (txtCancellationFee.Text.Trim() == "")
            {
                MessageBox.Show("Cancellation Fee field is mandatory. If not applicable please input “0”.", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                txtCancellationFee.Focus();
                return false;
            }
            if (txtCacelChrgs.Text.Trim() == "")
            {
                MessageBox.Show("Cancellation charges field is mandatory. If not applicable please input “0”.", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                txtCacelChrgs.Focus();
                return false;
            }
            double cnclnval;
            // TryParse leaves cnclnval at 0 for text that is not a number, so a GST percentage is
            // demanded only when the combo is visible and empty and the fee parses to a non-zero
            // value.
            double.TryParse(txtCancellationFee.Text, out cnclnval);
            if (cmbGSTPercent.Visible && cmbGSTPercent.Text.Length == 0 && cnclnval != 0)
            {
                MessageBox.Show("Please select GST percentage.", M_CONST_MSG, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                cmbGSTPercent.Focus();
                return false;
            }
            return true;
        }
        catch
        {
            throw;
        }
    }
}
}
