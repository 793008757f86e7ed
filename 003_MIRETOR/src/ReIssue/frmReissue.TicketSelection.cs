/*
 * Drives the ticket-selection step of the reissue form. Picking a ticket in cmbTicket first shows
 * the ticket image from a *TE host command so the user can confirm the coupon status. BindSegment
 * then loads passengers, itinerary and ticket details through clsFP, fills the ticket grid and the
 * original form-of-payment fields, and calls ValidateAndDisplayFareGrid to choose between full and
 * partial reissue and build the FQ grid. Helpers set up the manual fare and tax grids, load stored
 * credit cards for the PCC, and validate the remarks and email fields. State passes between
 * methods through form fields such as objlstPNRPax, lstPNRSegment, lstPNRTicket, mPNRTicket and
 * mstrReIssueType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using MIRETOR;


namespace ReIssue
{
    public partial class frmReissue : Form
    {
        /// <summary>
        /// Builds the manual fare grid with one row per OPEN coupon segment and fills the manual
        /// tax grid with 20 labelled rows. Column positions come from clsCommon.EnmgrdManualFare,
        /// so changing that enum changes which grid column each value lands in. objPNRTicket is
        /// only read for PNRAllSegmentList, which is stored in a local.
        /// </summary>
        private void InitializeManualFareGrids(PNRTicket objPNRTicket, List<PNRSegment> lstPNRSegment)
        {
            try
            {
                // The data source is detached first so the column count can be set on the next
                // line; the grid does not allow a column count change while it is data-bound.
                grdManualFare.DataSource = null;
                grdManualFare.ColumnCount = Convert.ToInt16(clsCommon.EnmgrdManualFare.totalCols);
                grdManualFare.ReadOnly = false;
                grdManualFare.AutoGenerateColumns = false;
                grdManualFare.Columns[0].HeaderText = "";
                grdManualFare.Columns[0].Width = 60;

                // Each column index is looked up from the enum, and that column is then given its
                // header, width and, for Segment and SegNo, a DataPropertyName.
                int i = Convert.ToInt16(clsCommon.EnmgrdManualFare.Segment);
                grdManualFare.Columns[i].HeaderText = "Segment";
                grdManualFare.Columns[i].DataPropertyName = "SegmentLine";
                grdManualFare.Columns[i].ReadOnly = true;
                grdManualFare.Columns[i].Width = 230;

                i = Convert.ToInt16(clsCommon.EnmgrdManualFare.Farebasis);
                grdManualFare.Columns[i].HeaderText = "Farebasis/TD";
                grdManualFare.Columns[i].Width = 90;

                i = Convert.ToInt16(clsCommon.EnmgrdManualFare.NVB);
                grdManualFare.Columns[i].HeaderText = "NVB(ddmmmyy)";
                grdManualFare.Columns[i].Width = 90;

                i = Convert.ToInt16(clsCommon.EnmgrdManualFare.NVA);
                grdManualFare.Columns[i].HeaderText = "NVA(ddmmmyy)";
                grdManualFare.Columns[i].Width = 90;

                i = Convert.ToInt16(clsCommon.EnmgrdManualFare.BG);
                grdManualFare.Columns[i].HeaderText = "BG";
                grdManualFare.Columns[i].Width = 40;

                grdManualFare.Columns[Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo)].HeaderText = "SegNo";

                i = Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo);
                grdManualFare.Columns[i].HeaderText = "SegmentNo";
                grdManualFare.Columns[i].Width = 70; grdManualFare.Columns[i].Visible = true;
                grdManualFare.Columns[i].DataPropertyName = "SegmentNumber";
                // The grid is still empty at this point, so this sort only sets the sort column;
                // the sort at the end of the method orders the rows that are added below.
                grdManualFare.Sort(grdManualFare.Columns[i], ListSortDirection.Ascending);

                List<PNRSegment> lstAllPNRSegment = new List<PNRSegment>();
                PNRSegment objallPNRSegment = new PNRSegment();
                lstAllPNRSegment = objPNRTicket.PNRAllSegmentList;
                PNRSegment objPNRSegment = new PNRSegment();
                int introw = 0;
                string strsegNumber = string.Empty;

                int Reissue_SegNo = Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo);
                int Reissue_Segment = Convert.ToInt16(clsCommon.EnmgrdManualFare.Segment);

                grdManualFare.Rows.Clear();
                grdManualFare.DataSource = null;
                // Only segments whose Coupon is exactly "OPEN" get a row; segments with any other
                // coupon status are left out of manual fare entry.
                List<PNRSegment> lstPNROPENSegment = lstPNRSegment.FindAll(itnSegment => itnSegment.Coupon == "OPEN");
                for (int q = 0; q < lstPNROPENSegment.Count; q++)
                {
                    objPNRSegment = lstPNROPENSegment[q];
                    introw = grdManualFare.Rows.Add();
                    strsegNumber = Convert.ToString(objPNRSegment.SegmentNumber);
                    // The segment number is stored as text, so the final ascending sort compares
                    // strings, and for example "10" sorts before "2".
                    grdManualFare.Rows[introw].Cells[Reissue_SegNo].Value = strsegNumber;
                    // The row label joins departure, arrival, flight date, carrier with flight
                    // number, and class, so a flight XX 123 in class Y from AAA to BBB reads "AAA
                    // / BBB / <date> / XX 123/ Y".
                    grdManualFare.Rows[introw].Cells[Reissue_Segment].Value = objPNRSegment.DepartureAirport.ToString() + " / " + objPNRSegment.ArrivalAirport.ToString() + " / " + objPNRSegment.FlightDate.ToString() + " / " + objPNRSegment.Flight.ToString() + " " + objPNRSegment.FlightNumber.ToString() + "/ " + objPNRSegment.SegmentClass.ToString();
                }
                // q runs from 1 to 20, giving rows "Tax 1" to "Tax 20"; row q-1 is the row that
                // was just added, and its label cell is coloured.
                for (int q = 1; q < 21; q++)
                {
                    grdManualTax.Rows.Add("Tax " + q.ToString());
                    grdManualTax.EditMode = DataGridViewEditMode.EditOnKeystroke;
                    grdManualTax.Rows[(q - 1)].Cells[0].Style.BackColor = Color.SandyBrown;
                    grdManualTax.Rows[(q - 1)].Cells[0].Style.ForeColor = Color.White;
                    grdManualTax.Rows[(q)].Cells[1].ReadOnly = false;
                }
                // Re-sorts by segment number now that the rows exist.
                grdManualFare.Sort(grdManualFare.Columns[Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo)], ListSortDirection.Ascending);
            }
            catch
            {
                throw;
            }
        }



        /// <summary>
        /// Writes 1-based serial numbers into the row headers and sets each row to 25 pixels high.
        /// For example, the third row gets "3  " with two trailing spaces.
        /// </summary>
        private void LoadSerial(DataGridView grid)
        {
            try
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    grid.Rows[row.Index].HeaderCell.Value = String.Format("{0}  ", row.Index + 1).ToString();
                    row.Height = 25;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the stored credit cards for the current PCC into lstCreditCard and into the FOP
        /// and EMD card combos. BindSegment later reads lstCreditCard to match the card on the
        /// original ticket. When no cards are returned, the card combos are hidden and their
        /// existing items are left in place.
        /// </summary>
        private void loadCCDetails()
        {
            try
            {
                string pcc = clsFP.GetPCC();
                lstCreditCard = clsCommon.GetCardDetails(pcc);

                if (lstCreditCard.Count > 0)
                {
                    CreditCard obcard = new CreditCard();
                    string code = string.Empty;

                    cmbFop1CreditCard.Items.Clear();
                    cmbEMDCreditCard.Items.Clear();

                    for (int i = 0; i < lstCreditCard.Count; i++)
                    {
                        obcard = lstCreditCard[i];
                        ComboboxItem item = new ComboboxItem();
                        // The display text is the bank name plus CCVNumber left-padded with '*' to
                        // 16 characters, so a CCVNumber of "1234" appears as twelve asterisks
                        // followed by 1234.
                        item.Text = obcard.BankName + " - " + obcard.CCVNumber.PadLeft(16, '*');
                        item.Value = obcard.CCID;
                        cmbFop1CreditCard.Items.Add(item);
                        // The same ComboboxItem instance is added to both combos.
                        cmbEMDCreditCard.Items.Add(item);
                    }
                    // The blank entry is inserted after the loop, so index 0 means no card chosen
                    // and lstCreditCard[i] appears at combo index i+1.
                    cmbFop1CreditCard.Items.Insert(0, "");
                    cmbEMDCreditCard.Items.Insert(0, "");
                    this.lblCCCode.Text = "Credit Card";
                    this.lblCardNo.Visible = false;
                    this.lblCardExp.Visible = false;
                    this.cmbFop1CreditCard.Visible = true;
                    // cmbCreditCard2 is shown and hidden together with the other combos but is not
                    // filled here.
                    this.cmbCreditCard2.Visible = true;
                    this.cmbEMDCreditCard.Visible = true;
                    this.lblEmdCCCode.Text = "Credit Card";
                    this.lblEMDCardNo.Visible = false;
                    this.lblEMDCardExp.Visible = false;
                    this.lblEMDCardCVV.Visible = false;
                }
                else
                {
                    this.cmbFop1CreditCard.Visible = false;
                    this.cmbCreditCard2.Visible = false;
                    this.cmbEMDCreditCard.Visible = false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs when a ticket is chosen. It asks the user to confirm the coupon status shown by the
        /// host, then binds the ticket through BindSegment and writes a snapshot of the FQ grid and
        /// pricing options to the secure log.
        /// </summary>
        private void cmbTicket_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string ticketno = string.Empty;
                // Combo items hold the ticket number before the first '~', and the placeholder
                // item holds "Please select Ticket Number".
                string[] selText = cmbTicket.GetItemText(cmbTicket.SelectedItem).Split('~');
                ticketno = selText[0].ToString();
                if (ticketno.ToString().Contains('-'))
                {
                    // Keeps the text before the first hyphen, so "1234567890123-24" becomes
                    // "1234567890123" for the *TE command.
                    ticketno = ticketno.Substring(0, ticketno.IndexOf('-'));
                }
                if (!ticketno.ToString().Contains("Please select Ticket Number"))
                {
                    // This inner catch swallows any failure of the host command or the dialog, so
                    // binding still goes ahead without the confirmation.
                    try
                    {
                        string strTicketNo = ticketno;
                        string strCmd = "*TE/" + strTicketNo;
                        // The host reply uses '@' as its line separator, and each '@' is turned
                        // into a new line for the message box.
                        string s1 = "Note:- Please Check the Ticket Coupon status" + Environment.NewLine + Environment.NewLine +
                        clsFP.SendCommandAndGetResult(strCmd).Replace("@", Environment.NewLine);
                        DialogResult dialogResult = MessageBox.Show(s1 + "Have you Verified the Coupon status?", "Ticket Image", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                        clsFP.FPCommandLog("\nHave You Verified the Coupon status? " + dialogResult);
                        // Answering No sets the selection back to the placeholder, which raises
                        // this handler again on the placeholder path, and the return skips binding
                        // the rejected ticket.
                        if (dialogResult == DialogResult.No)
                        {
                            cmbTicket.SelectedIndex = 0;
                            return;
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception)
            {
                throw;
            }
            try
            {

                // A ticket number supplied in mCommandArgTicketNo takes precedence over the combo
                // selection.
                if (mCommandArgTicketNo.Length > 0)
                {
                    BindSegment(mCommandArgTicketNo);
                }
                else
                {
                    string[] selText = cmbTicket.GetItemText(cmbTicket.SelectedItem).Split('~');
                    if (!selText[0].Contains("Please select Ticket Number"))
                    {
                        // The first '~' part is passed here as it stands, including any hyphen
                        // suffix that was removed only for the *TE command.
                        BindSegment(selText[0]);
                        try
                        {

                            string strFareBasis = string.Empty;
                            string strSegment = string.Empty;
                            StringBuilder strinput = new StringBuilder();
                            strinput.Append(Environment.NewLine);
                            strinput.AppendLine("****************** 1st Screen Old Value******************" + Environment.NewLine);
                            // Builds a log block listing the SegmentNo and Segment cell values of
                            // each FQ grid row, followed by the current fare type, account code
                            // and option check boxes.
                            foreach (DataGridViewRow row in grdFQ.Rows)
                            {
                                foreach (DataGridViewCell cell in row.Cells)
                                {
                                    if (cell.Value != null)
                                    {
                                        if (cell.OwningColumn.Name == "SegmentNo")
                                        {
                                            strFareBasis = cell.Value.ToString();
                                            strinput.Append(strFareBasis + "      ");
                                        }
                                        if (cell.OwningColumn.Name == "Segment")
                                        {
                                            strSegment = cell.Value.ToString();
                                            strinput.Append(strSegment + Environment.NewLine);
                                        }
                                    }
                                }
                            }
                            strinput.Append(Environment.NewLine);

                            strinput.Append("fare type                                    " + cmbFareType.SelectedText + Environment.NewLine);
                            strinput.Append("Account code                                 " + txtAccountCode.Text + Environment.NewLine);
                            strinput.Append("Preview FQ command                           " + chkCmdPreview.CheckState.ToString() + Environment.NewLine);
                            strinput.Append("Use PTC Only                                 " + chkUsePTCOnly.Checked.ToString() + Environment.NewLine);
                            strinput.Append("PCC Age                                      " + txtAge.Text.Trim() + Environment.NewLine);
                            strinput.AppendLine("**********************************************************************");
                            clsCommon.Securelog(strinput.ToString());
                        }
                        catch (Exception)
                        {
                            // A failure while building the log only writes an error-log line and
                            // does not stop the selection.
                            clsCommon.ErrLog("Exception during erroe log frmReissue-1150");
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Errors from BindSegment are shown to the user here instead of being rethrown.
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Hides the wait label that BindSegment shows, including after BindSegment returns
                // early.
                lblWait.Visible = false;
            }
        }

        /// <summary>
        /// Loads and displays one ticket. Passengers and itinerary are fetched once and cached in
        /// form fields. It then fetches the ticket details, checks that the ticket's passenger name
        /// matches a PNR passenger, and fills the ticket grid, account code and original FOP. It
        /// returns early on a placeholder selection, no passengers, no ticket, a name mismatch or a
        /// failed fare-grid validation.
        /// </summary>
        private void BindSegment(string ticketNo = "")
        {
            try
            {

                lblWait.Visible = true;
                string basefare = string.Empty;
                if (ticketNo == "")
                {
                    // When no ticket number is passed, index 0 (placeholder) or -1 (nothing
                    // selected) ends the method without loading anything.
                    if (cmbTicket.SelectedIndex == 0 || cmbTicket.SelectedIndex == -1) return;
                    string[] selText = cmbTicket.GetItemText(cmbTicket.SelectedItem).Split('~');
                    ticketNo = selText[0];
                    // _objGDSReissue.TicketNumber is set only on this combo path and not when a
                    // ticket number is passed in.
                    _objGDSReissue.TicketNumber = ticketNo;
                }

                if (objlstPNRPax == null || objlstPNRPax.Count == 0)
                {
                    // Passengers are loaded only while the cached list is null or empty, so
                    // choosing another ticket reuses the first list.
                    objlstPNRPax = clsFP.GetPax(TE);
                    if (objlstPNRPax.Count == 0)
                    {
                        MessageBox.Show("No PAX exists", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (lstPNRSegment.Count == 0)
                {
                    // The itinerary and its history are reloaded only while lstPNRSegment is
                    // empty, so this field must be non-null before the first call.
                    lstPNRSegment = clsFP.GetAllItinerary(TE);
                    lstPNRHistoricalSegment = clsFP.GetItineraryHistory(TE);
                }

                // If any passenger is an infant (any case), the ETS inputs are disabled. Otherwise
                // only chkETS is re-enabled, and the ETS text boxes keep their current state.
                PNRPax PNREtsPax = objlstPNRPax.Where(x => x.PaxType.ToUpper() == "INFANT").FirstOrDefault();
                if (PNREtsPax != null)
                {
                    txtETSCallCharges.Enabled = false;
                    txtETSReferences.Enabled = false;
                    txtETSCallCharges.BackColor = SystemColors.ScrollBar;
                    txtETSReferences.BackColor = SystemColors.ScrollBar;
                    chkETS.Enabled = false;
                }
                else
                {
                    chkETS.Enabled = true;
                }

                // Builds the ticket records from passengers, historical and current segments; when
                // nothing comes back, the method stops without a message.
                lstPNRTicket = clsFP.GetTicketDetails(objlstPNRPax, lstPNRHistoricalSegment, lstPNRSegment, ticketNo, TE);
                if (lstPNRTicket == null || lstPNRTicket.Count == 0)
                {
                    return;
                }

                // Matching first tries an exact comparison with the upper-cased ticket name.
                PNRPax objflown = objlstPNRPax.Where(x => x.PaxName == lstPNRTicket[0].PaxName.ToUpper()).FirstOrDefault();
                if (objflown == null)
                {
                    int paxLength = lstPNRTicket[0].PaxName.ToUpper().Length;
                    // The fallback compares the ticket name with the same-length prefix of each
                    // PNR name padded to 40 characters, so a ticket name "SMITH/J" matches a PNR
                    // name "SMITH/JOHN MR".
                    objflown = objlstPNRPax.Where(x => x.PaxName.PadRight(40, ' ').Substring(0, (paxLength)) == lstPNRTicket[0].PaxName.ToUpper()).FirstOrDefault();
                    if (objflown == null)
                    {
                        MessageBox.Show("Name mismatch.", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                basefare = lstPNRTicket[0].BaseFare;
                string paxname = lstPNRTicket[0].PaxName;
                txtTicketNo.Text = mticketno + "~" + paxname;
                // BT and BULK base fares share the BT label, and IT gets its own label; other
                // values leave the group as it was.
                if (basefare == "BT" || basefare == "BULK")
                {
                    grpITBT.Visible = true;
                    lblITBTBaseFare.Text = "BT Base Fare";
                }
                else if (basefare == "IT")
                {
                    lblITBTBaseFare.Text = "IT Base Fare";
                    grpITBT.Visible = true;
                }

                bool blnIsHFFExist = false;
                string tktFareFileNo = string.Empty;
                string farebldCmd = string.Empty;
                // GetFopHFF is first called with "HFF". If it does not set the flag, it is called
                // again with "FF" plus the ticket's fare-filed number, and the fare-build command
                // returned with that number is stored on the first ticket.
                clsFP.GetFopHFF(lstPNRTicket, "HFF", ref blnIsHFFExist);
                if (!blnIsHFFExist)
                {
                    if (lstPNRTicket.Count > 0)
                    {
                        tktFareFileNo = clsFP.GetTicketFarefiledNo(lstPNRTicket[0].TicketNumber, ref farebldCmd, TE);
                        clsFP.GetFopHFF(lstPNRTicket, "FF" + tktFareFileNo, ref blnIsHFFExist);
                        lstPNRTicket[0].FareBuildType = farebldCmd;
                    }
                }

                List<PNRSegment> lstTicketSegment = lstPNRTicket[0].PNRSegmentList;

                // The ticket grid's columns are set up before binding, and the cell writes below
                // address columns by clsCommon.ReissuegrdTkt positions in row 0.
                intializeTktDetailGrid();
                grdTktDetails.DataSource = lstPNRTicket;

                mPNRTicket = lstPNRTicket[0];
                // Any error while writing booking date, PNR or plating carrier is ignored, and
                // binding continues.
                try
                {
                    grdTktDetails[(int)clsCommon.ReissuegrdTkt.BookingDate, 0].Value = BookingDate;
                    grdTktDetails[(int)clsCommon.ReissuegrdTkt.PNR, 0].Value = mGalPNR;
                    grdTktDetails[(int)clsCommon.ReissuegrdTkt.PlattingCarrier, 0].Value = mPNRTicket.PlattingCarrier;
                }
                catch { }
                txtOriginalFOP.Text = lstPNRTicket[0].FOP;
                // The "/BFMU" suffix is removed from the ticket's account code before it is shown.
                txtAccountCode.Text = lstPNRTicket[0].AccountCode.Replace("/BFMU", "");

                // If no account code is present, the ticket number starts with "098" and the fare
                // basis is one of the eight listed codes, the account code "AIBESS" is filled in.
                if (txtAccountCode.Text.ToString() == "" && ticketNo.ToString().StartsWith("098") && (lstPNRTicket[0].FareBasis.ToString() == "M3MSS4" || lstPNRTicket[0].FareBasis == "M6MSS8" || lstPNRTicket[0].FareBasis == "D3MSS4" || lstPNRTicket[0].FareBasis == "D6MSS8" || lstPNRTicket[0].FareBasis == "M6MSS4" || lstPNRTicket[0].FareBasis == "M12MSS8" || lstPNRTicket[0].FareBasis == "D6MSS4" || lstPNRTicket[0].FareBasis == "D12MSS8"))
                {
                    txtAccountCode.Text = "AIBESS";
                }
                if (txtAccountCode.Text.Length > 0)
                {
                    // Any account code, whether read from the ticket or filled in above, selects
                    // fare type index 3.
                    cmbFareType.SelectedIndex = 3;
                }

                // When the ticket fails reissue validation, Next is disabled and the payment
                // fields below are not touched.
                if (!ValidateAndDisplayFareGrid())
                {
                    btnTktNext.Enabled = false;
                    return;
                }

                chkgrdFQ.Visible = true;
                // Masking is switched off first so a non-card FOP shows in plain text; it is
                // switched on again only when a stored card is matched.
                txtOrgFopCardNo.UseSystemPasswordChar = false;
                txtOrgFopCCCode.UseSystemPasswordChar = false;
                string strCreditCard = string.Empty;
                // Padding to 64 characters keeps the Substring calls below in range. A card FOP is
                // taken to be longer than 16 characters after trimming, with two letters first and
                // either digits in positions 13 to 16 or ten X characters in positions 2 to 11.
                string ccno = txtOriginalFOP.Text.PadRight(64, ' ');
                if (ccno.Trim().Length > 16 && clsCommon.IsAlpha(ccno.Substring(0, 2))
                    && (clsCommon.IsNumaric(ccno.Substring(13, 4)) || ccno.Substring(2, 10) == "XXXXXXXXXX"))
                {
                    txtOriginalFOP.Text = "CARD";
                    grpOCardDetail.Enabled = true;
                    strCreditCard = lstPNRTicket[0].CardNumber;
                    if (lstCreditCard != null)
                    {
                        // Stored cards are matched on CCVNumber equal to the last four characters
                        // of the ticket's card number, and the first match is used.
                        List<CreditCard> ob = lstCreditCard.FindAll(objCC => objCC.CCVNumber == strCreditCard.Substring(strCreditCard.Length - 4));
                        if (ob.Count > 0)
                        {
                            CreditCard obcard = ob[0];
                            // The stored card number is decrypted with the key from SetKey before
                            // it is shown, masked.
                            txtOrgFopCardNo.Text = SSTCryptographer.Decrypt(obcard.CCNumber, SetKey());
                            txtOrgFopCCCode.Text = obcard.CCType;
                            // CCExp is read as two month digits followed by two year digits, so
                            // "0527" becomes the text "20-05-27" before Convert.ToDateTime parses
                            // it.
                            dtpOrgFopExp.Value = Convert.ToDateTime("20-" + obcard.CCExp.Substring(0, 2) + "-" + obcard.CCExp.Substring(2, 2));
                            dtpOrgFopExp.Checked = true;
                            txtOrgFopCardNo.UseSystemPasswordChar = true;
                            txtOrgFopCCCode.UseSystemPasswordChar = true;
                            txtOrgCCExp.UseSystemPasswordChar = true;
                            txtOriginalFOP.Visible = true;
                            // The expiry text box shows the picker's date as MMyy and is locked
                            // along with the other card fields.
                            txtOrgCCExp.Text = Convert.ToDateTime(dtpOrgFopExp.Value).ToString("MMyy");
                            txtOrgCCExp.Enabled = false;
                            txtOrgCCExp.BackColor = Color.LightGray;

                            txtOrgFopCCCode.Enabled = false;
                            txtOriginalFOP.Enabled = false;
                            txtOrgFopCardNo.Enabled = false;
                        }
                    }
                }
                else
                {
                    // For a non-card FOP, the original FOP text is restored and the card detail
                    // group is disabled.
                    txtOriginalFOP.Text = lstPNRTicket[0].FOP;
                    grpOCardDetail.Enabled = false;
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Supplies the key string that BindSegment passes to SSTCryptographer.Decrypt.
        /// </summary>
        private string SetKey()
        {
            try
            {
                return "ENCRYPTION_KEY_PLACEHOLDER";
            }
            catch
            { throw; }
        }

        /// <summary>
        /// Clicking the combo does nothing here; ticket loading happens in
        /// cmbTicket_SelectedIndexChanged.
        /// </summary>
        private void cmbTicket_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks the remarks fields in a fixed order and stops at the first failure, focusing that
        /// control and showing a message. The three fares, the reason code, order-by and the first
        /// itinerary and invoice emails are required. Every non-empty email box among the four
        /// itinerary and four invoice boxes must then pass ValidateEmail.
        /// </summary>
        bool validateRemarks()
        {
            try
            {
                int index = this.cmbReasonCode.SelectedIndex;
                if (this.txtRemHighestfare.Text.Trim() == "")
                {
                    this.txtRemHighestfare.Focus();
                    MessageBox.Show("Please Enter Highest fare", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (this.txtRemLowestFare.Text.Trim() == "")
                {
                    this.txtRemLowestFare.Focus();
                    MessageBox.Show("Please Enter Lowest fare", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (this.txtRemNormalFare.Text.Trim() == "")
                {
                    this.txtRemNormalFare.Focus();
                    MessageBox.Show("Please Enter Normal fare", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                // A SelectedIndex of -1 means no reason code is chosen.
                if (index < 0)
                {
                    this.cmbReasonCode.Focus();
                    MessageBox.Show("Please Select Reason Code", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (this.txtOrderBy.Text.Trim() == "")
                {
                    this.txtOrderBy.Focus();
                    MessageBox.Show("Please Enter Order By", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                // Only the first itinerary and first invoice emails are required; boxes 2 to 4 are
                // checked only when filled.
                if (this.txtItineraryEmail1.Text.Trim() == "")
                {
                    this.txtItineraryEmail1.Focus();
                    MessageBox.Show("Please Enter Itinerary Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (txtInvoiceEmail1.Text.Trim() == "")
                {
                    this.txtInvoiceEmail1.Focus();
                    MessageBox.Show("Please Enter Invoice Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                // Format checks run only after all presence checks have passed, so an empty
                // required field is reported before a badly formed email.
                bool isEmail;
                if (txtItineraryEmail1.Text.Trim() != "")
                {
                    isEmail = ValidateEmail(txtItineraryEmail1.Text.Trim());
                    if (isEmail == false)
                    {
                        this.txtItineraryEmail1.Focus();
                        MessageBox.Show("Please Enter Valid Itinerary Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (txtItineraryEmail2.Text.Trim() != "")
                {
                    isEmail = ValidateEmail(txtItineraryEmail2.Text.Trim());
                    if (isEmail == false)
                    {
                        this.txtItineraryEmail2.Focus();
                        MessageBox.Show("Please Enter Valid Itinerary Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (txtItineraryEmail3.Text.Trim() != "")
                {
                    isEmail = ValidateEmail(txtItineraryEmail3.Text.Trim());
                    if (isEmail == false)
                    {
                        this.txtItineraryEmail3.Focus();
                        MessageBox.Show("Please Enter Valid Itinerary Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (txtItineraryEmail4.Text.Trim() != "")
                {
                    isEmail = ValidateEmail(txtItineraryEmail4.Text.Trim());
                    if (isEmail == false)
                    {
                        this.txtItineraryEmail4.Focus();
                        MessageBox.Show("Please Enter Valid Itinerary Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (txtInvoiceEmail1.Text.Trim() != "")
                {
                    isEmail = ValidateEmail(txtInvoiceEmail1.Text.Trim());
                    if (isEmail == false)
                    {
                        this.txtInvoiceEmail1.Focus();
                        MessageBox.Show("Please Enter Valid Invoice Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (txtInvoiceEmail2.Text.Trim() != "")
                {
                    isEmail = ValidateEmail(txtInvoiceEmail2.Text.Trim());
                    if (isEmail == false)
                    {
                        this.txtInvoiceEmail2.Focus();
                        MessageBox.Show("Please Enter Valid Invoice Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (txtInvoiceEmail3.Text.Trim() != "")
                {
                    isEmail = ValidateEmail(txtInvoiceEmail3.Text.Trim());
                    if (isEmail == false)
                    {
                        this.txtInvoiceEmail3.Focus();
                        MessageBox.Show("Please Enter Valid Invoice Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (txtInvoiceEmail4.Text.Trim() != "")
                {
                    isEmail = ValidateEmail(txtInvoiceEmail4.Text.Trim());
                    if (isEmail == false)
                    {
                        this.txtInvoiceEmail4.Focus();
                        MessageBox.Show("Please Enter Valid Invoice Email", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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

        public bool ValidateEmail(string email)
        {
            try
            {
                bool isValidEmail = System.Text.RegularExpressions.Regex.IsMatch(email,
                   @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z"
               , System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                return isValidEmail;
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// Checks the coupon statuses in the first ticket's Segment text to decide whether it can
        /// be reissued and whether the reissue is partial. It then sets the form title, enables
        /// Next and Add Segment, and builds the FQ grid. It returns false after showing a message
        /// when the ticket is rejected.
        /// </summary>
        private bool ValidateAndDisplayFareGrid()
        {
            try
            {
                PNRTicket objselPNRTicket = new PNRTicket();
                string tktSegment = string.Empty;
                string tmpSegment = string.Empty;
                string ssrCode = string.Empty;
                objselPNRTicket = lstPNRTicket[0];
                // mPaxNo keeps the selected ticket's passenger number for the steps that follow.
                mPaxNo = objselPNRTicket.PaxNo;

                tktSegment = objselPNRTicket.Segment;
                bool latestDB = clsCommon.glbIsARPTAllowed;

                // Splits the segment text on '\n' and skips the last piece, so text ending in a
                // newline loses only the empty part after it.
                string[] result = tktSegment.ToString().Split(new string[] { "\n" }, StringSplitOptions.None);
                for (int t = 0; t < result.Length - 1; t++)
                {
                    // The first four characters of each trimmed line are read as the coupon
                    // status.
                    tmpSegment = result[t].Trim().Substring(0, 4);
                    // ARPT coupons are rejected unless clsCommon.glbIsARPTAllowed is set.
                    if (tmpSegment == "ARPT" && latestDB == false)
                    {
                        MessageBox.Show("Selected Ticket Number is not valid for reissue", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    else
                    {
                        // This test looks at the whole segment text, so one OPEN or ARPT coupon
                        // anywhere lets every line pass.
                        if (!tktSegment.Contains("OPEN") && !tktSegment.Contains("ARPT"))
                        {
                            MessageBox.Show("Selected Ticket Number is not valid for reissue", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // For the three listed sign-ons the message is still shown, but
                            // validation continues instead of returning false.
                            if (clsCommon.glbSignOn != "N000001" && clsCommon.glbSignOn != "N000002" && clsCommon.glbSignOn != "N000003")
                            {
                                return false;
                            }
                        }
                    }

                    // Any USED or LFTD coupon marks the reissue as partial. This method never sets
                    // another value, so any value other than "Partial Reissue" gives the Full
                    // Reissue title.
                    if (tmpSegment == "USED" || tmpSegment == "LFTD")
                    {
                        mstrReIssueType = "Partial Reissue";
                    }
                }
                if (mstrReIssueType == "Partial Reissue")
                {
                    this.Text = mstrfrmText + "(Partial Reissue)";
                }
                else
                {
                    this.Text = mstrfrmText + "(Full Reissue)";
                }

                btnTktNext.Enabled = true;
                btnAddSegment.Enabled = true;
                // The FQ grid is built from the same first ticket that was validated above.
                InitializeFQGrids(objselPNRTicket);
                return true;
            }
            catch (Exception)
            { throw; }
        }
    }
}
