/*
 * Builds three segment and fare grids, loads a filed fare into the form, checks the EMD and ticket
 * fields, and then files change-fee, no-show, surcharge and tax updates on the fare before saving
 * it. The grid setup methods read the shared segment list lstPNRSegment, and InitializeFQGrids
 * replaces that field with a filtered copy, so grids built after it see fewer segments.
 * showFareDetails fills mFareFiled-derived fields such as mfareConsturction, mFBaseFare and
 * mstrEQVCurrency, and AddChangeFee later reads them. AddChangeFee reads amounts from grdTaxFare
 * rows addressed through clsCommon enums and sends each change as a command string through
 * UpdateFare, stopping at the first failure. It ends with a total command and SaveFare, which
 * commits the fare and the booking and judges success from the text of the host responses.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using MIRETOR;

namespace ReIssue
{
    public partial class frmReissue : Form
    {
        /// <summary>
        /// Data-binds grdItinerary to the segment list, with one unbound checkbox column in front
        /// of read-only text columns bound by DataPropertyName.
        /// </summary>
        private void InitializeITNGrids()
        {
            try
            {
                // A data-bound DataGridView throws InvalidOperationException on Rows.Clear, so the
                // DataSource has to be detached first.
                grdItinerary.DataSource = null;
                grdItinerary.Rows.Clear();
                // Without this, binding to PNRSegment would add a column for every public property
                // as well as the columns defined below.
                grdItinerary.AutoGenerateColumns = false;
                grdItinerary.AllowUserToAddRows = false;
                // The grid stays editable so the checkbox column can be toggled, and each text
                // column is made read-only on its own.
                grdItinerary.ReadOnly = false;

                // This column has no DataPropertyName, so its ticks exist only in the grid and are
                // lost whenever the DataSource is reset.
                DataGridViewCheckBoxColumn chkItn1 = new DataGridViewCheckBoxColumn();
                chkItn1.ReadOnly = false;

                grdItinerary.Columns.Add(chkItn1);

                DataGridViewTextBoxColumn dgc4 = new DataGridViewTextBoxColumn();
                dgc4.Name = "Segment";
                dgc4.HeaderText = "Segment";
                // Setting Name lets code reach this cell as Cells["Segment"] instead of by
                // position.
                dgc4.DataPropertyName = "SegmentNumber";
                dgc4.ReadOnly = true;
                dgc4.Width = 150;
                grdItinerary.Columns.Add(dgc4);

                DataGridViewTextBoxColumn dgc5 = new DataGridViewTextBoxColumn();
                dgc5.Name = "Airline";
                dgc5.HeaderText = "Airline";
                // The column named "Airline" shows the Flight property, which holds the carrier
                // code (it is compared with the platting carrier below), while the column named
                // "Flight" shows FlightNumber.
                dgc5.DataPropertyName = "Flight";
                dgc5.ReadOnly = true;
                dgc5.Width = 100;
                grdItinerary.Columns.Add(dgc5);



                DataGridViewTextBoxColumn dgc7 = new DataGridViewTextBoxColumn();
                dgc7.Name = "Flight";
                dgc7.DataPropertyName = "FlightNumber";
                dgc7.ReadOnly = true;
                dgc7.Width = 100;
                grdItinerary.Columns.Add(dgc7);

                DataGridViewTextBoxColumn dgc9 = new DataGridViewTextBoxColumn();
                dgc9.HeaderText = "Class";
                dgc9.DataPropertyName = "SegmentClass";
                dgc9.ReadOnly = true;
                dgc9.Width = 100;
                dgc9.ReadOnly = true;
                grdItinerary.Columns.Add(dgc9);

                DataGridViewTextBoxColumn dgc10 = new DataGridViewTextBoxColumn();
                dgc10.HeaderText = "FlightDate";
                dgc10.DataPropertyName = "FlightDate";
                dgc10.ReadOnly = true;
                dgc10.Width = 180;
                dgc10.ReadOnly = true;
                grdItinerary.Columns.Add(dgc10);

                DataGridViewTextBoxColumn dgc11 = new DataGridViewTextBoxColumn();
                dgc11.HeaderText = "Depature";
                dgc11.DataPropertyName = "DepartureAirport";
                dgc11.ReadOnly = true;
                dgc11.Width = 180;
                dgc11.ReadOnly = true;
                grdItinerary.Columns.Add(dgc11);


                DataGridViewTextBoxColumn dgc12 = new DataGridViewTextBoxColumn();
                dgc12.HeaderText = "Arrival";
                dgc12.DataPropertyName = "ArrivalAirport";
                dgc12.ReadOnly = true;
                dgc12.Width = 180;
                dgc12.ReadOnly = true;
                grdItinerary.Columns.Add(dgc12);

                // By default the whole shared segment list is shown.
                var lstItineraryDatagrid = lstPNRSegment;


                // In this application mode only segments flown by the ticket's platting carrier
                // are listed. For example, segments XX, XX, YY with platting carrier XX bind two
                // rows.
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    // ToList binds the grid to a new filtered list, so lstPNRSegment itself is not
                    // changed here.
                    lstItineraryDatagrid = lstPNRSegment.Where(x => x.Flight == mPNRTicket.PlattingCarrier).ToList();
                    grdItinerary.DataSource = lstItineraryDatagrid;
                }
                else
                {
                    grdItinerary.DataSource = lstPNRSegment;
                }


            }
            catch (Exception ex)
            {
                // No local handling; the exception goes back to the caller.
                throw ex;
            }

        }

        /// <summary>
        /// Defines the fare-basis grid columns only, and binds no data here. Whatever list is
        /// assigned later must expose GDCommand and TotalFare, because the two text columns bind to
        /// those names.
        /// </summary>
        private void InitializeFBFareGrids()
        {
            try
            {
                // The DataSource is detached before Rows.Clear for the same reason as in the
                // itinerary grid.
                grdFBFare.DataSource = null;
                grdFBFare.Rows.Clear();
                grdFBFare.AutoGenerateColumns = false;
                grdFBFare.AllowUserToAddRows = false;
                grdFBFare.ReadOnly = false;

                // This is an unbound selection checkbox, column 0.
                DataGridViewCheckBoxColumn chkFB = new DataGridViewCheckBoxColumn();
                chkFB.ReadOnly = false;

                grdFBFare.Columns.Add(chkFB);

                DataGridViewTextBoxColumn dgc2 = new DataGridViewTextBoxColumn();
                dgc2.HeaderText = "Fare Basis";
                // The "Fare Basis" header shows the GDCommand property, not a property with a
                // fare-basis name.
                dgc2.DataPropertyName = "GDCommand";
                dgc2.ReadOnly = true;
                dgc2.Width = 280;
                grdFBFare.Columns.Add(dgc2);

                DataGridViewTextBoxColumn dgf3 = new DataGridViewTextBoxColumn();
                dgf3.Name = "Fare";
                dgf3.HeaderText = "Fare";
                dgf3.DataPropertyName = "TotalFare";
                dgf3.ReadOnly = true;
                dgf3.Width = 250;
                grdFBFare.Columns.Add(dgf3);
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged.
                throw;
            }

        }

        /// <summary>
        /// Fills grdFQ by hand, with one row per segment, from the historical and current segment
        /// lists merged and sorted by segment number. It also records the selected ticket number
        /// and replaces lstPNRSegment with a carrier-filtered copy.
        /// </summary>
        private void InitializeFQGrids(PNRTicket objPNRTicket)
        {
            try
            {
                grdFQ.Rows.Clear();
                // Unlike the other two grids, the columns are cleared first, so calling this again
                // rebuilds the grid and does not add more columns.
                grdFQ.Columns.Clear();
                grdFQ.AutoGenerateColumns = false;
                grdFQ.AllowUserToAddRows = false;
                grdFQ.ReadOnly = false;

                // Column 0 is the selection checkbox. Columns 1 and 2 are filled directly by index
                // in the loop below.
                DataGridViewCheckBoxColumn dgcChk = new DataGridViewCheckBoxColumn();
                dgcChk.ReadOnly = false;
                grdFQ.Columns.Add(dgcChk);

                DataGridViewTextBoxColumn dgc1 = new DataGridViewTextBoxColumn();
                dgc1.Name = "SegmentNo";
                dgc1.HeaderText = "Segment No.";
                dgc1.ReadOnly = true;
                dgc1.Width = 100;
                grdFQ.Columns.Add(dgc1);
                // Sorting is turned off so the rows stay in the segment-number order built below.
                grdFQ.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                DataGridViewTextBoxColumn dgc2 = new DataGridViewTextBoxColumn();
                dgc2.Name = "Segment";
                dgc2.DataPropertyName = "SegmentLine";
                dgc2.ReadOnly = true;
                dgc2.Width = 400;
                grdFQ.Columns.Add(dgc2);
                grdFQ.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;

                // Column 3 is a hidden fare-basis column that this method does not fill.
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.HeaderText = "Fare Basis";
                // The column is hidden; Mono refuses a width below MinimumWidth.
                col.Width = col.MinimumWidth;
                col.Visible = false;
                col.ReadOnly = true;
                grdFQ.Columns.Add(col);

                // The ticket number is kept in a form field so later steps know which ticket this
                // grid was built for.
                mstrSelTktNo = objPNRTicket.TicketNumber;

                List<PNRSegment> PNRSegmentList = new List<PNRSegment>();
                PNRSegmentList = objPNRTicket.PNRSegmentList;
                PNRSegment pnr = new PNRSegment();
                int intRow = 0;
                List<PNRSegment> newPNRSegmentList = new List<PNRSegment>();
                string strFareBasis = string.Empty;

                // This reassigns the shared field, not a local copy. It drops segments whose
                // Flight is any of these three codes, and every later reader of lstPNRSegment,
                // including InitializeITNGrids and showFareDetails, sees the reduced list.
                lstPNRSegment = lstPNRSegment.Where(x => x.Flight != "6E" && x.Flight != "G8" && x.Flight != "SG").ToList();


                var lstDisplayJourney =  lstPNRSegment;
                var lstDisplayHistoricalJourney = lstPNRHistoricalSegment;


                // The platting-carrier filter applies only to the two local display lists.
                // lstPNRSegment still holds segments of other carriers.
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    lstDisplayJourney = lstPNRSegment.Where(x => x.Flight == mPNRTicket.PlattingCarrier).ToList();
                    lstDisplayHistoricalJourney = lstPNRHistoricalSegment.Where(x => x.Flight == mPNRTicket.PlattingCarrier).ToList();
                }

                // Historical segments are added first. Because OrderBy is a stable sort, a
                // historical segment comes before a current one with the same number.
                for (int i = 0; i < lstDisplayHistoricalJourney.Count; i++)
                {
                    pnr = lstDisplayHistoricalJourney[i];
                    newPNRSegmentList.Add(pnr);
                }
                for (int j = 0; j < lstDisplayJourney.Count; j++)
                {
                    pnr = lstDisplayJourney[j];
                    newPNRSegmentList.Add(pnr);
                }

                // Example: historical 1, 2 and current 3, 1 give the order 1 (historical), 1
                // (current), 2, 3.
                newPNRSegmentList = newPNRSegmentList.OrderBy(x => x.SegmentNumber).ToList();

                for (int k = 0; k < newPNRSegmentList.Count; k++)
                {
                    pnr = newPNRSegmentList[k];
                    // Rows.Add() returns the index of the new empty row, which is used to fill its
                    // cells.
                    intRow = grdFQ.Rows.Add();

                    grdFQ.Rows[intRow].Cells[1].Value = pnr.SegmentNumber.ToString();
                    // This builds a line such as "AAA / BBB / <date> / XX 101/ Y/ <status>/
                    // <time>". The date, status and time go through Convert.ToString, so a null
                    // gives an empty piece, while the other properties call ToString directly and
                    // throw if they are null.
                    grdFQ.Rows[intRow].Cells[2].Value = pnr.DepartureAirport.ToString() + " / " + pnr.ArrivalAirport.ToString() + " / " +
                        Convert.ToString(pnr.FlightDate) + " / " + pnr.Flight.ToString() + " " + pnr.FlightNumber.ToString() +
                        "/ " + pnr.SegmentClass.ToString() + "/ " + Convert.ToString(pnr.SegmentStatus) + "/ " + Convert.ToString(pnr.DepartureTime);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the filed fare for strFare through clsFP.GetFFDetails and then reads mFareFiled to
        /// fill the construction, base fare, currency labels and platting carrier, and to bind the
        /// tax list. It returns false when the response is one of two known error texts or when tax
        /// binding fails, and true otherwise.
        /// </summary>
        private bool showFareDetails(string strFare, string fareType = "", List<Tax> lstFareTax = null)
        {
            System.Text.StringBuilder sbFFFare = null;
            System.Text.StringBuilder sbFFNUC = null;
            List<Tax> lstAddTax = null;
            bool blnRetVal = false;
            List<string> Sectors;
            try
            {
                sbFFFare = new System.Text.StringBuilder();
                sbFFNUC = new System.Text.StringBuilder();
                lstAddTax = new List<Tax>();
                PNRSegment lastSegment;

                // GetFFDetails writes into both StringBuilders. Its returned list is the tax list
                // bound below, unless a manual fare overrides it.
                lstAddTax = clsFP.GetFFDetails(strFare, sbFFFare, sbFFNUC, mFareFiled, lstPNRSegment, "", mPNRTicket);

                // For a manual fare, the caller's taxes replace the filed ones. When no list was
                // passed, that value is null.
                if (fareType == "Manual Fare")
                {
                    lstAddTax = lstFareTax;
                }

                // Only these two exact, case-sensitive texts count as failure. Any other text in
                // sbFFFare carries on.
                if (sbFFFare.ToString() == "SPECIFIED FILED FARE DOES NOT EXIST" ||
                    sbFFFare.ToString() == "Problem while retriving fare filed number")
                {
                    MessageBox.Show(sbFFFare.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                Sectors = mFareFiled.FareSegments;                

               
                // AddChangeFee reads this field on its surcharge path when the fare is not marked
                // as changed.
                mfareConsturction = mFareFiled.FareConstruction;
                mFBaseFare = Convert.ToString(mFareFiled.BaseFare);
                // The first three characters are the currency prefix, which AddChangeFee also
                // reads with Substring(0, 3). For example, "INR12500" becomes "12500", and a value
                // of three characters or fewer is kept as it is.
                if (mFBaseFare.Length > 3)
                {
                    mFBaseFare = mFBaseFare.Substring(3);
                }

                mstrEQVCurrency = mFareFiled.EQVFareCurrency;
                lblBaseFareCurrency.Text = mFareFiled.ITBTCurrency;
                lblBaseFareRemark.Text = "(ENTER THE AMOUNT IN " + mFareFiled.ITBTCurrency + ")";
                // The platting carrier can be typed only when the filed fare has none. An empty
                // string is not null, so it locks the box with empty text.
                if (mFareFiled.PlattingCarrier == null)
                {
                    txtPlattingCarrier.Enabled = true;
                }
                else
                {
                    txtPlattingCarrier.Enabled = false;
                    txtPlattingCarrier.Text = mFareFiled.PlattingCarrier;
                }

                
                // When the taxes cannot be bound, the fare is not treated as shown.
                bool blnBindTax = BindAddRemoveTaxes(lstAddTax);
                if (blnBindTax == false)
                {
                    return false;
                }

                lastSegment = new PNRSegment();
                if (mFareFiled.lastSector.Length > 0)
                {
                    List<PNRSegment> listFilterSegment = lstPNRSegment.FindAll
                                                          (delegate(PNRSegment seg)
                                                          {
                                                              return seg.SegmentNumber.ToString() == mFareFiled.lastSector;
                                                          }
                                                       );
                    if (listFilterSegment.Count > 0)
                    {
                        lastSegment = lstPNRSegment[0];
                    }
                }
               

                blnRetVal = true;


            }
            catch
            {
                throw;
            }

            return blnRetVal;
        }

        /// <summary>
        /// Checks the EMD fields in a fixed order: RFIC, RFISC, description, change fee, and then
        /// the no-show fee when it is shown. It moves focus to the first failing box and returns
        /// false after a message.
        /// </summary>
        private bool ValidateEMD()
        {
            try
            {
                // The grid row and column indexes come from enum values, so the change fee is the
                // Difference cell of the ChangeFee row.
                double chgfee = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                double Enterdchgfee1;
                // TryParse leaves 0 for a blank or non-numeric box. For example, 1500 in the first
                // box and a blank second box total 1500, which matches a grid value of 1500.
                double.TryParse(txtEMDChangefee1.Text, out Enterdchgfee1);
                double Enterdchgfee2;
                double.TryParse(txtEMDChangefee2.Text, out Enterdchgfee2);


                // The fee may be split across two EMD boxes, and only their sum is compared.
                double Enterdchgfee = Enterdchgfee1 + Enterdchgfee2;

                double nofee = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                double Enterdnofee1;
                double.TryParse(txtEMDNofee1.Text, out Enterdnofee1);
                double Enterdnofee2;
                double.TryParse(txtEMDNofee2.Text, out Enterdnofee2);
                double Enterdnofee = Enterdnofee1 + Enterdnofee2;

                if (txtEMDRFIC1.Text.Trim() == "")
                {
                    txtEMDRFIC1.Focus();
                    MessageBox.Show("Please Enter RFIC", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;

                }

                if (txtEMDRFISC1.Text.Trim() == "")
                {
                    txtEMDRFISC1.Focus();
                    MessageBox.Show("Please Enter RFISC", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;

                }

                if (txtEMDDescription1.Text.Trim() == "")
                {
                    txtEMDDescription1.Focus();
                    MessageBox.Show("Please Enter Description", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;

                }

                // This is an exact double comparison, so the sum has to match the grid value to
                // the last digit. For example, 1000 + 500.5 matches 1500.5.
                if (Enterdchgfee != chgfee)
                {
                    txtEMDChangefee1.Focus();
                    MessageBox.Show("Please Enter Valid Change Fee", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;

                }

                // The no-show total is enforced only while the second EMD block is shown.
                if (lblEMD2.Visible == true)
                {

                    if (Enterdnofee != nofee)
                    {
                        txtEMDNofee1.Focus();
                        MessageBox.Show("Total no-show fee should be equal to " + nofee, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;

                    }

                }



                return true;

            } catch (Exception) {

                throw;
            }
        }

        /// <summary>
        /// Requires an original form of payment and a platting carrier. When the original card
        /// group is visible, it also asks the user to confirm before going on without card details.
        /// </summary>
        private bool ValidateTicketModifiers()
        {
            try
            {
                if (txtOriginalFOP.Text.Trim() == "")
                {
                    txtOriginalFOP.Focus();
                    MessageBox.Show("Please Enter Original FOP", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                    return false;
                }



                if (txtPlattingCarrier.Text.Trim() == "")
                {
                    txtPlattingCarrier.Focus();
                    MessageBox.Show("Please Enter Platting Carrier", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                    return false;
                }

                // The prompt appears only if the FOP is exactly "CARD" and all three card fields
                // are blank. Filling any one of them skips the prompt, and answering Yes
                // continues.
                if (grpOCardDetail.Visible && txtOriginalFOP.Text.Trim() == "CARD" && txtOrgFopCCCode.Text.Trim() == "" && txtOrgFopCardNo.Text.Trim() == "" && txtOrgCCExp.Text.Trim() == "")
                {
                   
                    if (MessageBox.Show("Original Card information not provided.\nDo you want to continue ?", constmsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }

                return true;
            } catch {
            
                throw;
            }
            
        }

        /// <summary>
        /// Files the fee and tax changes on the current fare, one UpdateFare command at a time, and
        /// returns false at the first failed command. itotTax is the next free tax slot number and
        /// goes up after each new tax. Because it is passed by value, only the local copy changes.
        /// addedTax is shared with the caller and collects every tax filed, replacing earlier N7
        /// and K3 entries.
        /// </summary>
        private bool AddChangeFee(int itotTax, ref List<Tax> addedTax)
        {
            double dblChangeFee = 0;
            bool blnSaveFare = false;
            string strNewFareCons = string.Empty;
            string strNUCAmount = string.Empty;
            string strNUCEqAmount = string.Empty;
            string fareDisplayCommand = string.Empty;
            string newFareCons = string.Empty;
            string strPlattingCarrier = txtPlattingCarrier.Text;
            int iRow = Convert.ToInt16(clsCommon.TaxFarerow.NoShow);
            // The New column of the NoShow row holds the tax code for a new no-show fee.
            // Convert.ToString turns a null cell into "", so a null cell also counts as no no-show
            // fee.
            string noShowFeeTaxCode = Convert.ToString(grdTaxFare.Rows[iRow].Cells[Convert.ToInt16(clsCommon.TaxFare.New)].Value);

            try
            {
                // With no no-show tax code, the amount comes from the TotalCFNS row. Otherwise
                // only the ChangeFee row is used, because the no-show amount is filed on its own
                // below.
                if (noShowFeeTaxCode == "")
                {
                    dblChangeFee = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                }
                else
                {
                    dblChangeFee = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                }

                // The currency and amount are recorded on mChgFee whatever the fee type is.
                mChgFee.ChangeCurrency = mCurrency;
                mChgFee.ChangeFeeAmt = dblChangeFee.ToString();

                // Example: slot 3, a fee of 1500 and tax code XX send "FBUTAX3/1500XX". A
                // fractional fee is sent as its double text, for example "1500.5".
                if (mChgFee.ChangeFeeType == "TAX" && dblChangeFee > 0)
                {
                    //Add tax in fare fild
                    blnSaveFare = UpdateFare("FBUTAX" + itotTax.ToString() + "/" + dblChangeFee + mChgFee.TaxCode);
                    if (!blnSaveFare)
                    {
                        return false;
                    }
                    addedTax.Add(new Tax()
                    {
                        TaxNo = itotTax,
                        TaxAmt = dblChangeFee.ToString(),
                        TaxCode = mChgFee.TaxCode
                    });
                    itotTax++;
                }
                // The no-show tax takes the next slot, after the change-fee tax if one was filed,
                // and uses the Difference cell text unconverted.
                if (noShowFeeTaxCode != "") //New no shoe fee
                {
                    string difference = Convert.ToString(grdTaxFare.Rows[iRow].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    //Add tax in fare fild
                    blnSaveFare = UpdateFare("FBUTAX" + itotTax.ToString() + "/" + difference + noShowFeeTaxCode);
                    if (!blnSaveFare)
                    {
                        return false;
                    }
                    addedTax.Add(new Tax()
                    {
                        TaxNo = itotTax,
                        TaxAmt = difference,
                        TaxCode = noShowFeeTaxCode
                    });
                    itotTax++;
                }

                // The Q SURCHARGE fare rebuild runs whether or not a no-show tax was filed above.
                if (mChgFee.ChangeFeeType == "Q SURCHARGE")
                {

                    // When the fare is marked as changed, the ticket's fare ladder is used after
                    // UpdateTicketFareCalculation. Otherwise mfareConsturction is read after
                    // UpdateFareCalculation.
                    if (mFareFiled.FareChange == "Y")
                    {
                        UpdateTicketFareCalculation();
                        strNewFareCons = mPNRTicket.FareLadder;
                    }
                    else
                    {
                        UpdateFareCalculation();
                        strNewFareCons = mfareConsturction;
                    }

                    blnSaveFare = UpdateFare("FBUFC/" + strNewFareCons);
                    if (!blnSaveFare)
                    {
                        return false;
                    }

                    // Throws ArgumentOutOfRangeException when lstPNRTicket is empty. The first
                    // ticket supplies the issue date for a partial reissue.
                    PNRTicket objPNRTicket = lstPNRTicket[0];


                    int intDotPos = 0;
                    string strCommand = string.Empty;
                    string strBaseFareCurr = string.Empty;


                    if(string.IsNullOrEmpty(mFareFiled.EQVFareCurrency) && mFareFiled.EQVFareCurrency != mFareFiled.BaseFareCurrency)
                    {
                        strBaseFareCurr = mFareFiled.BaseFare.Substring(0, 3);
                    }
                    else
                    {

                     
                        strBaseFareCurr = mFareFiled.EQVFareCurrency;
                    }

                    // When the construction contains NUC, the NUC amount is taken from the
                    // space-separated token found by FindStringInArray and converted through a
                    // host conversion command.
                    if (strNewFareCons.Contains("NUC"))
                    {
                        string var_sztxt = Convert.ToString(strNewFareCons);
                        string[] strTxt = var_sztxt.Split(' ');

                        

                        string strNucAmt = clsCommon.FindStringInArray(strTxt, "NUC");
                        string strNucValue = clsCommon.OnlyNUCNumaric(strNucAmt);
                        // One decimal digit is padded to two. For example, "123.4" becomes
                        // "123.40", while "123" has no dot and stays the same.
                        intDotPos = strNucValue.IndexOf('.');
                        if (intDotPos > 0)
                        {
                            if (strNucValue.Substring(intDotPos + 1).Length == 1)
                            {
                                strNucValue = strNucValue + "0";
                            }
                        }
                        // A partial reissue adds the original ticket issue date in ddMMMyy format,
                        // so the conversion runs for that date.
                        if (mstrReIssueType == "Partial Reissue")
                        {
                            strCommand = "FZINUC" + strNucValue + mFareFiled.BaseFareCurrency + "/INR." + Convert.ToDateTime(objPNRTicket.TicketIssueDate).ToString("ddMMMyy");
                        }
                        else
                        {
                            strCommand = "FZINUC" + strNucValue + mFareFiled.BaseFareCurrency + "/INR";
                        }

                        // Both amounts come back through ref. When they are equal, only the fare
                        // amount is filed with no EQ part.
                        clsFP.ConverteNucToINR(strCommand, ref strNUCAmount, ref strNUCEqAmount, TE);
                        if (strNUCAmount != strNUCEqAmount)
                        {
                            newFareCons = "FBUFARE/" + strNUCAmount + "+EQ/" + strNUCEqAmount;
                        }
                        else
                        {
                            newFareCons = "FBUFARE/" + strNUCAmount;
                        }
                    }
                    else
                    {
                        if (mNUC.Contains("."))
                        {
                            newFareCons = "FBUFARE/" + strBaseFareCurr + string.Format("{0:#.00}", Convert.ToDouble(mNUC));
                        }
                        else
                        {
                            newFareCons = "FBUFARE/" + strBaseFareCurr + string.Format("{0:#.00}", Convert.ToDouble(mNUC));
                        }
                        // The equivalent amount is added only when an equivalent currency was
                        // loaded by showFareDetails and is not empty.
                        if (mstrEQVCurrency != null)
                        {
                            if (mstrEQVCurrency.Length > 0)
                            {
                                newFareCons = newFareCons + "+EQ/" + mFareFiled.BaseFare.Substring(0, 3) + clsFP.ConverteToBaseFareCurrency(mNUC, mFareFiled.BaseFare.Substring(0, 3), mFareFiled.EQVFareCurrency);
                            }
                        }
                    }

                    blnSaveFare = UpdateFare(newFareCons);
                    if (!blnSaveFare)
                    {
                        return false;
                    }
                }
                //ADD SINGLE FARE ELEMENT FOR IN AND LK IF FARE BREAK EXISTS ON INDIA SEGMENTS
                if (mChgFee.ChangeFeeType != "EMD" && (clsCommon.glbCountryCode == "IN" || (clsCommon.glbCountryCode == "LK" && IsFareBreakOriginisIndia)))
                {

                    // The service-tax and GST-on-no-show differences are added together and filed
                    // as a single K3 amount below.
                    double dblServTax = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ServiceTax)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    double dblGst = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.GSTOnNoShow)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);

                    dblServTax += dblGst;

                    if (mPNRTicket != null)
                    {
                        string tickdBoardingAirport = mPNRTicket.FirstDepartureAirport;
                        // N7 is handled only when the first departure airport is in the known list
                        // and either class index 2 is selected, or the ticket number starts with
                        // "176" and class index 1 or 2 is selected.
                        if (IsFirstDepartureAirportExist(mPNRTicket.FirstDepartureAirport) &&
                            (cmbClass.SelectedIndex == 2 || (Convert.ToString(mPNRTicket.TicketNumber).StartsWith("176") && (cmbClass.SelectedIndex == 2 || cmbClass.SelectedIndex == 1))))
                        {

                            // When N7 was already filed, its slot is reused and the grid
                            // difference is added. For example, an existing 200 plus a difference
                            // of 50 sends "FBUTAX<n>/250N7". Convert.ToInt64 rounds to the nearest
                            // even value, so 250.5 is sent as 250.
                            var addedN7 = addedTax.Find(x => x.TaxCode == "N7");
                            if (addedN7.TaxCode != null)
                            {
                                var N7Tax = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.N7Tax)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                                var newN7Tax = N7Tax + Convert.ToDouble(addedN7.TaxAmt);
                                blnSaveFare = UpdateFare("FBUTAX" + addedN7.TaxNo + "/" + Convert.ToInt64(newN7Tax) + "N7");
                                if (blnSaveFare)
                                {
                                    // The old N7 entry is replaced so addedTax holds only one N7.
                                    addedTax.RemoveAll(x => x.TaxCode == "N7");
                                    addedTax.Add(new Tax()
                                    {
                                        TaxNo = addedN7.TaxNo,
                                        TaxAmt = Convert.ToString(newN7Tax),
                                        TaxCode = "N7"
                                    }); 
                                }
                            }
                            else
                            {
                                    var N7Tax = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.N7Tax)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                                    var newN7Tax = N7Tax;
                                    // A new N7 tax is filed only for a positive difference.
                                    if (N7Tax > 0)
                                    {
                                        blnSaveFare = UpdateFare("FBUTAX" + itotTax.ToString() + "/" + Convert.ToInt64(newN7Tax) + "N7");
                                        if (blnSaveFare)
                                        {
                                            addedTax.Add(new Tax()
                                            {
                                                TaxNo = itotTax,
                                                TaxAmt = Convert.ToString(newN7Tax),
                                                TaxCode = "N7"
                                            });
                                        }
                                    }

                                    itotTax++;
                            }
                        }
                    }

                    // mJnTaxAmt is read as "<slot>~<amount>". For example, "~300" files K3 in slot
                    // itotTax and "2~300" files it in slot 2. A value without '~' throws
                    // IndexOutOfRangeException on index 1.
                    if (mJnTaxAmt.Length > 0)
                    {
                        //**** FOR JN MF TAX *******
                        string[] JnTaxAndTaxNo = mJnTaxAmt.ToString().Split('~');

                        int taxNo = itotTax;
                        if (JnTaxAndTaxNo[0] == "1") { taxNo = 1; }
                        if (JnTaxAndTaxNo[0] == "")
                        {
                            // The K3 amount is the rounded service tax plus the JN amount. For
                            // example, 180.6 and 300 give 181 + 300 = 481.
                            blnSaveFare = UpdateFare("FBUTAX" + taxNo + "/" + (Convert.ToInt64(dblServTax) + Convert.ToInt64(JnTaxAndTaxNo[1])) + "K3");
                            if (blnSaveFare) {
                                addedTax.RemoveAll(x => x.TaxCode == "K3");
                                addedTax.Add(new Tax() { TaxNo = taxNo, TaxAmt = (Convert.ToInt64(dblServTax) + Convert.ToInt64(JnTaxAndTaxNo[1])).ToString(), TaxCode = "K3" });
                            }
                          
                        }
                        else
                        {

                            blnSaveFare = UpdateFare("FBUTAX" + JnTaxAndTaxNo[0] + "/" + (Convert.ToInt64(dblServTax) + Convert.ToInt64(JnTaxAndTaxNo[1])) + "K3");
                            if (blnSaveFare)
                            {
                                addedTax.RemoveAll(x => x.TaxCode == "K3");
                                addedTax.Add(new Tax() { TaxNo = Convert.ToInt32(JnTaxAndTaxNo[0]), TaxAmt = (Convert.ToInt64(dblServTax) + Convert.ToInt64(JnTaxAndTaxNo[1])).ToString(), TaxCode = "K3" });
                            }
                            
                        }
                       
                        // Either branch's failure is caught here, after addedTax has been updated
                        // only on success.
                        if (!blnSaveFare)
                        {
                            return false;
                        }
                        itotTax++;
                    }
                    else if (dblServTax>0)
                    {
                        
                        // Without a JN amount, a positive service tax is filed as K3 in the next
                        // slot, using its double text.
                        blnSaveFare = UpdateFare("FBUTAX" + itotTax.ToString() + "/" + dblServTax + "K3"); //K3  
                        if (!blnSaveFare)
                        {
                            return false;
                        }
                        addedTax.RemoveAll(x => x.TaxCode == "K3");
                        addedTax.Add(new Tax()
                        {
                            TaxNo = itotTax,
                            TaxAmt = dblServTax.ToString(),
                            TaxCode = "K3"
                        });
                        itotTax++;
                    }
                }

                // The total command comes after all tax lines so it covers them. SaveFare then
                // commits the fare.
                blnSaveFare = UpdateFare("FBUTTL/");
                if (!blnSaveFare)
                {
                    return false;
                }
                if (!SaveFare())
                {
                    return false;
                }


                // A blank fare number box means the fare number is read back from the host, and a
                // result of "0" counts as a failed save.
                if (txtFareNo.Text.Trim().Length == 0)
                {
                    mLastFareFileNo = clsFP.GetLastFarefiledNo(TE);
                    if (mLastFareFileNo == "0")
                    {
                        MessageBox.Show("Unable to save Quoted fare", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        return false;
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
        /// Commits the manual fare with "FBF", saves the booking, ends the transaction with "ER",
        /// and decides success from the response text. Several host messages send the user on to
        /// another step, such as rebuilding the itinerary or refreshing, while this method still
        /// returns false.
        /// </summary>
        private bool SaveFare()
        {
            try
            {
                string fareConstruction = string.Empty;
                string strTkt = string.Empty;
                // Host responses use '@' between lines, which is why the messages below replace it
                // with Environment.NewLine.
                string strCommand = clsFP.SendCommandAndGetResult("FBF");
                if (strCommand.Contains("MANUAL FARE FILED - TOTAL GENERATED") ||
                    strCommand.Contains("FBF@ MANUAL FARE FILED"))
                {
                    // When the save fails, strCommand holds the failure text, and "IR" is sent
                    // before the text is examined.
                    if (!SavePNR(true, out strCommand))
                    {
                        clsFP.SendCommand("IR");
                        if (strCommand.Contains("SIMULTANEOUS CHANGES TO BOOKING FILE"))
                        {
                            // After simultaneous changes, the itinerary is rebuilt and the ticket
                            // step is advanced, but this call still reports failure.
                            string strStatus = CreateitineraryFQ();
                            if (strStatus == "SUCCESS")
                            {
                                btnTktNext.PerformClick();
                            }
                        }
                        else if (strCommand.Contains("DUPLICATE FILED FARES EXIST"))
                        {
                            MessageBox.Show(strCommand.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            clsFP.SendCommand("IR");
                            btnRefresh.PerformClick();
                            return false;
                        }
                        
                        return false;
                    } 

                    // "ER" is sent twice and both responses are logged, but only the second is
                    // examined.
                    strCommand = clsFP.SendCommandAndGetResult("ER");
                    clsFP.FPCommandLog(strCommand);
                    strCommand = clsFP.SendCommandAndGetResult("ER");
                    clsFP.FPCommandLog(strCommand);
                    // RuleNotAttachedWarning may return a different response text, and the checks
                    // below use that text.
                    strCommand = RuleNotAttachedWarning(strCommand);//check for Rule is not attached warning
                    // A mandatory-rule response goes through UpdateRula and then the checks below.
                    // Otherwise any response containing '*' counts as success at once.
                    if (strCommand.Contains("RULE - END MANDATORY"))
                    {
                        UpdateRula(strCommand);
                    }
                    else if (strCommand.Contains("*"))
                    {
                        return true;
                    }
                    clsFP.SendCommand("IR");
                    // Substring(0, 2) throws on a response shorter than two characters. These
                    // markers, or the value held in mGalPNR, mean one more "ER" is needed.
                    if ((strCommand.Substring(0, 2) == "FQ") || strCommand.Contains("SINGLE ITEM FIELD") || strCommand.Contains("TO ENSURE FARE GUARANTEE - TICKET NOW") || strCommand.Contains("BAG 1 -") ||
                        strCommand.Contains(mGalPNR) || strCommand.Contains("MODIFY BOOKING"))
                    {
                        strCommand = clsFP.SendCommandAndGetResult("ER");

                        // The final "ER" succeeds only when it starts with FQ, reports MODIFY
                        // BOOKING, or contains the value in mGalPNR. Any other text is shown to
                        // the user as the error.
                        if ((strCommand.Substring(0, 2) == "FQ") || strCommand.Contains("MODIFY BOOKING") || strCommand.Contains(mGalPNR))
                        {
                            return true;
                        }
                        else
                        {
                            MessageBox.Show(strCommand.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            return false;
                        }
                    }

                    else
                    {
                        MessageBox.Show(strCommand.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(strCommand.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch
            {
                throw;
            }
            


        }
    }
}
