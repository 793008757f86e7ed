/*
 * Drives the Next button of the reissue form: the value of mTktTypeSelected picks one step, and
 * that step checks the screen, sends host commands through clsFP, writes the entered values to
 * clsCommon.Securelog and swaps tab pages with AddTicketTab and RemoveTicketTab. The steps pass
 * results on through form fields such as mFareFiled, mPNRTicket, mChgFee, mLastFareFileNo and
 * _objGDSReissue, so a later step relies on what an earlier one stored there. Any exception from a
 * step is shown and logged, and the finally block hides the wait label and re-enables the fare
 * panel. MaskCardNoForLog hides all but the last four card digits in these logs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using MIRETOR;
namespace ReIssue
{
    public partial class frmReissue : Form
    {
        //----------------------------------------
        private void btnTktNext_Click(object sender, EventArgs e)
        {
            // Set only when the user declines the airline policy prompt in the ticket step. It is
            // read after the finally block, so the refresh click runs once the wait label is
            // hidden and the fare panel is enabled again.
            bool changeScreen = false;
            try
            {
            // The account code is demanded only when all three tests hold: the box is empty, the
            // ticket number starts with "098", and the first ticket's fare basis is one of the
            // eight codes listed. The return sits inside the try, so the finally block still runs
            // and sets pnlFQ enabled even though nothing disabled it yet.
            if (txtAccountCode.Text.ToString() == "" && mPNRTicket.TicketNumber.ToString().StartsWith("098") && ((lstPNRTicket[0].FareBasis.ToString() == "M3MSS4" || lstPNRTicket[0].FareBasis == "M6MSS8" || lstPNRTicket[0].FareBasis == "D3MSS4" || lstPNRTicket[0].FareBasis == "M6MSS4" || lstPNRTicket[0].FareBasis == "M12MSS8" || lstPNRTicket[0].FareBasis == "D6MSS4" || lstPNRTicket[0].FareBasis == "M3MSS2" || lstPNRTicket[0].FareBasis == "D12MSS8")))
            {
                MessageBox.Show("Account code is Mandatory field");
                
                return;
            }

            // Filled by AddRemoveTaxes in the change fee step and handed on to AddChangeFee, so
            // both work from the same count of taxes.
            int taxCount = 0;
            // Set from UpdateReIssueTMUCopy in the ticket modifiers step; its text decides whether
            // the additional collection tab is opened or the ticket is reissued at once.
            string remark = string.Empty;
                
            // Shown before any host traffic; the finally block hides it again on every exit, early
            // returns included.
            lblWait.Visible = true;

            // First step: a fare is built, previewed or read from a given filed fare number, and
            // the flow moves on to the change fee, manual fare or fare preview tab.
            if (mTktTypeSelected == "Tickets" || mTktTypeSelected == "Fare Preview")
            {
                // Only the ticket screen writes this snapshot; a fare preview click skips it. A
                // failure while writing it is logged with a fixed text and does not stop the step.
                if (mTktTypeSelected != "Fare Preview")
                {
                    try
                    {  
                        StringBuilder str = new StringBuilder();
                        string foldType = string.Empty;
                        string foldSeg = string.Empty;
                        str.Append(Environment.NewLine);
                        str.Append("****************** 1st Screen New Value ******************" + Environment.NewLine);
                        str.Append(Environment.NewLine);
                        // Each grid row gives one log line: the SegmentNo value, eleven spaces,
                        // then the Segment value and a line break. The inner loop stops at the
                        // first empty cell of a row, so cells after it in that row are not logged.
                        foreach (DataGridViewRow row in grdFQ.Rows)
                        {
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if (cell.Value != null)
                                {
                                    if (cell.OwningColumn.Name == "SegmentNo")
                                    {
                                        foldType = cell.Value.ToString();
                                        str.Append(foldType + "           ");
                                    }
                                    if (cell.OwningColumn.Name == "Segment")
                                    {
                                        foldSeg = cell.Value.ToString();
                                        str.Append(foldSeg + Environment.NewLine);
                                    }
                                }
                                else { break; }
                            }
                        }
                        // The screen options are written after the segment lines so the log shows
                        // which fare type, account code and passenger type settings went with
                        // those segments.
                        str.Append("fare type                                                 " + cmbFareType.SelectedItem + Environment.NewLine);
                        str.Append("Account code                                               " + txtAccountCode.Text + Environment.NewLine);
                        str.Append("Preview FQ command                                         " + chkCmdPreview.CheckState.ToString() + Environment.NewLine);
                        str.Append("Use PTC Only                                               " + chkUsePTCOnly.Checked.ToString() + Environment.NewLine);
                        str.Append("Use PTC Only                                               " + cmbPTC.SelectedItem + Environment.NewLine);
                        str.Append("PTC Age                                                    " + txtAge.Text.Trim() + Environment.NewLine);
                        str.AppendLine("**********************************************************************");
                        clsCommon.Securelog(str.ToString());
                    }
                    catch (Exception )
                    {
                        clsCommon.ErrLog("exception during log writing :frmReissue-7659"); 
                    }
                }
                // The fare panel is locked while the step runs; the finally block unlocks it
                // whatever the outcome.
                chkAddoffPoint.Checked = false; 
                pnlFQ.Enabled = false;

                string signon = "";
                string country = "";
                string city = "";
                clsFP fp = new clsFP();
                // GetSignOnAndCity fills the three strings by reference; only city is used below,
                // as the emulated PCC both in the log line and in the PCC comparison.
                fp.GetSignOnAndCity(ref signon, ref country, ref city);
                clsFP.FPCommandLog("Existing PCC " + city);
                if (mPNRTicket.GalileoPNR != "")
                {
                    // A match is accepted with or without a leading "0" on the emulated PCC, so
                    // city "X1Y" matches ticket PCC "0X1Y". On a mismatch the user may go on;
                    // choosing No ends the click before anything is changed on the host.
                    if (city != mPNRTicket.TicketPCC && "0" + city != mPNRTicket.TicketPCC) //Ticketing PCC not match with emulated PCC
                    {
                        if (MessageBox.Show("Ticketing PCC -" + mPNRTicket.TicketPCC + " is not matching with "
                          + "Emulated PCC-" + city + ". Do you want to continue?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                }
                else
                {
                    // With no Galileo PNR the ticket PCC is parsed as a whole number; TryParse
                    // leaves a at 0 for text that is not a number, so the notice about another GDS
                    // appears only for a numeric, non-zero PCC.
                    string x = mPNRTicket.TicketPCC;
                    int a = 0;
                    Int32.TryParse(x, out a);
                    if (mPNRTicket.GalileoPNR == "" && a != 0)
                    {
                        MessageBox.Show("Ticket to be reissued in same IATA and ensure "
                                + "all the details are correctly updated as the ticket was issued on other GDS."
                                , constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                if (chkUsePTCOnly.Checked)
                {
                    // ValidatePTC decides alone whether the step may go on; on false the click
                    // ends with no message from this method.
                    bool validatePTC = ValidatePTC();
                    if (!validatePTC)
                        return;
                }
                
                // Setting PaxNo
                if (mPaxNo == null)
                {
                    #region Pax Number

                    // The box is placed at screen position 100,100 and returns an empty string
                    // when cancelled.
                    string inputStr = Microsoft.VisualBasic.Interaction.InputBox("Please Enter Pax number", "Input Box", "", 100, 100);


                    // A cancelled box or input that is not a number is not stored, so the box
                    // is asked again on the next click.
                    if (inputStr == "") return;
                    if (!clsCommon.IsNumaric(inputStr))
                    {
                        MessageBox.Show("Please Enter valid Passenger Number", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Kept on the form so later clicks skip the prompt; the name check below reads
                    // it as a 1-based passenger index.
                    mPaxNo = inputStr;
                    #endregion
                }
                // For the Post Issuance Facilitator application, cancel segment is switched on
                // before the ticket count rule below, which may change it again.
                if (MIRETOR.clsCommon.GlbStrApp == "Post Issuance Facilitator")
                { chkCancelSegment.Checked = true; }
                // validate name is of divide pnr
                if (objlstPNRPax.Count > 0)
                {
                    if (mPaxNo != "0")
                    {
                        // mPaxNo is 1-based and indexes objlstPNRPax, so "3" reads the third
                        // passenger. "0" skips the name check.
                        if (objlstPNRPax[Convert.ToInt32(mPaxNo) - 1].PaxName.ToUpper() != lstPNRTicket[0].PaxName.ToUpper())
                        {
                            // When the full names differ, the PNR name is padded to 40 characters
                            // and cut to the ticket name's length, so the ticket name only has to
                            // be a leading part of it. Example: PNR name "ABC/DEF MR" and ticket
                            // name "ABC/DEF" (7 characters) compare "ABC/DEF" with "ABC/DEF" and
                            // pass.
                            var pname = lstPNRTicket[0].PaxName.ToUpper().Length;
                            if (objlstPNRPax[Convert.ToInt32(mPaxNo) - 1].PaxName.ToUpper().PadRight(40, ' ').Substring(0, pname) != lstPNRTicket[0].PaxName.ToUpper())
                            {
                                MessageBox.Show("Name Mismatch", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }
                }

                // With more than one ticket number, an adult ticket turns cancel segment on and
                // leaves it editable. For any other passenger type, an infant anywhere in the PNR
                // turns it off and locks it; with no infant the checkbox keeps its state.
                if (tktno != null)
                {
                    if (tktno.Length > 1)
                    {
                        if (mPNRTicket.PaxType.ToUpper() == "ADULT" || mPNRTicket.PaxType.ToUpper() == "ADT")
                        {
                            chkCancelSegment.Checked = true;
                            chkCancelSegment.Enabled = true;
                        }
                        else
                        {

                            PNRPax objPax = objlstPNRPax.Where(x => x.PaxType.ToUpper() == "INFANT").FirstOrDefault();
                            if (objPax != null && objPax.PaxType.ToUpper() == "INFANT")
                            {
                                chkCancelSegment.Checked = false;
                                chkCancelSegment.Enabled = false;
                            }

                        }
                    }
                }

                // The ticket picker is locked once the step starts so the selected ticket cannot
                // change under the fare data built from it.
                cmbTicket.Enabled = false;
                btnAddTicket.Enabled = false;
                // Preview Fare building
                if (chkCmdPreview.Checked)
                {
                    // An empty command leaves the tabs as they are, but the preview grid is still
                    // logged and the click still ends here. On success the checkbox is cleared, so
                    // the next click does not build the preview again.
                    string FQ = BuildFQCommand();
                    if (FQ.Length > 0)
                    {
                        AddTicketTab(tbFarePreview);
                        RemoveTicketTab(TbTicket);
                        intializeFarePreviewGrid(FQ);
                        chkCmdPreview.Checked = false;

                    }
                    try
                    {

                        string foldCMD = string.Empty;
                        StringBuilder str2 = new StringBuilder();
                        str2.Append("****************** Farepreview old******************" + Environment.NewLine);
                        // Only cells of the FareCommand column are written, each followed by
                        // spaces and a line break, in grid order.
                        foreach (DataGridViewRow row in grdFarePreview.Rows)
                        {
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if (cell.Value != null)
                                {

                                    if (cell.OwningColumn.Name == "FareCommand")
                                    {
                                        foldCMD = cell.Value.ToString();
                                        str2.Append(foldCMD + "           ");
                                        str2.Append(Environment.NewLine);
                                    }
                                }
                            }

                        }
                        str2.AppendLine("**********************************************************************");
                        clsCommon.Securelog(str2.ToString());
                    }
                    catch (Exception)
                    {
                        clsCommon.ErrLog("exception in logwriting frmReissue-7814");
                    }
                    return;
                }
                else if (chkBuildManualFare.Checked || chkInvChanges.Checked)
                {
                    string strMessae = "";
                    // The click ends on a failed check; validateBuildFQCmd alone decides whether
                    // the manual or involuntary build may start.
                    bool isValid = validateBuildFQCmd(out strMessae);
                    if (!Convert.ToBoolean(isValid))
                    {
                        return;
                    }
                    // The manual fare grids are cleared and set up again before they are filled,
                    // so values from an earlier attempt do not remain.
                    resetManualFareGrid();
                    InitializeManualFareGrids(false);
                    if (chkInvChanges.Checked)
                    {
                        // For involuntary changes the user must confirm the disclaimer. That
                        // confirmation is written to the PNR as a remark before R.MIRETOR is sent, so
                        // the choice is recorded in the reservation as well as in the local log.
                        fillManualFareGrids(lstPNRTicket[0], lstPNRSegment); // Fare basis will not get fill for INV changes
                       
                        // Only No ends the click; Yes falls through to the log line and the host
                        // remarks.
                        switch ((MessageBox.Show("Manual fare build/Involuntary changes are at user's discretion.\nUser is expected to ensure the correctness of values.\n\nClick Yes to proceed or No to exit.", constmsg,MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)))
                        {

                            case DialogResult.No:
                                {
                                    return;
                                }

                        }
                        clsCommon.Securelog("Manual fare build/Involuntary changes are at user's discretion.User is expected to ensure the correctness of values:: User select YES");

                        var strcom = clsFP.SendCommandAndGetResult("NP.H***User accepted to proceed with manual fare build/involuntary changes***");
                        var response = clsFP.SendCommandAndGetResult("R.MIRETOR");

                    }
                    else
                    {
                        // For a manual fare build the filed fare is passed in as well, so the
                        // grids are filled from it; the involuntary path above passes only the
                        // ticket and segments.
                        fillManualFareGrids(lstPNRTicket[0], lstPNRSegment, mFareFiled);
                    }
                    // The click ends once the manual fare tab is in front; the change fee and
                    // ticket tabs are taken away so the user goes through the manual fare screen.
                    AddTicketTab(tbManualFare);
                    RemoveTicketTab(TbChangeFee);
                    RemoveTicketTab(TbTicket);
                    chkBuildManualFare.Checked = false;
                    return;
                }

                if (mPNRTicket.IsExchange)
                {
                    // A tag of "NE" on the tax grid marks that no preserved taxes were found for
                    // the original ticket; other code on the form reads this tag.
                    GetPreSavedTaxes(); // Get Original Ticket Preserved taxes from table
                    if (mlstOrgTktTax.Count == 0)
                        grdAddRemoveTaxes.Tag = "NE";  // # No Emulate
                    else
                        grdAddRemoveTaxes.Tag = "";
                    grdAddRemoveTaxes.ReadOnly = false;



                    try
                    {
                        string foldCMD = string.Empty;
                        StringBuilder str2 = new StringBuilder();
                        str2.Append("****************** Farepreview new******************" + Environment.NewLine);
                        // Each row is read until its first cell whose text is "False", and only
                        // FareCommand values are written. Any exception inside ends this logging
                        // with the fixed ErrLog text and the step goes on.
                        foreach (DataGridViewRow row in grdFarePreview.Rows)
                        {
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if (Convert.ToString(cell.Value.ToString()) == "False")
                                {
                                    break;
                                }
                                if (cell.OwningColumn.Name == "FareCommand")
                                {
                                    foldCMD = cell.Value.ToString();
                                    str2.Append(foldCMD + "           ");
                                    str2.Append(Environment.NewLine);
                                }
                            }

                        }
                        str2.AppendLine("**********************************************************************");
                        clsCommon.Securelog(str2.ToString());
                    }
                    catch (Exception) 
                    {
                        clsCommon.ErrLog("exception during log write frmReissue-7892"); 
                    }

                }

                bool result = false;
                // An empty fare number means a new fare is built on the host; a number typed by
                // the user selects an existing filed fare instead and skips the build.
                string FNo = txtFareNo.Text.Trim();
                if (FNo.Length == 0)
                {
                    // Segment terminal details are read into lstPNRSegment before the fare is
                    // built, so the build works with data from the host.
                    clsFP.GetSegmentTerminalDetail(TE, lstPNRSegment);
                    // The ticket screen files a fare with BuildFQFare; the fare preview screen
                    // uses BuildFQPreviewFare and then logs the preview grid.
                    if (mTktTypeSelected == "Tickets")
                        result = BuildFQFare();
                    else
                    {
                        result = BuildFQPreviewFare();

                        try
                        {

                            string foldCMD = string.Empty;
                            StringBuilder str2 = new StringBuilder();
                            str2.Append("****************** Farepreview new******************" + Environment.NewLine);
                            foreach (DataGridViewRow row in grdFarePreview.Rows)
                            {
                                foreach (DataGridViewCell cell in row.Cells)
                                {
                                    if (Convert.ToString(cell.Value.ToString()) == "False")
                                    {
                                        break;
                                    }
                                    if (cell.OwningColumn.Name == "FareCommand")
                                    {
                                        foldCMD = cell.Value.ToString();
                                        str2.Append(foldCMD + "           ");
                                        str2.Append(Environment.NewLine);
                                    }
                                }

                            }
                            str2.AppendLine("**********************************************************************");
                            clsCommon.Securelog(str2.ToString());
                        }
                        catch (Exception)
                        { clsCommon.ErrLog("exception during log write frmReissue-7892"); }
                    }
                    if (result)
                    {
                        // The newest filed fare number on the host is taken as the one just built;
                        // showFareDetails loads it into mFareFiled and returns false to stop the
                        // step.
                        mLastFareFileNo = clsFP.GetLastFarefiledNo(TE);
                        bool isValidFare = showFareDetails(mLastFareFileNo, "", null);
                        if (!isValidFare) return;

                        // AirLineCode
                        if (mFareFiled.PlattingCarrier == null)
                        {
                            // The plating carrier is needed for the change fee lookup that
                            // follows, so the step stops without it.
                            MessageBox.Show("Unable To Find Platting Carrier..", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        string countryCode = clsCommon.glbCountryCode;

                        // Change fee rules are looked up by country and plating carrier. Only the
                        // first row is used; with no rows mChgFee keeps whatever it held before,
                        // and the three collection radio buttons are cleared at the end of the
                        // click.
                        mlstChangeFee = mIReissuedb.GetChangeFeeDetails(countryCode, mFareFiled.PlattingCarrier);
                        if (mlstChangeFee.Count > 0) mChgFee = mlstChangeFee[0];
                        clsFP.FPCommandLog(mChgFee.AirlineCode + "~" + mChgFee.ChangeFeeType + "~" + mChgFee.TaxCode + "~" + mChgFee.RFIC + "~" + mChgFee.RFISC + "~");

                        // The tax and fare grid is reset before the change fee and taxes are
                        // written into it.
                        InitializeFareGrid();  // reset grid
                        bool blnjourneycompleted = false;
                        // For a partial reissue each fare quote segment number is found in
                        // lstPNRSegment, then matched in the ticket's full segment list by
                        // departure, arrival, flight and flight date, and its coupon status is
                        // copied onto the lstPNRSegment entry. Example: fare segments "2" and "3"
                        // where segment 3's coupon is "LFTD" set blnjourneycompleted to true.
                        if (mstrReIssueType == "Partial Reissue")
                        {
                            // Invalid if user has travelled the selected sectors.
                            List<PNRSegment> selectedsegmnet = lstPNRTicket[0].PNRAllSegmentList; //all pnr segments
                            var fqSegments = mFareFiled.FareSegments; //selected sector segment numbers
                            PNRSegment pnrfilterSeg = null;
                            if (fqSegments != null)
                            {
                                for (int i = 0; i < fqSegments.Count; i++)
                                {
                                    var lstSegment = lstPNRSegment.FindAll(t => t.SegmentNumber == Convert.ToInt16(fqSegments[i]));
                                    if (lstSegment.Count > 0)
                                    {
                                        // filtering data from selected pnr segment which matching with the fare quote segment
                                        pnrfilterSeg = lstSegment[0];
                                        var lstSelSegment = selectedsegmnet.FindAll(t => t.DepartureAirport == pnrfilterSeg.DepartureAirport && t.ArrivalAirport == pnrfilterSeg.ArrivalAirport && t.Flight == pnrfilterSeg.Flight && t.FlightDate == pnrfilterSeg.FlightDate);
                                        if (lstSelSegment.Count>0)
                                        {
                                            pnrfilterSeg.Coupon = lstSelSegment[0].Coupon;
                                            if (pnrfilterSeg.Coupon == "USED" || pnrfilterSeg.Coupon == "LFTD")
                                                blnjourneycompleted = true;
                                        }
                                    }
                                }
                            }
                        }
                        // With a used or lifted sector in the fare, the change fee tab and the
                        // policy prompt are skipped. Choosing No only marks changeScreen; the rest
                        // of this step still runs and the refresh happens after the finally block.
                        if (mTktTypeSelected != "FQ" && !blnjourneycompleted)
                        {
                            AddTicketTab(TbChangeFee);
                            RemoveTicketTab(TbTicket);
                            RemoveTicketTab(tbFarePreview);

                            if (MessageBox.Show("Amendments in fare/tax/penalty because of the ongoing Covid-19 situation require user involvement pertaining to individual airline requirements. Click on Yes to accept the policies as stated by the airline and No to exit.", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                clsCommon.Securelog("User click No for- Amendments in fare/tax/penalty because of the ongoing Covid-19 situation require user involvement pertaining to individual airline requirements.");
                                clsFP.FPCommandLog("User click NO for- Amendments in fare/tax/penalty because of the ongoing Covid-19 situation require user involvement pertaining to individual airline requirements.");
                                changeScreen = true;
                            }
                            else
                            {
                                clsCommon.Securelog("User click YES for- Amendments in fare/tax/penalty because of the ongoing Covid-19 situation require user involvement pertaining to individual airline requirements.");
                                clsFP.FPCommandLog("User click YES for- Amendments in fare/tax/penalty because of the ongoing Covid-19 situation require user involvement pertaining to individual airline requirements.");
                            }
                        }

                        // The totals are computed only after SettingChangefee has filled in the
                        // change fee values.
                        SettingChangefee();// change fee set just before tax addition
                        CalculateTotalTax();
                        try
                        {

                            StringBuilder str2 = new StringBuilder();
                            str2.Append(Environment.NewLine);
                            str2.Append("************************fare old************************" + Environment.NewLine);
                            // Each row logs its first non-empty cell, padded with spaces to 70
                            // characters, then the value of cell 3; the two GST rows take the text
                            // of their combo box instead of cell 3. Example: a 9-character label
                            // gets 61 spaces. The break after the first non-empty cell keeps it to
                            // one line per row.
                            foreach (DataGridViewRow row in grdTaxFare.Rows)
                            {
                                for (int i = 0; i < row.Cells.Count; i++)
                                {
                                    var diff = 0;
                                    if (row.Cells[i].Value != null)
                                    {
                                        if (row.Cells[i].Value.ToString() == "GST On Change Fee (%)")
                                        {
                                            diff = 70 - row.Cells[i].Value.ToString().Length;

                                            var servicvetax = cmbServiceTax.Text.ToString();
                                            str2.Append(row.Cells[i].Value);
                                            str2.Append(' ', diff);
                                            str2.Append(servicvetax + Environment.NewLine);
                                        }
                                        else if (row.Cells[i].Value.ToString() == "GST On No-Show (%)")
                                        {
                                            diff = 70 - row.Cells[i].Value.ToString().Length;
                                            var GSTonNOShow = cmbGSTonNOShow.Text.ToString();
                                            str2.Append(row.Cells[i].Value);
                                            str2.Append(' ', diff);
                                            str2.Append(GSTonNOShow + Environment.NewLine);
                                        }
                                        else
                                        {
                                            diff = 70 - row.Cells[i].Value.ToString().Length;
                                            str2.Append(row.Cells[i].Value);
                                            str2.Append(' ', diff);
                                            str2.Append(row.Cells[3].Value + Environment.NewLine);
                                        }

                                        break;
                                    }
                                }
                            }
                            str2.Append("************************tax************************" + Environment.NewLine);
                            // For each tax row the first non-empty cell is written, then cells 2,
                            // 3 and 4, separated by thirteen spaces.
                            foreach (DataGridViewRow row in grdAddRemoveTaxes.Rows)
                            {
                                for (int i = 0; i < row.Cells.Count; i++)
                                {
                                    if (row.Cells[i].Value != null)
                                    {
                                        str2.Append(row.Cells[i].Value + "             " + row.Cells[2].Value + "             "
                                            + row.Cells[3].Value + "             " + row.Cells[4].Value + Environment.NewLine);

                                        break;
                                    }
                                }
                            }
                            str2.AppendLine(Environment.NewLine);
                            // The three collection method radio buttons are written last so the
                            // log shows which way the change fee was to be collected.
                            str2.Append("EMD=                           " + rdoEMD.Checked.ToString() + Environment.NewLine);
                            str2.Append("Q Surcharge=                   " + rdoQSurcharges.Checked.ToString() + Environment.NewLine);
                            str2.Append("Tax=                           " + rdoTax.Checked.ToString() + Environment.NewLine);
                            str2.AppendLine("**********************************************************************");
                            clsCommon.Securelog(str2.ToString());
                        }
                        catch (Exception ex)
                        {
                            clsCommon.ErrLog(ex);
                        }



                    }
                    else { return; }
                } // if F No
                else
                {   // Specified PNR 
                    // A user-given fare number is used as it stands; showFareDetails reads that
                    // fare and returns false if it cannot be used.
                    mLastFareFileNo = FNo;

                    if (showFareDetails(mLastFareFileNo, "", null))
                    {
                        // The change segments are built from the fare's segment numbers; numbers
                        // with no matching PNR segment are left out. The change fee step later
                        // turns these segments into the itinerary of the reissue request.
                        List<PNRSegment> selectedsegmnet = new List<PNRSegment>();
                        PNRSegment selSeg = null;
                        for (int i = 0; i < mFareFiled.FareSegments.Count; i++)
                        {
                            selSeg = lstPNRSegment.Find(s => s.SegmentNumber == Convert.ToInt16(mFareFiled.FareSegments[i]));
                            if (selSeg != null)
                                selectedsegmnet.Add(selSeg);
                        }
                        mPNRTicket.ChangeSegments = selectedsegmnet;

                        // GetChangeFee returns host text; only a text containing "CHANGES NOT
                        // PERMITTED" stops the step, any other text is not acted on here.
                        string strErr = GetChangeFee();
                        if (strErr.Contains("CHANGES NOT PERMITTED"))
                        {
                            MessageBox.Show(strErr, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // AirLineCode
                        mlstChangeFee = mIReissuedb.GetChangeFeeDetails(MIRETOR.clsCommon.glbCountryCode, mFareFiled.PlattingCarrier);
                        if (mlstChangeFee.Count > 0) mChgFee = mlstChangeFee[0];

                        InitializeFareGrid();

                        // Unlike the build path, this one moves to the change fee tab with no
                        // policy prompt.
                        AddTicketTab(TbChangeFee);
                        RemoveTicketTab(TbTicket);
                    }
                    else { return; }
                }
                // The fare file number is stored for both paths once showFareDetails has read the
                // fare.
                mFareFiled.FareFiledNo = mLastFareFileNo;
                // fillChangeFeeMode runs for both fare paths, after the fare number is stored.
                fillChangeFeeMode();
                // The used sector check is repeated here so it covers the user-given fare number
                // as well; on the build path it has already run once.
                if (mstrReIssueType == "Partial Reissue") // check whether travelled sectors are there or not in fare quote.
                {
                    bool blnjourneycompleted = false;
                    List<PNRSegment> selectedsegmnet = lstPNRTicket[0].PNRAllSegmentList; //all pnr segments
                    var fqSegments = mFareFiled.FareSegments; //selected sector segment numbers
                    PNRSegment pnrfilterSeg = null;
                    if (fqSegments != null)
                    {
                        for (int i = 0; i < fqSegments.Count; i++)
                        {
                            var lstSegment = lstPNRSegment.FindAll(t => t.SegmentNumber == Convert.ToInt16(fqSegments[i]));
                            if (lstSegment.Count > 0)
                            {
                                // filtering data from selected pnr segment which matching with the fare quote segment
                                pnrfilterSeg = lstSegment[0];
                                var lstSelSegment = selectedsegmnet.FindAll(t => t.DepartureAirport == pnrfilterSeg.DepartureAirport && t.ArrivalAirport == pnrfilterSeg.ArrivalAirport && t.Flight == pnrfilterSeg.Flight && t.FlightDate == pnrfilterSeg.FlightDate);
                                if (lstSelSegment.Count > 0)
                                {
                                    pnrfilterSeg.Coupon = lstSelSegment[0].Coupon;
                                    if (pnrfilterSeg.Coupon == "USED" || pnrfilterSeg.Coupon == "LFTD")
                                        blnjourneycompleted = true;
                                }

                            }
                        }
                    }
                    // A used or lifted sector in the fare sends the user to manual fare instead of
                    // the change fee, after the same disclaimer as involuntary changes. No ends
                    // the click before the tabs change.
                    if (blnjourneycompleted)
                    {
                        resetManualFareGrid();
                        resetManualFareControls();
                        InitializeManualFareGrids(false);
                        switch (MessageBox.Show("Manual fare build/Involuntary changes are at user's discretion.\nUser is expected to ensure the correctness of values.\n\nClick Yes to proceed or No to exit.", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                        {
                            case DialogResult.No:
                                {
                                    return;
                                }
                        }


                        fillManualFareGrids(lstPNRTicket[0], lstPNRSegment, mFareFiled);
                        // The manual tax grid is unbound after filling, so it starts empty.
                        grdManualTax.DataSource = null;
                        AddTicketTab(tbManualFare);
                        RemoveTicketTab(TbChangeFee);
                        RemoveTicketTab(TbTicket);
                    }
                }
                // The ticket picker and add button are locked again for both fare paths.
                cmbTicket.Enabled = false;
                btnAddTicket.Enabled = false;
            }
            else if (mTktTypeSelected == "Manual Fare")
            {
                // A fare filed earlier is cancelled with "FX" and its number before the manual
                // fare is built, so the host does not keep both.
                if (mFareFiled.FareFiledNo != null)
                {
                    clsFP.SendCommandAndGetResult("FX" + mFareFiled.FareFiledNo);
                }
                List<Tax> manualTaxes = new List<Tax>();
                // BuildManualFare fills manualTaxes; on success the fare is marked with the
                // command text MANUALFARE, the tax grid is tagged "NE", and the newest filed fare
                // is read together with those manual taxes.
                if (BuildManualFare(manualTaxes))
                {
                    mFareFiled.FQCommand = "MANUALFARE";
                    grdAddRemoveTaxes.Tag = "NE";
                    mLastFareFileNo = clsFP.GetLastFarefiledNo(TE);
                    showFareDetails(mLastFareFileNo, mTktTypeSelected, manualTaxes);
                    // The change fee is asked from the host only when showFareDetails left no
                    // amount; a text with "CHANGES NOT PERMITTED" stops the step.
                    if (string.IsNullOrEmpty(mFareFiled.changeFeeAmount))
                    {
                        string strErr = GetChangeFee();
                        if (strErr.Contains("CHANGES NOT PERMITTED"))
                        {
                            MessageBox.Show(strErr, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    mlstChangeFee = mIReissuedb.GetChangeFeeDetails(MIRETOR.clsCommon.glbCountryCode, mFareFiled.PlattingCarrier);
                    if (mlstChangeFee.Count > 0) mChgFee = mlstChangeFee[0];
                    // Then the same change fee setup as in the ticket step runs, and the manual
                    // fare tab gives way to the change fee tab.
                    fillChangeFeeMode();
                    InitializeFareGrid();
                    AddTicketTab(TbChangeFee);
                    RemoveTicketTab(tbManualFare);
                }
            }
            else if (mTktTypeSelected == "FQ")
            {
                // At least one of the two fare quotes must be ticked. The other box's Tag names
                // the fare to cancel: with box 1 ticked, the fare in box 2's Tag is cancelled, and
                // with both ticked box 2's fare is cancelled as well.
                if (!chkSelectFQ1.Checked && !chkSelectFQ2.Checked)
                {
                    MessageBox.Show("Please Select FQ", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                string fareToCancel = string.Empty;
                if (chkSelectFQ1.Checked)
                    fareToCancel = Convert.ToString(chkSelectFQ2.Tag);
                else
                    fareToCancel = Convert.ToString(chkSelectFQ1.Tag);
                clsFP.SendCommandAndGetResult("FX" + fareToCancel);
                // After the cancel, the newest filed fare number on the host is the one kept.
                mLastFareFileNo = clsFP.GetLastFarefiledNo(TE);
                AddTicketTab(TbChangeFee);
                RemoveTicketTab(tbFQ);
            }
            else if (mTktTypeSelected == "Change Fee")
            {
                    // Change fee step: the grids are logged, then host fares, collection method,
                    // taxes and remarks are set, and the itinerary for the reissue request is
                    // built.
                    try
                    {
                        StringBuilder str2 = new StringBuilder();
                        str2.Append("************************fare new************************" + Environment.NewLine);
                        foreach (DataGridViewRow row in grdTaxFare.Rows)
                        {
                            for (int i = 0; i < row.Cells.Count; i++)
                            {
                                var padding = 0;
                                if (row.Cells[i].Value != null)
                                {
                                    if (row.Cells[i].Value.ToString() == "GST On Change Fee (%)")
                                    {
                                        padding = 70 - row.Cells[i].Value.ToString().Length;

                                        var servicvetax = cmbServiceTax.Text.ToString();
                                        str2.Append(row.Cells[i].Value);
                                        str2.Append(' ', padding);
                                        str2.Append(servicvetax + Environment.NewLine);
                                    }
                                    else if (row.Cells[i].Value.ToString() == "GST On No-Show (%)")
                                    {
                                        padding = 70 - row.Cells[i].Value.ToString().Length;
                                        var GSTonNOShow = cmbGSTonNOShow.Text.ToString();
                                        str2.Append(row.Cells[i].Value);
                                        str2.Append(' ', padding);
                                        str2.Append(GSTonNOShow + Environment.NewLine);
                                    }
                                    else
                                    {
                                        padding = 70 - row.Cells[i].Value.ToString().Length;
                                        str2.Append(row.Cells[i].Value);
                                        str2.Append(' ', padding);
                                        str2.Append(row.Cells[3].Value + Environment.NewLine);
                                    }

                                    break;
                                }
                            }
                        }
                        str2.Append("************************tax************************" + Environment.NewLine);
                        foreach (DataGridViewRow row in grdAddRemoveTaxes.Rows)
                        {
                            for (int i = 0; i < row.Cells.Count; i++)
                            {
                                if (row.Cells[i].Value != null)
                                {
                                    str2.Append(row.Cells[i].Value + "             " + row.Cells[2].Value + "             "
                                        + row.Cells[3].Value + "             " + row.Cells[4].Value + Environment.NewLine);
                                    break;
                                }
                            }
                        }
                        str2.Append("EMD                      " + rdoEMD.Checked.ToString() + Environment.NewLine);
                        str2.Append("Q Surcharge              " + rdoQSurcharges.Checked.ToString() + Environment.NewLine);
                        str2.Append("Tax                      " + rdoTax.Checked.ToString() + Environment.NewLine);
                        // With no tax codes loaded the combo becomes a plain text box so a code
                        // can be typed; otherwise only listed codes can be picked. Both branches
                        // log the text.
                        if (cmbChangeFeeTaxCode.Items.Count == 0)
                        {
                            cmbChangeFeeTaxCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
                            str2.Append("change fee tax-          " + cmbChangeFeeTaxCode.Text);
                        }
                        else
                        {
                            cmbChangeFeeTaxCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                            str2.Append("change fee tax-          " + cmbChangeFeeTaxCode.Text);
                        }
                        str2.Append(Environment.NewLine);
                        str2.Append("Cancle segment checkbox=          " + chkCancelSegment.Checked.ToString());
                        str2.AppendLine(Environment.NewLine);
                        str2.AppendLine("**********************************************************************");
                        clsCommon.Securelog(str2.ToString());
                    }
                    catch (Exception)
                    {

                    }
                    string firstDepartureAirport = mPNRTicket.FirstDepartureAirport;
                    // When IsFirstDepartureAirportExist is true for the first departure airport, a
                    // cabin class must be chosen; index 0 counts as none chosen.
                    if (IsFirstDepartureAirportExist(firstDepartureAirport))
                    {
                        if (!(cmbClass.SelectedIndex > 0))
                        {
                            MessageBox.Show("Please Select Cabin Class for N7 Tax.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            cmbClass.Focus();
                            return;
                        }
                    }
                    // A number in the fare field box is cancelled first. Any reply without
                    // "SPECIFIED FILED FARES CANCELLED" is shown with "@" removed and stops the
                    // step with the cancel group visible; on success the box is cleared and the
                    // group hidden.
                    string cmd1 = txtFareFieldNo.Text.Trim();
                    if (cmd1 != "")
                    {


                        string cancelfare = MIRETOR.clsFP.SendCommandAndGetResult("FX" + cmd1);
                        if (!cancelfare.Contains("SPECIFIED FILED FARES CANCELLED"))
                        {
                            grpCancelFareField.Visible = true;
                            MessageBox.Show(cancelfare.Replace("@", ""), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            txtFareFieldNo.Focus();
                            return;
                        }
                        if (cancelfare.Contains("SPECIFIED FILED FARES CANCELLED"))
                        {
                            MessageBox.Show(cancelfare.Replace("@", ""), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            grpCancelFareField.Visible = false;
                            txtFareFieldNo.Text = "";
                        }
                    }
                    // Without a retrieved PNR nothing further is sent to the host.
                    if (mPNR == "")
                    {
                        MessageBox.Show("Retrieve PNR and Refresh Screen.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // The method must be chosen when no radio button is checked and either the
                    // change fee group is enabled or mChgFee has no change fee type. Example:
                    // group disabled and type "EMD" let the step go on with nothing checked.
                    if ((rdoEMD.Checked == false && rdoQSurcharges.Checked == false && rdoTax.Checked == false)
                        && ((grpChangeFee.Enabled == true || mChgFee.ChangeFeeType == null) || (mChgFee.ChangeFeeType == "")))
                    {
                        MessageBox.Show("Please Select Method of Collection for Change Fee.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Involuntary changes skip ValidateChangeFee.
                    if (!chkInvChanges.Checked)

                    {
                        if (!ValidateChangeFee())
                        {
                            return;
                        }
                    }

                    if (MessageBox.Show("Please verify all the details.\nClick on Yes to proceed or No to edit.", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;

                    lblNetTkt.Visible = false;
                    string oldBaseFare = null;
                    // The first three characters of BaseFare are dropped before comparing, so
                    // "INR12000" gives "12000". The amounts are compared as numbers, so old
                    // "12000.00" against new 12000 is unchanged; text that is no number counts
                    // as changed.
                    if (!string.IsNullOrWhiteSpace(mFareFiled.BaseFare) && mFareFiled.BaseFare.Length >= 3)
                    {
                        oldBaseFare = mFareFiled.BaseFare.Substring(3);
                    }
                    double newBaseFare = Convert.ToDouble(grdTaxFare.Rows[0].Cells[2].Value);
                    // Net ticket data is dropped when it exists and the fee is collected as Q
                    // surcharge, or the old base fare is missing or not a number, or it differs
                    // from the new one. The user may stop; going on calls GetNetTktData and marks
                    // the fare as updated.
                    if (mFareFiled.NetTktData && (mChgFee.ChangeFeeType == "Q SURCHARGE" || !double.TryParse(oldBaseFare, out double oldFare) || oldFare != newBaseFare))
                    {
                        if (MessageBox.Show("Net Ticket Data will be lost.\nDo you want to continue ?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                        lblNetTkt.Visible = true;
                        clsFP.GetNetTktData(mFareFiled);
                        mFareFiled.NetTktData = false;
                        mFareFiled.IsNewFareUpdated = true;
                    }
                    // The typed or chosen tax code is put into mChgFee before the taxes are built.
                    mChgFee.TaxCode = cmbChangeFeeTaxCode.Text;
                    List<Tax> lstTaxes;
                    // The three calls run in order and each stops the step on false:
                    // AddRemoveTaxes sets taxCount and builds lstTaxes, AddChangeFee uses that
                    // count and may add to the list, and CheckTaxes checks the result. Only then
                    // is "IR" sent.
                    if (!AddRemoveTaxes(ref taxCount, out lstTaxes))
                    {
                        return;
                    }
                    if (!AddChangeFee(taxCount, ref lstTaxes))
                        return;
                    if (!CheckTaxes(lstTaxes))
                        return;
                    clsFP.SendCommand("IR");

                    lblChgFeeMode.Visible = false;
                    // With cancel segment ticked the itinerary tab comes next; otherwise the
                    // ticket modifiers tab is filled by UpdateTMUScreen.
                    if (chkCancelSegment.Checked)
                    {
                        InitializeITNGrids();
                        AddTicketTab(tbCancelSeg);
                        try
                        {
                            StringBuilder str2 = new StringBuilder();
                            str2.Append("****************** 1st Screen cancel segment******************" + Environment.NewLine);
                            // Cells 3 and 5 of each itinerary row are logged as flight and flight
                            // date.
                            foreach (DataGridViewRow row in grdItinerary.Rows)
                            {

                                str2.Append("flight     " + Convert.ToString(row.Cells[3].Value));
                                str2.Append(Environment.NewLine);
                                str2.Append("Flight Date     " + Convert.ToString(row.Cells[5].Value));
                                str2.Append(Environment.NewLine);
                            }
                            str2.Append("**********************************************************************");
                            clsCommon.Securelog(str2.ToString());
                        }
                        catch (Exception)
                        {
                            clsCommon.ErrLog("exception during errorlog-frmReissue-8316"); 
                        }
                    }
                    else
                    {
                        AddTicketTab(tbTicketModifiers);
                        UpdateTMUScreen();
                        try
                        {
                            StringBuilder str2 = new StringBuilder();
                            str2.Append("****************** Ticket Modifiers screen******************");
                            str2.Append(Environment.NewLine);
                            str2.Append("Commission               " + Convert.ToString(txtCommission.Text));
                            str2.Append(Environment.NewLine);
                            str2.Append("Tour code                " + Convert.ToString(txtTourcode.Text));
                            str2.Append(Environment.NewLine);
                            str2.Append("Car Code                 " + Convert.ToString(txtCarCode.Text) + "          /ValueCode" + Convert.ToString(txtValueCode.Text));
                            str2.Append(Environment.NewLine);
                            str2.Append("Endorsegment1            " + Convert.ToString(txtEndorsement1.Text));
                            str2.Append(Environment.NewLine);
                            str2.Append("Endorsegment2            " + Convert.ToString(txtEndorsement2.Text));
                            str2.Append(Environment.NewLine);
                            str2.Append("Endorsegment3            " + Convert.ToString(txtEndorsement3.Text));
                            str2.Append(Environment.NewLine);
                            str2.AppendLine("**********************************************************************");
                            clsCommon.Securelog(str2.ToString());
                        }
                        catch (Exception)
                        {
                            // A failure while logging the modifiers is passed on to the outer
                            // catch, which shows it and ends the step before the remarks below are
                            // sent.
                            throw;
                        }
                    }

                    // The change fee row and service tax row give their Difference cells; both go
                    // into one NP.H remark with the ticket number, and the tax difference is kept
                    // on mFareFiled.
                    string diff = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    string taxdiff = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.ServiceTax)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    var remarkstring = "NP.H**ChangeFee-" + diff + " K3Tax-" + taxdiff + " for ticket no. " + mstrSelTktNo;

                    mFareFiled.GstOnChangeFee = taxdiff;

                    clsFP.SendCommand(remarkstring);
                    //K3_Diff
                    string diff2 = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    string taxdiff2 = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.GSTOnNoShow)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    var remarkstring2 = "NP.H**NoShow-" + diff2 + " K3Tax-" + taxdiff2 + " for ticket no. " + mstrSelTktNo;

                    mFareFiled.GstOnNoShow = taxdiff2;

                    clsFP.SendCommand(remarkstring2);

                    // A third remark names the collection method; for EMD the wording depends on
                    // clsCommon.glbIsReissueAllowed.
                    if (rdoEMD.Checked)
                    {
                        // Remarks differ depending on whether reissue is allowed
                        if (clsCommon.glbIsReissueAllowed)
                        {
                            remarkstring = "NP.H**Change Fee will be collected as EMD";
                        }
                        else
                        {
                            remarkstring = "NP.H**Change Fee should be collected as EMD";
                        }
                    }
                    else if (rdoQSurcharges.Checked)
                    {
                        remarkstring = "NP.H**Change Fee will be collected as Q Surcharge";
                    }
                    else if (rdoTax.Checked)
                    {
                        remarkstring = "NP.H**Change Fee will be collected as Tax";
                    }
                    clsFP.SendCommand(remarkstring);

                    RemoveTicketTab(TbChangeFee);

                    // For the log and the reissue request, diff is taken again from the New cell
                    // of the change fee row, falling back to its Difference cell when New is
                    // empty.
                    diff = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.New)].Value);
                    if (diff == "") diff = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    string orginalchangefee = mFareFiled.changeFeeCurrency + " " + mFareFiled.changeFeeAmount;
                    string ModifiedChangefee = "Original change Fee " + orginalchangefee + " Modified change fee " + mFareFiled.changeFeeCurrency + " " + diff +" AppVer "+ MIRETOR.clsCommon.glbAppVer;
                    LogChangeFee(ModifiedChangefee);
                    // Sectors marked as used are left out. Each remaining change segment becomes
                    // one AirSegment on _objGDSReissue; its fare basis comes from the segment
                    // itself or, when null, from the lstPNRSegment entry with the same number.
                    List<PNRSegment> chgSegmentlist = mPNRTicket.ChangeSegments.FindAll(t => !t.IsUsedSector);


                    for (int i = 0; i < chgSegmentlist.Count; i++)

                    {
                        // The lookup compares segment numbers as text; the first match gives the
                        // fallback fare basis.
                        List<PNRSegment> fareSegmentLst = lstPNRSegment.FindAll(seg => seg.SegmentNumber.ToString() == Convert.ToString(chgSegmentlist[i].SegmentNumber));

                        string fareBasis = string.Empty;

                        if (chgSegmentlist[i].SegmentNumber == fareSegmentLst[0].SegmentNumber)
                        {
                            fareBasis = Convert.ToString(fareSegmentLst[0].FareBasis);
                        }
                        AirSegment objAirSegment = new AirSegment();
                        objAirSegment.DepCityOrAirportCode = Convert.ToString(chgSegmentlist[i].DepartureAirport);
                        objAirSegment.ArrCityOrAirportCode = Convert.ToString(chgSegmentlist[i].ArrivalAirport);
                        // Dates are parsed and written as two-digit day, three-letter month and
                        // four-digit year; an empty or null flight date is sent as an empty
                        // string. The arrival date is tested for null only.
                        if (Convert.ToString(chgSegmentlist[i].FlightDate) == "") objAirSegment.DepDate = "";
                        else
                        {
                            DateTime FlightDate = DateTime.Parse(chgSegmentlist[i].FlightDate);
                            objAirSegment.DepDate = FlightDate.ToString("dd MMM yyyy");
                        }
                        objAirSegment.DepTime = Convert.ToString(chgSegmentlist[i].DepartureTime);


                        if (chgSegmentlist[i].ArrivalDate == null) objAirSegment.ArrDate = "";

                        else
                        {
                            DateTime ArrivalDate = DateTime.Parse(chgSegmentlist[i].ArrivalDate);

                            objAirSegment.ArrDate = ArrivalDate.ToString("dd MMM yyyy");
                        }
                        objAirSegment.ArrTime = Convert.ToString(chgSegmentlist[i].ArrivalTime);
                        objAirSegment.Airline = Convert.ToString(chgSegmentlist[i].Flight);
                        objAirSegment.FLTNumber = Convert.ToString(chgSegmentlist[i].FlightNumber);
                        objAirSegment.FareBasis = Convert.ToString(chgSegmentlist[i].FareBasis == null ? fareBasis : chgSegmentlist[i].FareBasis);
                        objAirSegment.RBD = Convert.ToString(chgSegmentlist[i].SegmentClass);
                        _objGDSReissue.AirSegments.Add(objAirSegment);
                    }
                    // CP and GSTCP are set only when the fee texts are not empty. Fare type index
                    // 3 marks a corporate fare ("C"), any other a retail one ("R"); an empty
                    // passenger type is sent as "ADT".
                    _objGDSReissue.TicketNumber = mPNRTicket.TicketNumber;
                    _objGDSReissue.GDSPnr = mGalPNR;
                    _objGDSReissue.BaseFare = mFareFiled.DiffBaseFare;
                    if (diff.Length > 0)
                        _objGDSReissue.CP = Convert.ToDouble(diff);
                    if (taxdiff.Length > 0)
                        _objGDSReissue.GSTCP = Convert.ToDouble(taxdiff);
                    _objGDSReissue.CorpOrRetail = cmbFareType.SelectedIndex == 3 ? "C" : "R";
                    _objGDSReissue.PaxType = mPNRTicket.PaxType == "" ? "ADT" : mPNRTicket.PaxType;
                    _objGDSReissue.Trip = "D";
                }
                else if (mTktTypeSelected == "Cancel Segments")
                {
                    // Only itinerary rows whose first cell reads "True" are logged. The text is
                    // written only at the end, after the segments are cancelled.
                    StringBuilder str2 = new StringBuilder();
                    str2.Append("****************** 1st Screen cancel segment after next click******************" + Environment.NewLine);
                    foreach (DataGridViewRow row in grdItinerary.Rows)
                    {
                        if (Convert.ToString(row.Cells[0].Value) == "True")
                        {
                            str2.Append("flight               " + Convert.ToString(row.Cells[3].Value));
                            str2.Append(Environment.NewLine);

                            str2.Append("Flight Date          " + Convert.ToString(row.Cells[5].Value));
                            str2.Append(Environment.NewLine);
                        }
                    }
                    StringBuilder returnSb = new StringBuilder();
                    // validatedReturnSegment fills returnSb and decides whether CancelSegment
                    // runs; on failure the step stops and this log is not written.
                    bool isValidreturn = validatedReturnSegment(returnSb);
                    if (isValidreturn)
                    {
                        CancelSegment(returnSb);
                    }
                    else
                    {
                        return;
                    }
                    AddTicketTab(tbTicketModifiers);
                    RemoveTicketTab(tbCancelSeg);
                    // The newest filed fare number is read again after the cancel and stored on
                    // mFareFiled before the modifiers screen is filled.
                    mLastFareFileNo = clsFP.GetLastFarefiledNo(TE);
                    mFareFiled.FareFiledNo = mLastFareFileNo;
                    UpdateTMUScreen();
                    str2.Append("****************** Ticket Modifiers******************");
                    str2.Append("Commission            " + Convert.ToString(txtCommission.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Tour code             " + Convert.ToString(txtTourcode.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Car Code              " + Convert.ToString(txtCarCode.Text) + "          /ValueCode" + Convert.ToString(txtValueCode.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Endorsegment1         " + Convert.ToString(txtEndorsement1.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Endorsegment2         " + Convert.ToString(txtEndorsement2.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Endorsegment3         " + Convert.ToString(txtEndorsement3.Text));
                    str2.Append(Environment.NewLine);
                    str2.AppendLine("**********************************************************************");
                    clsCommon.Securelog(str2.ToString());
                }
                else if (mTktTypeSelected == "Ticket Modifiers")
                {

                    StringBuilder str2 = new StringBuilder();
                    str2.Append("****************** Ticket Modifiers after next******************");
                    str2.Append(Environment.NewLine);
                    str2.Append("Commission               " + Convert.ToString(txtCommission.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Tour code                " + Convert.ToString(txtTourcode.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Car Code                 " + Convert.ToString(txtCarCode.Text) + "          /ValueCode" + Convert.ToString(txtValueCode.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Endorsegment1            " + Convert.ToString(txtEndorsement1.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Endorsegment2            " + Convert.ToString(txtEndorsement2.Text));
                    str2.Append(Environment.NewLine);
                    str2.Append("Endorsegment3            " + Convert.ToString(txtEndorsement3.Text));
                    str2.Append(Environment.NewLine);
                    str2.AppendLine("**********************************************************************");
                    clsCommon.Securelog(str2.ToString());
                    // For the Post Issuance Facilitator application, CASH is taken out of the
                    // first payment list when present, and invoice 1 is set to "01".
                    if (MIRETOR.clsCommon.GlbStrApp == "Post Issuance Facilitator")
                    {
                        int cashFormofPayement = cmbFop1.FindStringExact("CASH");
                        if (cashFormofPayement > -1)
                        {
                            cmbFop1.Items.RemoveAt(cashFormofPayement);

                        }
                        txtInvoice1.Text = "01";
                    }

                    // The stored card expiry text gives the month from its first two characters
                    // and the year from the rest; day "02" is added and the text is parsed with
                    // the current culture. Checking the picker keeps this from running again.
                    if (txtOrgCCExp.Text.Trim().Length > 0 && dtpOrgFopExp.Checked != true)
                    {
                        dtpOrgFopExp.Value = Convert.ToDateTime("02-" + txtOrgCCExp.Text.Substring(0, 2) + "-" + txtOrgCCExp.Text.Substring(2)); // Fop Exp Month Form
                        dtpOrgFopExp.Checked = true;
                    }
                    if (!ValidateTicketModifiers())
                    { return; }
                    if (UpdateTicketModifiers())
                    {
                        // The command text joins the application name, the Encryption of the
                        // current time and "+ER"; its reply is checked for the simultaneous change
                        // message.
                        string strSin = MIRETOR.clsCommon.ApplicationName(constmsg) + clsFP.Encryption(DateTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";
                        string CrsEmulate = clsFP.SendCommandAndGetResult(strSin);

                        // On a simultaneous change the booking is ignored with "IR" and the whole
                        // click is run again at once; this call returns after the nested one has
                        // finished.
                        if (CrsEmulate.Contains("SIMULTANEOUS CHANGES TO BOOKING FILE"))
                        {
                            clsFP.SendCommand("IR");
                            btnTktNext.PerformClick();
                            return;
                        }
                        // ER is run again before UpdateReIssueTMUCopy reads the copy and returns
                        // the remark that names the payment action.
                        clsFP.ExecuteCommand("ER");

                        if (!UpdateReIssueTMUCopy(out remark))
                        { return; }
                        mstrReIssueFop = remark;
                    }
                    else
                    {
                        return;
                    }
                    // A remark with ADD COLLECT or REFUND leads to the additional collection tab;
                    // otherwise the ticket is reissued at once with no payment data, after the
                    // remarks tab is opened for the Post Issuance Facilitator application.
                    if (remark.Contains("ADD COLLECT") || remark.Contains("REFUND"))
                    {
                        AddTicketTab(tbReIssue);
                        RemoveTicketTab(tbTicketModifiers);
                        try
                        {
                            StringBuilder str3 = new StringBuilder();
                            str3.Append("*****************Additional collection screen after next******************" + Environment.NewLine);

                            if (cmbFop1.Text.ToLower() == "card")
                            {
                                str3.Append("FOP 1 =" + cmbFop1.Text + Environment.NewLine);
                                str3.Append("Amount =" + txtFop1Cash.Text + Environment.NewLine);
                                str3.Append("Credit Card Code =" + txtFop1CardCode.Text + Environment.NewLine);
                                // Card numbers are masked and the CVV is written as stars, so
                                // neither appears in full in the log.
                                str3.Append("Card No =" + MaskCardNoForLog(txtFop1CardNo.Text) + Environment.NewLine);
                                str3.Append("Expiry =" + dtpFop1Cardexp.Value + Environment.NewLine);
                                str3.Append("CVV =***" + Environment.NewLine);
                                str3.Append("App.Code =" + txtFop1AppCode.Text + Environment.NewLine);

                            }
                            else if (cmbFop1.Text.ToLower() == "cash")
                            {
                                str3.Append("FOP 1 =" + cmbFop1.Text + Environment.NewLine);
                                str3.Append("Amount =" + txtFop1Cash.Text + Environment.NewLine);

                            }
                            else if (cmbFop1.Text.ToLower() == "invoice")
                            {
                                str3.Append("FOP 1 =" + cmbFop1.Text + Environment.NewLine);
                                str3.Append("Invoice 1 =" + txtInvoice1.Text + Environment.NewLine);
                                str3.Append("Invoice 2 =" + txtInvoice2.Text + Environment.NewLine);

                            }
                            str3.AppendLine("**********************************************************************");
                            clsCommon.Securelog(str3.ToString());
                        }

                        catch (Exception Ex)
                        {
                            MessageBox.Show(Ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            clsCommon.ErrLog(Ex.Message.ToString() + "  StackTrace " + Ex.StackTrace + " InnerException " + Ex.InnerException);
                        }
                    }
                    else
                    {
                        if (MIRETOR.clsCommon.GlbStrApp == "Post Issuance Facilitator")
                        {
                            AddTicketTab(tbRemarks);
                            RemoveTicketTab(tbTicketModifiers);
                        }
                        mstrReIssueFop = "";
                        ReissueTicket();
                    }
                }
                else if (mTktTypeSelected == "Remarks")
                {
                    // Remarks step: both checks must pass, and the remarks are written and the PNR
                    // saved before the reissue request is generated.
                    if (!validateRemarks())
                    {
                        return;
                    }
                    if (!validateUDID())
                    {
                        return;
                    }

                    UpdateGBTRemarks();

                    string CrsEmulate;
                    if (!SavePNR(true, out CrsEmulate))
                    {
                        return;
                    }
                    string xml = string.Empty;
                    // A failure in GenerateXMLSoap is shown but does not stop the step; xml then
                    // stays empty and the queue command below is not sent.
                    LogReissue();

                    try
                    {
                        xml = GenerateXMLSoap(_objGDSReissue);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }

                    // Tickets other than the current command ticket are kept. The extra exchange
                    // prompt appears only while count is 0 and there is more than one ticket
                    // number; Yes moves count to 1, selects the second ticket number and refreshes
                    // the form.
                    filterPNRTICKET = ticketNumbers.Where(x => !x.Contains(mCommandArgTicketNo)).ToList();
                    if (filterPNRTICKET.Count > 0)
                    {
                        if (count <= 1)
                        {
                            if (tktno.Length > 1)
                            {
                                if (count == 0)
                                {
                                    if (MessageBox.Show("Do you want to proceed with more exchange transactions?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        count = count + 1;
                                        cmbTicket.Visible = true;
                                        txtTicketNo.Visible = false;
                                        if (count == 1)
                                        {
                                            mCommandArgTicketNo = tktno[1];
                                        }
                                        else
                                        {
                                            mCommandArgTicketNo = "";
                                        }
                                        btnRefresh.PerformClick();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    // Only when the request generator returned "true" is the PNR queued; a reply
                    // containing "ON QUEUE-" closes the form, any other reply is shown with "@"
                    // turned into line breaks.
                    if (xml == "true")
                    {
                        string strFinal = clsFP.SendCommandAndGetRefundResult("QEB/3E3I/66*C0");

                        if (strFinal.Contains("ON QUEUE-"))
                        {
                            MessageBox.Show("Queued to Compleat", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            Close();
                        }
                        else
                        {
                            MessageBox.Show(strFinal.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else if (mTktTypeSelected == "ReIssue")
                {
                    // ReIssue step: the payment details are logged and ReissueTicket runs even if
                    // the logging failed.
                    try
                    {
                        StringBuilder str2 = new StringBuilder();
                        str2.Append("*****************Additional collection screen******************" + Environment.NewLine);
                        if (cmbFop1.Text.ToLower() == "card")
                        {
                            str2.Append("FOP 1 =" + cmbFop1.Text + Environment.NewLine);
                            str2.Append("Amount =" + txtFop1Cash.Text + Environment.NewLine);
                            str2.Append("Credit Card Code =" + txtFop1CardCode.Text + Environment.NewLine);
                            str2.Append("Card No =" + MaskCardNoForLog(txtFop1CardNo.Text) + Environment.NewLine);
                            str2.Append("Expiry =" + dtpFop1Cardexp.Value + Environment.NewLine);
                            str2.Append("CVV =***" + Environment.NewLine);
                            str2.Append("App.Code =" + txtFop1AppCode.Text + Environment.NewLine);
                        }
                        else if (cmbFop1.Text.ToLower() == "cash")
                        {
                            str2.Append("FOP 1 =" + cmbFop1.Text + Environment.NewLine);
                            str2.Append("Amount =" + txtFop1Cash.Text + Environment.NewLine);
                        }
                        else if (cmbFop1.Text.ToLower() == "invoice")
                        {
                            str2.Append("FOP 1 =" + cmbFop1.Text + Environment.NewLine);
                            str2.Append("Invoice 1 =" + txtInvoice1.Text + Environment.NewLine);
                            str2.Append("Invoice 2 =" + txtInvoice2.Text + Environment.NewLine);
                        }
                        str2.AppendLine("**********************************************************************");
                        clsCommon.Securelog(str2.ToString());
                    }
                    catch (Exception Ex)
                    {
                        MessageBox.Show(Ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        clsCommon.ErrLog(Ex.Message.ToString() + "  StackTrace " + Ex.StackTrace + " InnerException " + Ex.InnerException);
                    }
                    ReissueTicket();
                }
                else if (mTktTypeSelected == "Issue EMD")
                {
                    // Issue EMD step: the EMD payment details are logged the same way, and a
                    // successful IssueEmd refreshes the form.
                    try
                    {
                        StringBuilder str2 = new StringBuilder();
                        str2.Append("*****************Issue EMD New******************" + Environment.NewLine);
                        if (cmbEMDFop.Text.ToLower() == "card")
                        {
                            str2.Append("FOP 1                      " + cmbEMDFop.Text + Environment.NewLine);
                            str2.Append("Amount                     " + txtEMDFopCashAmt.Text + Environment.NewLine);
                            str2.Append("Credit Card Code           " + txtemdFopCardCode.Text + Environment.NewLine);
                            str2.Append("Card No                    " + MaskCardNoForLog(txtEMDFopCardNo.Text) + Environment.NewLine);
                            str2.Append("Expiry                     " + dtpEMDFopCardexp.Value + Environment.NewLine);
                            str2.Append("CVV                        ***" + Environment.NewLine);
                            str2.Append("App.Code                   " + txtEMDFopAppCode.Text + Environment.NewLine);
                        }
                        else if (cmbEMDFop.Text.ToLower() == "cash")
                        {
                            str2.Append("FOP 1                      " + cmbEMDFop.Text + Environment.NewLine);
                            str2.Append("Amount                     " + txtEMDFopCashAmt.Text + Environment.NewLine);
                        }
                        else if (cmbEMDFop.Text.ToLower() == "invoice")
                        {
                            str2.Append("FOP 1                      " + cmbEMDFop.Text + Environment.NewLine);
                            str2.Append("Invoice 1                  " + txtEMDInvoice1.Text + Environment.NewLine);
                            str2.Append("Invoice 2                  " + txtEMDInvoice2.Text + Environment.NewLine);
                        }
                        str2.Append("Endorsements               " + txtEMDEndorsements.Text + Environment.NewLine);
                        str2.Append("Commission                 " + txtEMDCommission.Text + Environment.NewLine);
                        str2.AppendLine("**********************************************************************");
                        clsCommon.Securelog(str2.ToString());
                    }
                    catch (Exception Ex)
                    {
                        MessageBox.Show(Ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        clsCommon.ErrLog(Ex.Message.ToString() + "  StackTrace " + Ex.StackTrace + " InnerException " + Ex.InnerException);
                    }
                    if (IssueEmd())
                    {
                        btnRefresh.PerformClick();
                    }
                }
                // After any step that gets this far, an empty change fee list clears all three
                // collection method radio buttons.
                if (mlstChangeFee.Count <= 0)
                {
                    rdoTax.Checked = false;
                    rdoQSurcharges.Checked = false;
                    rdoEMD.Checked = false;
                }
        }
            catch (Exception ex )
            {
                // An exception from any step ends up here and is shown and logged with stack trace
                // and inner exception; the form stays open.
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
            }
            finally
            {
                // Runs on every exit from the try, returns included.
                lblWait.Visible = false;
                pnlFQ.Enabled = true;
               
            }
            // Outside the try, so the refresh runs after cleanup and its exceptions are not caught
            // here.
            if (changeScreen)
            {
                btnRefresh.PerformClick();
            }
    
    }

        /// <summary>
        /// Keeps only the last four characters for logs: "1234567812345678" becomes twelve stars
        /// and "5678", and "123456" becomes "**3456". Null, empty or up to four characters give
        /// "****", so short input is not shown at all.
        /// </summary>
        private static string MaskCardNoForLog(string cardNo)
        {
            if (string.IsNullOrEmpty(cardNo) || cardNo.Length <= 4)
                return "****";
            return new string('*', cardNo.Length - 4) + cardNo.Substring(cardNo.Length - 4);
        }
    }
}
