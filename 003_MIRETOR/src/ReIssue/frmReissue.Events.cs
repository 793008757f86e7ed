/*
 * Event handlers and helpers of the reissue form. They refresh the ticket view, build FQ
 * fare-quote commands from fare displays, and keep the Difference column of grdTaxFare consistent.
 * That column holds row totals, N7 tax, service tax, GST on no-show and the grand total. Other
 * helpers fill card fields from a stored card and log change-fee and reissue records through
 * ProductLicensingClient. Grid edits share state through grdTaxFare, mPNRTicket, mFareFiled and
 * the Tag of the two tax combos. Order matters: GetFareGridAndSetFareGrid fills the N7 and GST
 * cells that calculateSTax and CalGSTonNOShow read, and calculateGTotal then overwrites the grand
 * total from rows labelled "Total".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.XPath;
using System.Drawing.Printing;
using System.Diagnostics;
using MIRETOR;
using MIRETOR.ProductLicensingService;
namespace ReIssue
{
    public partial class frmReissue : Form
    {
        #region events

        /// <summary>
        /// Rebuilds the ticket view: it clears the controls, reloads tickets, adds the ticket tab
        /// again and resets the selected type to "Tickets". Exceptions are logged and shown to the
        /// user, not rethrown.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                resetControls();
                loadTickets();
                AddTicketTab(TbTicket);
                // Assigning Parent moves each button into the first tab page's Controls and takes
                // it out of its previous container.
                btnTktNext.Parent = tbReIssueTicket.TabPages[0];
                btnRefresh.Parent = tbReIssueTicket.TabPages[0];
                btnClose.Parent = tbReIssueTicket.TabPages[0];
                mTktTypeSelected = "Tickets";
                // Segment rebinding for mCommandArgTicketNo and hiding the card detail group
                // happen only when the application mode string matches exactly.
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    BindSegment(mCommandArgTicketNo);
                    grpOCardDetail.Visible = false;
                }
                
            }
            catch (Exception ee)
            {
                clsCommon.ErrLog(ee.Message + "  StackTrace " + ee.StackTrace + " InnerException " + ee.InnerException);
                MessageBox.Show(ee.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Builds one FQ command per fare-basis combination. For each fare display it claims the
        /// first unchecked PNR segment leaving from that display's departure airport and collects
        /// segment numbers up to the arrival. It then asks clsFP.getFareBasis for the candidate
        /// fare bases. The per-display candidate lists are combined by CrossJoinLists, and each
        /// resulting list becomes one command. Errors are rethrown unchanged.
        /// </summary>
        private List<MIRETOR.FQCommand> GetFareCommand(List<MIRETOR.FareDspl> lstFareDspl)
        {
            try
            {

                List<List<MIRETOR.FareBasis>> lstMultiFBase = new List<List<MIRETOR.FareBasis>>();
                List<MIRETOR.FareBasis> lstFBase;
                List<MIRETOR.FQCommand> lstFQCommand = new List<MIRETOR.FQCommand>();
                MIRETOR.FQCommand FQCommandObj = new MIRETOR.FQCommand();

                string source = string.Empty;
                string Dest = string.Empty;
                for (int j = 0; j < lstFareDspl.Count; j++)
                {
                    MIRETOR.FareDspl fareD = lstFareDspl[j];
                    lstFBase = new List<MIRETOR.FareBasis>();

                    // A CmdType of "O" keeps departure-to-arrival as the city pair; any other
                    // value reverses it. The pair is passed to getFareBasis as the two codes
                    // joined, for example "DELBOM".
                    if (fareD.CmdType == "O")
                    {
                        source = fareD.Departure;
                        Dest = fareD.Arrival;
                    }
                    else
                    {
                        source = fareD.Arrival;
                        Dest = fareD.Departure;
                    }


                    List<MIRETOR.PNRSegment> lstPNRSegmentRequired;
                    // If no unchecked segment leaves from this departure airport, the list is
                    // empty and index 0 throws ArgumentOutOfRangeException, which reaches the
                    // caller.
                    lstPNRSegmentRequired = lstPNRSegment.FindAll(delegate (MIRETOR.PNRSegment PNRS) { return PNRS.DepartureAirport == fareD.Departure && PNRS.Checked != "Y"; });
                    // Marking the segment "Y" changes the shared lstPNRSegment entry. A later fare
                    // display with the same departure therefore claims the next matching segment,
                    // and the marks remain after this method returns.
                    lstPNRSegmentRequired[0].Checked = "Y";
                    // PNRSegmentID is passed as the starting point; getSegmentNo treats it as a
                    // 1-based position in lstPNRSegment.
                    List<int> lstSegmentNo = getSegmentNo(lstPNRSegment, fareD.Departure, fareD.Arrival, Convert.ToInt16(lstPNRSegmentRequired[0].PNRSegmentID));
                    lstFBase = MIRETOR.clsFP.getFareBasis(mPNRTicket, source + Dest, fareD.Airline, lstPNRSegmentRequired[0].SegmentClass, lstSegmentNo);
                    lstMultiFBase.Add(lstFBase);
                }

                StringBuilder Header = new StringBuilder();
                StringBuilder Msg = new StringBuilder();
                Header.Append("FQ");
                // With an account code the header becomes "FQ:P-<code>/S", for example
                // "FQ:P-ABC/S"; without one it is "FQS".
                if (txtAccountCode.Text.Trim().Length > 0)
                {
                    Header.Append(":P-");
                    Header.Append(txtAccountCode.Text);
                    Header.Append("/");
                }
                Header.Append("S");
                string FB = string.Empty;
                var combos = CrossJoinLists(lstMultiFBase);
                foreach (List<MIRETOR.FareBasis> fBase in combos)
                {
                    foreach (MIRETOR.FareBasis f in fBase)
                    {
                        // Every fare basis gets a leading dot, and Substring(1) below removes only
                        // the first one. Bases "Y1" and "Y2" with mPaxNo 1 give Msg ".Y1.Y2/P1"
                        // and the command "FQSY1.Y2/P1".
                        Msg.Append(".");
                        Msg.Append(f.FB);
                        // FB ends as the last fare basis of the combination, and that value is
                        // stored on the command.
                        FB = f.FB;
                    }
                    Msg.Append("/P");
                    Msg.Append(mPaxNo);

                    FQCommandObj = new MIRETOR.FQCommand();
                    FQCommandObj.GDCommand = Header.ToString() + Msg.ToString().Substring(1);
                    FQCommandObj.FareBasis = FB;
                    lstFQCommand.Add(FQCommandObj);
                    // Clearing Msg lets the builder be reused for the next combination, while
                    // Header stays the same for all of them.
                    Msg.Length = 0;
                }

                return lstFQCommand;
            }
            catch
            {
                throw;
            }



        }
        /// <summary>
        /// Collects segment numbers from position segmentId-1 onward, up to and including the first
        /// segment whose ArrivalAirport equals Dest. With segments DEL-BOM(1), BOM-DXB(2),
        /// DXB-LHR(3), segmentId 1 and Dest "DXB", the result is [1, 2]. If no segment arrives at
        /// Dest, every segment to the end of the list is included. A segmentId below 1 gives a
        /// negative index and throws.
        /// </summary>
        private List<int> getSegmentNo(List<MIRETOR.PNRSegment> lstPNRSegment, string source, string Dest, int segmentId)
        {
            try
            {
                List<int> lstSegmentNo = new List<int>();

                int segmentIndex = segmentId - 1;
                for (int i = segmentIndex; i < lstPNRSegment.Count; i++)
                {
                    MIRETOR.PNRSegment objPNRSegment = lstPNRSegment[i];
                    lstSegmentNo.Add(objPNRSegment.SegmentNumber);
                    if (objPNRSegment.ArrivalAirport == Dest)
                    {
                        break;
                    }
                }

                return lstSegmentNo;
            }
            catch
            {
                throw;
            }


        }
        /// <summary>
        /// Reacts to a finished edit in the tax/fare grid. An edit in the New column converts the
        /// value into the Difference cell. An edit in column 1 recomputes that row's difference and
        /// the Total row. An edit in the Difference cell of the Fare row accepts only 0 or the
        /// filed base-fare difference. Edits on the change-fee rows also re-enable the tax combos
        /// and recompute every subtotal. Exceptions are only logged, not shown.
        /// </summary>
        private void grdTaxFare_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column positions come from the clsCommon.TaxFare values and row positions from
                // clsCommon.TaxFarerow, so the grid layout must match those enums.
                int NCol = Convert.ToInt16(clsCommon.TaxFare.New);
                int OCol = Convert.ToInt16(clsCommon.TaxFare.Old);
                int DCol = Convert.ToInt16(clsCommon.TaxFare.Difference);

                string newPrice, OldPrice, DiffPrice;

                newPrice = Convert.ToString(grdTaxFare.Rows[e.RowIndex].Cells[NCol].Value);
                OldPrice = Convert.ToString(grdTaxFare.Rows[e.RowIndex].Cells[OCol].Value);
                DiffPrice = Convert.ToString(grdTaxFare.Rows[e.RowIndex].Cells[DCol].Value);
                // This branch handles an edit in the New column on any row except the one just
                // above TotalCFNS; that row is handled by the fee block further down.
                if (e.ColumnIndex == NCol && e.RowIndex !=
                    Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS) - 1)
                {

                    if (!clsCommon.IsNumaric(newPrice))
                    {
                        MessageBox.Show("Please Enter Numeric value", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The new price is converted with mCurrency and the old value, then rounded
                    // half away from zero, so 12.5 becomes 13 and -12.5 becomes -13.
                    double convertedPrice = MIRETOR.clsFP.ConverteToBaseFareCurrency(newPrice, mCurrency, OldPrice);
                    convertedPrice = Math.Round(convertedPrice, MidpointRounding.AwayFromZero);
                    grdTaxFare.Rows[e.RowIndex].Cells[DCol].Value =
                        convertedPrice.ToString().Replace(".0", "");
                }
                else if (e.ColumnIndex == 1)
                {
                    // A single-space cell is turned into "0" so it parses. The Total row's
                    // difference is then rebuilt from the Fare and TotalTaxes differences;
                    // newPrice and OldPrice are reused here to hold those two values.
                    grdTaxFare.Rows[e.RowIndex].Cells[DCol].Value =
                    getDiffAmount(Convert.ToDouble(OldPrice.Replace(" ", "0")), Convert.ToDouble(newPrice.Replace(" ", "0")));
                    newPrice = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.Fare)].Cells[DCol].Value);
                    OldPrice = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.TotalTaxes)].Cells[DCol].Value);
                    grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.Total)].Cells[DCol].Value
                        = Convert.ToDouble(newPrice) + Convert.ToDouble(OldPrice);

                }
                else if (e.ColumnIndex == DCol && e.RowIndex == Convert.ToInt16(clsCommon.TaxFarerow.Fare)) //user entered direct in diff text box
                {
                    // The check compares strings, so "0.0" or "00" does not equal "0". Such values
                    // get the message and are reset to "0" like any other disallowed value.
                    if (DiffPrice != "0" && DiffPrice != mFareFiled.DiffBaseFare)
                    {

                        MessageBox.Show("Base Fare difference can be only 0/" + mFareFiled.DiffBaseFare, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        DiffPrice = "0";

                        grdTaxFare.Rows[e.RowIndex].Cells[DCol].Value = DiffPrice;
                    }
                    else if (DiffPrice == mFareFiled.DiffBaseFare)
                    {
                        // Accepting the filed difference adds it to the Fare row's New value. For
                        // example, New 5000 with difference 300 becomes 5300.
                        grdTaxFare.Rows[e.RowIndex].Cells[NCol].Value =
                            Convert.ToDouble(grdTaxFare.Rows[e.RowIndex].Cells[NCol].Value) + Convert.ToDouble(DiffPrice);
                    }

                    // A zero difference restores New to the Old value when BaseFare is "IT", and
                    // otherwise to BaseFare itself. It also sets FareChange to "Y"; a non-zero
                    // difference sets it to "N".
                    if (Convert.ToDouble(DiffPrice) == 0)
                    {
                        if (mPNRTicket.BaseFare == "IT")
                        {
                            grdTaxFare.Rows[e.RowIndex].Cells[NCol].Value = grdTaxFare.Rows[e.RowIndex].Cells[OCol].Value;
                        }
                        else
                        {
                            grdTaxFare.Rows[e.RowIndex].Cells[NCol].Value = mPNRTicket.BaseFare;
                        }
                        mFareFiled.FareChange = "Y";
                    }
                    else
                    {
                        mFareFiled.FareChange = "N";
                    }
                    OldPrice = Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.TotalTaxes)].Cells[DCol].Value);
                    grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.Total)].Cells[DCol].Value
                            = Convert.ToDouble(DiffPrice) + Convert.ToDouble(OldPrice);
                    
                }

                // Runs for edits on the ChangeFee row or on the row just above TotalCFNS. The
                // NoShow row's New value is read as a tax code and checked further down.
                if (e.RowIndex == Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee) ||
                        e.RowIndex == Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS) - 1)
                {

                    string OldValueNoShow = Convert.ToString(grdTaxFare.Rows[
                                (int)Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[NCol].Value);

                    string DiffValueNoShow = Convert.ToString(grdTaxFare.Rows[
                                (int)Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[DCol].Value);


                    string DiffValueCF = Convert.ToString(grdTaxFare.Rows[
                                (int)Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[DCol].Value);

                    long lngDiffValueNoShow =0;
                    // TryParse leaves 0 for a blank or decimal string, so a difference such as
                    // "12.5" counts as zero here and disables the GST combo.
                    long.TryParse(DiffValueNoShow, out lngDiffValueNoShow);

                    if (lngDiffValueNoShow != 0)
                    {
                        cmbGSTonNOShow.Enabled = true;
                        
                    }
                    else if (lngDiffValueNoShow == 0)
                    {
                        cmbGSTonNOShow.Enabled = false;
                        // Index 1 is one of the two indexes the combo's SelectedIndexChanged
                        // handler returns early on, so this reset does not start a tax
                        // calculation.
                        cmbGSTonNOShow.SelectedIndex = 1;
                        grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.GSTOnNoShow)].Cells[DCol].Value = 0;
                    }

                    long lngDiffValueCF = 0;
                    long.TryParse(DiffValueCF, out lngDiffValueCF);
                    if (lngDiffValueCF != 0)
                    {
                        cmbServiceTax.Enabled = true;
                    }
                    else if (lngDiffValueCF == 0)
                    {
                        cmbServiceTax.Enabled = false;
                        // As with the GST combo, choosing index 1 skips
                        // cmbServiceTax_SelectedIndexChanged's calculation, and the service-tax
                        // difference is zeroed directly.
                        cmbServiceTax.SelectedIndex = 1;
                        grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.ServiceTax)].Cells[DCol].Value = 0;
                    }

                    // Subtotals and the grand total are recomputed before validation. They stay
                    // recomputed even if a check below returns early.
                    GetFareGridAndSetFareGrid();
                    calculateGTotal();


                    if (OldValueNoShow.Length > 0)
                    {
                        // A non-empty NoShow tax code must be exactly two characters. Otherwise it
                        // is cleared and the handler returns before the change-fee group and
                        // service tax are updated.
                        if (OldValueNoShow.Length != 2)
                        {
                            MessageBox.Show("Please Enter Valid tax Code", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[NCol].Value = "";

                            return;
                        }
                    }

                    // DiffPrice is the edited row's Difference value as read at the start of the
                    // handler, before any recalculation changed it.
                    if (clsCommon.IsNumaric(DiffPrice) != true)
                    {
                        MessageBox.Show("Please Enter Numeric value", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        grdTaxFare.Rows[e.RowIndex].Cells[DCol].Value = "";
                        return;
                    }
                    calculateGTotal();

                    // A positive grand total enables the change-fee group and applies
                    // SettingChangefee. Zero or negative disables the group and both tax combos.
                    if (Convert.ToInt64(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.GrandTotal)].Cells[DCol].Value) > 0)
                    {

                        grpChangeFee.Enabled = true;
                        lblChgFeeMode.Visible = true;
                        SettingChangefee();

                    }
                    else
                    {
                        grpChangeFee.Enabled = false;
                        lblChgFeeMode.Visible = false;
                        cmbServiceTax.Enabled = false;
                        cmbGSTonNOShow.Enabled = false;
                    }
                    calculateSTax();
                }

                // Runs after every edit, including edits outside the fee rows, so the grand total
                // reflects whichever branch ran.
                calculateGTotal();
            }
            catch (Exception ee)
            {
                clsCommon.ErrLog(ee.Message + "  StackTrace " + ee.StackTrace + " InnerException " + ee.InnerException);
            }
        }

        /// <summary>
        /// Recomputes the Difference-column subtotals in a fixed order. Total is Fare plus
        /// TotalTaxes, TotalCFNS is ChangeFee plus NoShow, N7Tax is derived from TotalCFNS,
        /// TotalSSK is ServiceTax plus GSTOnNoShow plus N7Tax, and GrandTotal is Total plus
        /// TotalCFNS plus TotalSSK. Every cell is read with long.TryParse, so blank or decimal
        /// values count as 0.
        /// </summary>
        private void GetFareGridAndSetFareGrid()
        {
            try
            {
                int DCol = Convert.ToInt16(clsCommon.TaxFare.Difference);

                long DiffFareAmount;
                long.TryParse(Convert.ToString
                    (grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.Fare)].Cells[DCol].Value), out DiffFareAmount);


                long DiffTaxAmount;
                long.TryParse(Convert.ToString
                    (grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.TotalTaxes)].Cells[DCol].Value), out DiffTaxAmount);

                long DiffTotalAmount = DiffFareAmount + DiffTaxAmount;

                grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.Total)].Cells[DCol].Value = DiffTotalAmount;




                long DiffchangeFee;
                long DiffNoShow;

                long.TryParse(Convert.ToString
                   (grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.ChangeFee)].Cells[DCol].Value), out DiffchangeFee);

                long.TryParse(Convert.ToString
                    (grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.NoShow)].Cells[DCol].Value), out DiffNoShow);

                long DiffTotalCFNS = DiffchangeFee + DiffNoShow;

                grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.TotalCFNS)].Cells[DCol].Value = DiffTotalCFNS;

                if (DiffTotalCFNS == 0)
                {
                    grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.N7Tax)].Cells[DCol].Value = 0;
                }

                // N7 tax applies only when the first departure airport passes
                // IsFirstDepartureAirportExist and either cmbClass index is 2, or the ticket
                // number starts with "176" and the index is 1 or 2. In every other case it is 0.
                if (IsFirstDepartureAirportExist(mPNRTicket.FirstDepartureAirport) &&
                   (cmbClass.SelectedIndex == 2 || (Convert.ToString(mPNRTicket.TicketNumber).ToString().StartsWith("176") && (cmbClass.SelectedIndex == 2 || cmbClass.SelectedIndex == 1))))
                {
                    // Integer division truncates toward zero. A TotalCFNS of 250 gives 2, and -150
                    // gives -1.
                    long N7TaxAmount = (DiffTotalCFNS * 1) / 100;
                    grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.N7Tax)].Cells[DCol].Value = N7TaxAmount;
                }
                else
                {
                    grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.N7Tax)].Cells[DCol].Value = 0;
                }

                long DiffServiceTax;
                long DiffGSTonNoShow;
                long DiffN7;
                long.TryParse(Convert.ToString
                    (grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.ServiceTax)].Cells[DCol].Value), out DiffServiceTax);

                long.TryParse(Convert.ToString
                   (grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.GSTOnNoShow)].Cells[DCol].Value), out DiffGSTonNoShow);

                long.TryParse(Convert.ToString
                   (grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.N7Tax)].Cells[DCol].Value), out DiffN7);

                // The N7 value read here is the one just written above, so TotalSSK already
                // includes the fresh N7 amount.
                long DiffTotalSSK = DiffServiceTax + DiffGSTonNoShow + DiffN7;

                grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.TotalSSK)].Cells[DCol].Value = DiffTotalSSK;


                string strDiffTotalAmount;
                long intDiffTotalAmount;

                strDiffTotalAmount = Convert.ToString(grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.Total)].Cells[DCol].Value);
                long.TryParse(strDiffTotalAmount, out intDiffTotalAmount);

                string strDiffTotalCFNS;
                long intDiffTotalCFNS;

                strDiffTotalCFNS = Convert.ToString(grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.TotalCFNS)].Cells[DCol].Value);
                long.TryParse(strDiffTotalCFNS, out intDiffTotalCFNS);

                string strDiffTotalSSK;
                long intDiffTotalSSK;

                strDiffTotalSSK = Convert.ToString(grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.TotalSSK)].Cells[DCol].Value);
                long.TryParse(strDiffTotalSSK, out intDiffTotalSSK);

                long iGrandTotal = intDiffTotalAmount + intDiffTotalCFNS + intDiffTotalSSK;

                // calculateGTotal later overwrites this cell with its own sum of the rows labelled
                // "Total".
                grdTaxFare.Rows[Convert.ToInt32(clsCommon.TaxFarerow.GrandTotal)].Cells[DCol].Value = iGrandTotal;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sums the Difference values of rows whose first cell reads exactly "Total" and whose
        /// difference is non-zero. The loop stops before the grid's last row. The sum goes to the
        /// GrandTotal row and to the grandTotal field. It is written only when the grid has at
        /// least GrandTotal-index rows.
        /// </summary>
        private void calculateGTotal()
        {
            try
            {
                int DCol = Convert.ToInt16(clsCommon.TaxFare.Difference);
                int GDTotalrow = Convert.ToInt16(clsCommon.TaxFarerow.GrandTotal);
                double gTotal = 0;
                for (int i = 0; i < grdTaxFare.Rows.Count - 1; i++)
                {
                    double amt;
                    double.TryParse(Convert.ToString(grdTaxFare.Rows[i].Cells[DCol].Value), out amt);

                    if ((amt != 0) && (Convert.ToString(grdTaxFare.Rows[i].Cells[0].Value) == "Total"))
                    {
                        gTotal = gTotal + Convert.ToDouble(grdTaxFare.Rows[i].Cells[DCol].Value);
                    }
                }
                if (grdTaxFare.RowCount >= GDTotalrow)
                {
                    grdTaxFare.Rows[GDTotalrow].Cells[DCol].Value = gTotal;
                    grandTotal = gTotal;
                }
            }
            catch { throw; }
        }


        #endregion

        /// <summary>
        /// Fills the first form-of-payment fields from the stored card chosen in cmbFop1CreditCard,
        /// matching lstCreditCard entries by CCID. The card number is decrypted with
        /// SSTCryptographer using the key from SetKey(). Errors are shown and logged: a null
        /// selection, no matching card, or a CCExp shorter than four characters.
        /// </summary>
        private void cmbCreditCard1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                string strCCid = (cmbFop1CreditCard.SelectedItem as ComboboxItem).Value.ToString();

                List<MIRETOR.CreditCard> lstCC = lstCreditCard.FindAll(delegate (MIRETOR.CreditCard seg) { return seg.CCID == strCCid; });
                MIRETOR.CreditCard objOCardCredentials = lstCC[0];
                txtFop1CardCode.Text = objOCardCredentials.CCType;

                txtFop1CardNo.Text = MIRETOR.SSTCryptographer.Decrypt(objOCardCredentials.CCNumber, SetKey());
                // CCExp is split into two two-character parts and parsed as "20-XX-YY". For "0526"
                // the string is "20-05-26", and Convert.ToDateTime reads it using the current
                // culture's date order.
                dtpFop1Cardexp.Value = Convert.ToDateTime("20-" +
                        objOCardCredentials.CCExp.Substring(0, 2) + "-" +
                        objOCardCredentials.CCExp.Substring(2, 2));

                txtFop1CVV.UseSystemPasswordChar = true;

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                clsCommon.ErrLog(ee.Message + "  StackTrace " + ee.StackTrace + " InnerException " + ee.InnerException);
            }
        }


        /// <summary>
        /// Copies the header checkbox state into column 0 of every grdFQ row. If that cell is not a
        /// checkbox cell, the cast gives null and the resulting error is shown.
        /// </summary>
        private void chkgrdFQ_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < grdFQ.Rows.Count; i++)
                {
                    DataGridViewCheckBoxCell cbo = grdFQ.Rows[i].Cells[0] as DataGridViewCheckBoxCell;
                    cbo.Value = chkgrdFQ.Checked;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Indexes 0 and 1 are ignored so that code resetting the combo to index 1 does not
        /// recalculate. Other choices store SelectedValue in Tag, which the two-argument
        /// calculateSTax later reads as a second rate.
        /// </summary>
        private void cmbServiceTax_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbServiceTax.SelectedIndex == 0 || cmbServiceTax.SelectedIndex == 1)
                    return;
                cmbServiceTax.Tag = cmbServiceTax.SelectedValue;
                calculateSTax();
                calculateGTotal();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The same pattern for GST on no-show: indexes 0 and 1 are skipped, and other choices
        /// store SelectedValue in Tag before recalculating.
        /// </summary>
        private void cmbGSTonNOShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbGSTonNOShow.SelectedIndex == 0 || cmbGSTonNOShow.SelectedIndex == 1)
                    return;
                cmbGSTonNOShow.Tag = cmbGSTonNOShow.SelectedValue;
                CalGSTonNOShow();
                calculateGTotal();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Service tax is the ChangeFee difference times the combo text as a percentage, rounded
        /// half away from zero; no-show is fixed at 0 here. For example, a change fee of 1000 at 18
        /// gives 180. With GST 0 and N7 10, TotalSSK becomes 190. Empty combo text skips
        /// everything, and non-numeric text is shown and logged.
        /// </summary>
        private void calculateSTax()
        {
            try
            {
                if (cmbServiceTax.Text.Length > 0)
                {
                    double Amt = Convert.ToDouble(cmbServiceTax.Text);
                    double ChargeFee, NoShow;
                    double.TryParse(Convert.ToString
                        (grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value), out ChargeFee);

                    NoShow = 0;


                    double STax = ((ChargeFee + NoShow) / 100) * Amt;
                    double STaxonGST = 0;
                    STax = Math.Round(STax, MidpointRounding.AwayFromZero);
					// After rounding the value has no fraction, so ToString gives a whole number
					// such as "180" for the cell.
					grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.ServiceTax)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = STax.ToString().Replace(".0", "");

                    STaxonGST = Convert.ToDouble(cmbServiceTax.Tag);

                    double STaxTotal, STaxNoShow;
                    double.TryParse(Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.GSTOnNoShow)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value), out STaxNoShow);
                    double STaxF7;
                    double.TryParse(Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.N7Tax)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value), out STaxF7);
                    STaxTotal = STaxNoShow + STax + STaxF7;
                    STaxTotal = Math.Round(STaxTotal, MidpointRounding.AwayFromZero);
                    grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.TotalSSK)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = STaxTotal.ToString().Replace(".0", "");
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                clsCommon.ErrLog(ee.Message.ToString() + "  StackTrace " + ee.StackTrace + " InnerException " + ee.InnerException);
            }
        }

        /// <summary>
        /// GST on no-show is the NoShow difference times the combo text as a percentage, rounded.
        /// For example, a no-show of 500 at 18 gives 90. TotalSSK is then rebuilt as ServiceTax
        /// plus this GST plus N7.
        /// </summary>
        private void CalGSTonNOShow()
        {
            try
            {
                if (cmbGSTonNOShow.Text.Length > 0)
                {
                    double STaxNoShow = Convert.ToDouble(cmbGSTonNOShow.Text);

					double NoShow = 0;
                    double.TryParse(Convert.ToString
                        (grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value), out NoShow);
                    STaxNoShow = ((NoShow) / 100) * STaxNoShow;

                    STaxNoShow = Math.Round(STaxNoShow, MidpointRounding.AwayFromZero);
                    grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.GSTOnNoShow)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = STaxNoShow.ToString().Replace(".0", "");
					

					double STaxonGST = 0;
                    STaxonGST = Convert.ToDouble(cmbGSTonNOShow.Tag);

					
                    double STaxTotal = 0;
                    double STaxSTax = Convert.ToDouble(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.ServiceTax)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    double STaxF7 = 0;
                    double.TryParse(Convert.ToString(grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.N7Tax)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value), out STaxF7);

                    STaxTotal = STaxSTax + STaxNoShow + STaxF7;
                    STaxTotal = Math.Round(STaxTotal, MidpointRounding.AwayFromZero);
                    grdTaxFare.Rows[(int)Convert.ToInt16(clsCommon.TaxFarerow.TotalSSK)].Cells[(int)Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = STaxTotal.ToString().Replace(".0", "");
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                clsCommon.ErrLog(ee.Message + "  StackTrace " + ee.StackTrace + " InnerException " + ee.InnerException);
            }
        }

        /// <summary>
        /// Computes two taxes without touching the grid. The first is service tax on changeFee plus
        /// noShow at the combo text rate. The second is a tax on changeFee alone at the rate held
        /// in the combo's Tag. Both are returned as rounded strings. An empty combo text or
        /// changeFee returns ("", ""), and so does any exception, such as an empty noShow.
        /// </summary>
        private KeyValuePair<string, string> calculateSTax(string changeFee, string noShow)
        {
            string N7STax = string.Empty;
            string STax = string.Empty;
            try
            {
                if (cmbServiceTax.Text.Length > 0 && changeFee.Length > 0)
                {
                    double Amt = Convert.ToDouble(cmbServiceTax.Text);

                    double ChargeFee = Convert.ToDouble(changeFee);
                    double NoShow = Convert.ToDouble(noShow);

                    double STaxonGST = 0;

                    // With changeFee "1000", noShow "500", text "18" and Tag "5", this gives
                    // 1500/100*18 = 270 and then 1000/100*5 = 50, returned as ("270", "50").
                    double STax1 = ((ChargeFee + NoShow) / 100) * Amt;
                    double STaxN7 = 0;
                    STax1 = Math.Round(STax1, MidpointRounding.AwayFromZero);
                    STax = STax1.ToString().Replace(".0", "");

                    STaxN7 = Convert.ToDouble(cmbServiceTax.Tag);
                    STaxonGST = ((ChargeFee) / 100) * STaxN7;
                    STaxonGST = Math.Round(STaxonGST, MidpointRounding.AwayFromZero);
                    N7STax = STaxonGST.ToString().Replace(".0", "");
                }

                return new KeyValuePair<string, string>(STax, N7STax);
            }
            catch
            {
                return new KeyValuePair<string, string>("", "");
            }
        }

        /// <summary>
        /// Records a change-fee remark with the licensing service for the current PCC, the PNR and
        /// the first ticket number. The fare-rule array sent is always empty. Service faults show
        /// their detail message, and other errors show their own message. The client is passed to
        /// clsCommon.CloseClient once it has been created.
        /// </summary>
        private void LogChangeFee(string remarks)
        {
            ProductLicensingClient objProductLicensing = null;

            // SecurityProtocol is a static setting, so it applies to every later connection the
            // process opens, not only this call. It is set before the try block, so an exception
            // here is not caught below.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

            try
            {
                List<FareRule> lstFareRule = new List<FareRule>();
                // mCurrentPCC is fetched again on every call and is also logged through
                // FPCommandLog.
                mCurrentPCC = MIRETOR.clsFP.GetPCC();
                MIRETOR.clsFP.FPCommandLog(mCurrentPCC);
                objProductLicensing = new ProductLicensingClient();
                objProductLicensing.LogChangeFee(mCurrentPCC, mGalPNR, lstPNRTicket[0].TicketNumber, remarks, lstFareRule.ToArray());
            }
            catch (System.ServiceModel.FaultException<FaultEx> fex)
            {
                clsCommon.ErrLog(fex);
                MessageBox.Show(fex.Detail.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception ee)
            {
                clsCommon.ErrLog(ee);
                MessageBox.Show(ee.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (objProductLicensing != null)
                {
                    clsCommon.CloseClient(objProductLicensing);
                }
            }
        }

        /// <summary>
        /// Sends the reissue record: PCC, PNR, first ticket number, reissue taxes, original ticket
        /// and first-segment dates, ticket image, sign-on and base fare. The key inputs are first
        /// written to the command log. Errors are shown and logged, and the client is closed in
        /// finally.
        /// </summary>
        private void LogReissue()
        {
            ProductLicensingClient objProductLicensing = null;
            
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                MIRETOR.clsFP.FPCommandLog(" log SignOn " + clsCommon.glbSignOn);
                MIRETOR.clsFP.FPCommandLog(" OrgTicketDate " + lstPNRTicket[0].OrgTicketDate);
                MIRETOR.clsFP.FPCommandLog(" TicketImage " + mPNRTicket.TicketImage);
                string bFare = Convert.ToString(mFareFiled.BaseFare);
                // A non-numeric base fare is padded to ten characters, its first three characters
                // are dropped, and the rest is trimmed. "XYZ1250" becomes "1250". An empty base
                // fare is sent as "".
                if (bFare != "" && clsCommon.IsNumaric(bFare) != true)
                {
                    bFare = bFare.PadRight(10).Substring(3).Trim();
                }
                // The PCC is fetched only when none is held yet, so a value set earlier by
                // LogChangeFee is reused.
                if (mCurrentPCC.Length == 0)
                {
                    mCurrentPCC = MIRETOR.clsFP.GetPCC();
                }
                objProductLicensing = new ProductLicensingClient();

                objProductLicensing.LogReissue(mCurrentPCC, mGalPNR, lstPNRTicket[0].TicketNumber, mlstReIssueTax.ToArray(), lstPNRTicket[0].OrgTicketDate, lstPNRTicket[0].OrgFirstSegDate, mPNRTicket.TicketImage, clsCommon.glbSignOn, bFare);
            }
            catch (System.ServiceModel.FaultException<FaultEx> fex)
            {
                // For service faults only the detail message is logged, without a stack trace.
                clsCommon.ErrLog(fex.Detail.Message.ToString());
                MessageBox.Show(fex.Detail.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                clsCommon.ErrLog(ee.Message.ToString() + "  StackTrace " + ee.StackTrace + " InnerException " + ee.InnerException);

            }
            finally
            {
                if (objProductLicensing != null)
                {
                    clsCommon.CloseClient(objProductLicensing);
                }
            }
        }
    }
}
