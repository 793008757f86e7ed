/*
 * Builds and maintains the reissue form's fare and tax comparison grid, and runs the
 * exchange-ticket modifier exchange with the host system. InitializeFareGrid clears grdTaxFare and
 * refills it in a fixed row order: fare, taxes, change fee, no-show, GST and N7 rows, each with a
 * subtotal, then a grand total. It reads shared form state such as mPNRTicket, mFareFiled, mChgFee
 * and mCurrency, and it must run after grdAddRemoveTaxes is filled, because the tax row reads that
 * grid. grdAddRemoveTaxes_CellEndEdit keeps each tax row's ticketed, new and additional-collection
 * values in step and recalculates the totals. UpdateReIssueTMU sends TMU commands through clsFP,
 * reshapes the reply into fixed-width lines and sets the add-collect or refund controls from the
 * host's answer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Net.NetworkInformation;
using MIRETOR;



namespace ReIssue
{
    public partial class frmReissue : System.Windows.Forms.Form
    {
        #region USer Define Function
        /*==============================================================================================
        ' <summary>   Define the header for Fare Granit. </summary>
        ===============================================================================================*/
        private void InitializeFareGrid()
        {

            try
            {
                // Only the first PNR ticket is used; an empty lstPNRTicket throws, and the outer
                // catch rethrows it to the caller.
                PNRTicket objPNR = lstPNRTicket[0];

                // These locals are reused for different rows as the grid is built. NewBasefare
                // becomes the running grand total, and PMUChangeFee is never assigned here, so it
                // stays 0.
                double OldBaseFare = 0;
                double DiffBaseFare = 0;
                double NewBasefare = 0;
                double finalTbaseFare = 0;
                double PMUChangeFee = 0;
                double noShow = 0;

                // The data source is detached and the rows are cleared first, so each added row's
                // index counts up from 0. Later code depends on those positions, such as Rows[0]
                // and Rows[3].
                grdTaxFare.DataSource = null;
                grdTaxFare.Rows.Clear();
                grdTaxFare.ColumnCount = Convert.ToInt16(clsCommon.TaxFare.totalCols);
                grdTaxFare.ReadOnly = false;

                //Name the Columns

                grdTaxFare.AutoGenerateColumns = false;

                // The label column stays editable and wraps its text, so long captions such as the
                // GST-included one fit on several lines.
                int i3 = Convert.ToInt16(clsCommon.TaxFare.Lable);
                grdTaxFare.Columns[i3].HeaderText = "";
                grdTaxFare.Columns[i3].Width = 250;
                grdTaxFare.Columns[i3].ReadOnly = false;
                grdTaxFare.Columns[i3].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdTaxFare.Columns[i3].SortMode = DataGridViewColumnSortMode.NotSortable;

                i3 = Convert.ToInt16(clsCommon.TaxFare.Old);
                grdTaxFare.Columns[i3].HeaderText = "Old";
                grdTaxFare.Columns[i3].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdTaxFare.Columns[i3].Width = 90;
                grdTaxFare.Columns[i3].ReadOnly = true;
                grdTaxFare.Columns[i3].SortMode = DataGridViewColumnSortMode.NotSortable;

                i3 = Convert.ToInt16(clsCommon.TaxFare.New);
                grdTaxFare.Columns[i3].HeaderText = "New";
                grdTaxFare.Columns[i3].ReadOnly = true; 
                grdTaxFare.Columns[i3].Width = 90;
                grdTaxFare.Columns[i3].SortMode = DataGridViewColumnSortMode.NotSortable;


                i3 = Convert.ToInt16(clsCommon.TaxFare.Difference);
                grdTaxFare.Columns[i3].HeaderText = "Difference";
                grdTaxFare.Columns[i3].ReadOnly = true;
                grdTaxFare.Columns[i3].Width = 100;
                grdTaxFare.Columns[i3].SortMode = DataGridViewColumnSortMode.NotSortable;

                int i1 = grdTaxFare.Rows.Add();

                finalTbaseFare = Convert.ToDouble(mFBaseFare);

                if (clsCommon.IsNumaric(objPNR.BaseFare))
                {
                    // For a Q SURCHARGE change fee with a known previous-ticket base fare, that
                    // fare is the old value; otherwise the current ticket's base fare is used.
                    if (mPNRTicket.PreviousTicketBaseFare != "" && mPNRTicket.PreviousTicketBaseFare != null && mChgFee.ChangeFeeType == "Q SURCHARGE")
                    {
                        OldBaseFare = Convert.ToDouble(mPNRTicket.PreviousTicketBaseFare);
                    }
                    else
                    {
                        OldBaseFare = Convert.ToDouble(objPNR.BaseFare);
                    }

                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Old)].Value = OldBaseFare;
                    // The difference is new minus old. For example, a new fare of 12000 against an
                    // old fare of 10000 gives 2000.
                    DiffBaseFare = (finalTbaseFare - OldBaseFare);

                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].ReadOnly = false;
                    
                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = Convert.ToString(DiffBaseFare);
                    // Row 0 is the fare row just added. The difference is read back from the cell,
                    // stored as mPNRTicket.OldBaseFare and seeds the grand total.
                    NewBasefare = Convert.ToDouble(grdTaxFare.Rows[0].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);

                    mPNRTicket.OldBaseFare = NewBasefare;
                }
                else
                {
                    // A non-numeric base fare is shown as raw text in both Old and Difference, and
                    // both cells stay editable. NewBasefare stays 0, so the fare adds nothing to
                    // the grand total.
                    OldBaseFare = 0;
                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Old)].Value = objPNR.BaseFare;
                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = objPNR.BaseFare;
                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].ReadOnly = false;
                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Old)].ReadOnly = false;
                }

                // The fare difference is copied as a string whichever branch ran.
                mFareFiled.DiffBaseFare = Convert.ToString(grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);

                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "Fare";

                //Read Only Modifiation
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    // In the Post Issuance Facilitator application, the fare difference cannot be
                    // edited.
                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].ReadOnly = true;
                }

                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.New)].Value = finalTbaseFare;
                

                int index1 = Convert.ToInt16(clsCommon.TaxFare.Difference);
                int iOldColumn = Convert.ToInt16(clsCommon.TaxFare.Old);
                int iNewColumn = Convert.ToInt16(clsCommon.TaxFare.New);

                try
                {
                    // The tax row takes its values from the second-to-last row of
                    // grdAddRemoveTaxes. The ticketed tax becomes Old and the additional
                    // collection becomes the difference. Any failure is ignored. If the row lookup
                    // throws, both values keep their fare-row contents. If only the parse fails,
                    // Old becomes 0.
                    int index = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection);
                    double.TryParse(Convert.ToString(grdAddRemoveTaxes.Rows[grdAddRemoveTaxes.Rows.Count - 2].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax)].Value), out OldBaseFare);
                    DiffBaseFare = Convert.ToDouble(grdAddRemoveTaxes.Rows[grdAddRemoveTaxes.Rows.Count - 2].Cells[index].Value);
                }
                catch
                {
                }

                // Don not change the sequence.
                i1 = grdTaxFare.Rows.Add();
                // New is Old plus the difference. For example, taxes of 300 with 50 collected show
                // 350.
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "Total Taxes";
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Old)].Value = OldBaseFare;
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.New)].Value = OldBaseFare + DiffBaseFare;
               
                grdTaxFare.Rows[i1].Cells[index1].Value = DiffBaseFare;
                // Running grand total: fare difference plus tax difference.
                NewBasefare = DiffBaseFare + NewBasefare;

                i1 = grdTaxFare.Rows.Add();
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "Total";
                // The row is picked by the TaxFarerow.Total index, not by i1, so this colours
                // whichever row that index names.
                grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.Total)].Cells[index1].Style.BackColor = Color.SandyBrown;
             
                string CFtype = string.Empty;
                string cFeeCurrency = string.Empty;
                double cFAmount = 0;

                string strChangeFeeAmount = string.Empty;

                cFeeCurrency = mFareFiled.changeFeeCurrency;
                strChangeFeeAmount = mFareFiled.changeFeeAmount;
                cFAmount = Convert.ToDouble(mFareFiled.changeFeeAmount);
                noShow = mFareFiled.noShowAmount;

                // A fee filed in another, non-empty currency is converted into mCurrency. This
                // happens only for amounts above zero, so zero stays zero.
                if (cFeeCurrency != mCurrency && cFeeCurrency != "")
                {
                    if (cFAmount > 0)
                        cFAmount = clsFP.ConverteToBaseFareCurrency(cFAmount.ToString(), mCurrency, cFeeCurrency);
                    
                    if (noShow > 0)
                        noShow = clsFP.ConverteToBaseFareCurrency(noShow.ToString(), mCurrency, cFeeCurrency);
                }

                // CFtype is still empty here, so mdomIntChangeFee is set to an empty string.
                mdomIntChangeFee = CFtype;

                //Modified to accomodate the custom change fee values.
                i1 = grdTaxFare.Rows.Add();
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "Change Fee (in " + mCurrency + ")";
                grdTaxFare.Rows[i1].Cells[index1].Value = cFAmount;

                // The cell is cleared when the fee currency is null, or when it is blank and the
                // amount is zero.
                if (cFeeCurrency == null || cFeeCurrency.Trim().Length == 0 && cFAmount == 0)
                {
                    grdTaxFare.Rows[i1].Cells[index1].Value = "";
                }

                // The converted change fee joins the grand total.
                NewBasefare = NewBasefare + cFAmount;

                // With no change fee, the service-tax combo goes back to its first entry.
                if (cFAmount == 0)
                    cmbServiceTax.SelectedIndex = 0;

                // For a foreign-currency fee, the Old and New cells show the original currency and
                // amount, and the Difference cell holds the converted value.
                if (cFeeCurrency != null && cFeeCurrency != mCurrency  && cFeeCurrency.Trim().Length > 0)
                {
                    grdTaxFare.Rows[i1].Cells[iOldColumn].Value = cFeeCurrency;
                    grdTaxFare.Rows[i1].Cells[iNewColumn].Value = strChangeFeeAmount;
                    grdTaxFare.Rows[i1].Cells[iNewColumn].Style.Alignment = DataGridViewContentAlignment.BottomLeft;
                    grdTaxFare.Rows[i1].Cells[iOldColumn].Style.Alignment = DataGridViewContentAlignment.BottomRight;
                    
                    grdTaxFare.Rows[i1].Cells[index1].Style.BackColor = Color.SandyBrown;
                }
                else
                {
                    grdTaxFare.Rows[i1].Cells[index1].ReadOnly = false;
                    grdTaxFare.Rows[i1].Cells[index1].Style.BackColor = Color.White;
                }

                // All three value cells of the change-fee row are editable whichever branch ran
                // above.
                grdTaxFare.Rows[i1].Cells[index1].ReadOnly = false;
                grdTaxFare.Rows[i1].Cells[iOldColumn].ReadOnly = false;
                grdTaxFare.Rows[i1].Cells[iNewColumn].ReadOnly = false;

                // The label still carries its designer text only on first use, so the filed-fare
                // information replaces it once. The label is hidden only if that information is
                // itself the designer text.
                if (lblChangeFee.Text == "lblChangeFee")
                    lblChangeFee.Text = mFareFiled.information;

                if (lblChangeFee.Text == "lblChangeFee")
                {
                    lblChangeFee.Visible = false;
                }


                i1 = grdTaxFare.Rows.Add();
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "No-Show";
                // The Old cell of the no-show row is a fixed "Tax Code" caption, not an amount, so
                // it is locked.
                grdTaxFare.Rows[i1].Cells[index1].Value = noShow;
                grdTaxFare.Rows[i1].Cells[iOldColumn].Value = "Tax Code";
                grdTaxFare.Rows[i1].Cells[iOldColumn].ReadOnly = true;

                // Without a no-show amount, GST on no-show cannot be chosen.
                if (noShow == 0)
                {
                    cmbGSTonNOShow.Enabled = false;
                }

                // Subtotal of the change fee and no-show. For example, 1500 + 500 gives 2000. The
                // N7 tax below is computed from this value.
                double dblOldTotalBaseChangeFee = cFAmount + noShow;

                i1 = grdTaxFare.Rows.Add();
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "Total";
                grdTaxFare.Rows[i1].Cells[index1].Style.BackColor = Color.SandyBrown;
                grdTaxFare.Rows[i1].Cells[index1].Value = dblOldTotalBaseChangeFee;
                grdTaxFare.Rows[i1].Cells[index1].ReadOnly = true;

                i1 = grdTaxFare.Rows.Add(); // GST on Change fee.
                // When STax is "I", GST is included in the change fee, so its cell is 0 and the
                // service-tax combo is disabled.
                if (mChgFee.STax == "I")
                {
                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "GST on Change fee (Included in change Fee)";
                    grdTaxFare.Rows[i1].Cells[index1].Value = 0;
                    grdTaxFare.Rows[i1].Cells[index1].ReadOnly = true;
                    // Resizes the row just added so the long caption fits.
                    grdTaxFare.AutoResizeRow(i1);
                    cmbServiceTax.Enabled = false;
                }
                else
                {
                    grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "GST on Change fee";
                    grdTaxFare.Rows[i1].Cells[index1].Value = PMUChangeFee;
                    grdTaxFare.Rows[i1].Cells[index1].ReadOnly = true;
                    cmbServiceTax.Enabled = true;
                }

                i1 = grdTaxFare.Rows.Add(); // GST on No-Show.
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "GST on No-Show";
                grdTaxFare.Rows[i1].Cells[index1].Value = PMUChangeFee;
                grdTaxFare.Rows[i1].Cells[index1].ReadOnly = true;

                i1 = grdTaxFare.Rows.Add(); //N7 Tax
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "N7 Tax";
                grdTaxFare.Rows[i1].Cells[index1].Value = 0;

                //Make N7 Tax as Read Only to bypass calculation.
                grdTaxFare.Rows[i1].Cells[index1].ReadOnly = true;

                // The airport is kept for the N7 group check after the grand total.
                string firstDepartureAirport = mPNRTicket.FirstDepartureAirport;
                // N7 applies when the airport check passes and either class index 2 is selected,
                // or the ticket number starts with "176" with class index 1 or 2. It is then 1
                // percent of the subtotal; for example, 2000 gives 20. The class combo is reset
                // only later, so this test uses the selection made before the reset.
                if (IsFirstDepartureAirportExist(mPNRTicket.FirstDepartureAirport) && (cmbClass.SelectedIndex == 2 || Convert.ToString(mPNRTicket.TicketNumber).ToString().StartsWith("176") && (cmbClass.SelectedIndex == 2 || cmbClass.SelectedIndex == 1)))
                {
                    double ValueForFormulaCalculation = (dblOldTotalBaseChangeFee * Convert.ToDouble(1) / 100);
                    grdTaxFare.Rows[i1].Cells[index1].Value = ValueForFormulaCalculation;
                }

                // The GST amount, 0 in this method, joins the grand total.
                NewBasefare = NewBasefare + PMUChangeFee;

                i1 = grdTaxFare.Rows.Add();
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "Total";
                grdTaxFare.Rows[i1].Cells[index1].Value = PMUChangeFee;
                grdTaxFare.Rows[i1].Cells[index1].ReadOnly = true;
                grdTaxFare.Rows[i1].Cells[index1].Style.BackColor = Color.SandyBrown;

                i1 = grdTaxFare.Rows.Add();
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "Grand Total";
                grdTaxFare.Rows[i1].Cells[index1].Style.ForeColor = Color.White;
                grdTaxFare.Rows[i1].Cells[index1].Style.BackColor = Color.SandyBrown;
                grdTaxFare.Rows[i1].Cells[0].Style.BackColor = Color.SandyBrown;
                grdTaxFare.Rows[i1].Cells[1].Style.BackColor = Color.SandyBrown;
                grdTaxFare.Rows[i1].Cells[2].Style.BackColor = Color.SandyBrown;
                // Grand total is fare difference + tax difference + change fee + GST. For example,
                // 2000 + 50 + 1500 + 0 gives 3550; the no-show is not part of this sum.
                grdTaxFare.Rows[i1].Cells[index1].Value = NewBasefare;

                // When the airport check passes, the N7 group is shown and the class combo is
                // reset to its first entry.
                if (IsFirstDepartureAirportExist(firstDepartureAirport))
                {
                    cmbClass.SelectedIndex = 0;
                    grpN7Tax.Visible = true;
                }
                else
                    grpN7Tax.Visible = false;


                // For MU ticket select the Service Tax entry.
                if (mPNRTicket != null && mPNRTicket.PlattingCarrier != null && mPNRTicket.PlattingCarrier.Trim().ToUpper() == "MU")
                {
                    // For MU as the plating carrier, the service-tax combo is set to entry 4. This
                    // overrides the reset above when the change fee is 0.
                    cmbServiceTax.SelectedIndex = 4;
                }

                i1 = grdTaxFare.Rows.Add();
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "GST On Change Fee (%)";
                grdTaxFare.Rows[i1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Style.BackColor = Color.LightBlue;
                grdTaxFare.Rows[i1].Height = 24;
                // The percentage caption is also written to the row after the one just added. That
                // row must already exist, or the exception reaches the outer catch.
                grdTaxFare.Rows[i1 + 1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Value = "GST On No-Show (%)";
                grdTaxFare.Rows[i1 + 1].Cells[Convert.ToInt16(clsCommon.TaxFare.Lable)].Style.BackColor = Color.LightBlue;
                grdTaxFare.Rows[i1 + 1].Height = 24;

                // Free Ticket Validation, when the user select the frremain change.
                if (chkInvChanges.Checked)
                {
                    // Counting from the cleared grid, row 3 is the change-fee row. For these
                    // changes it is zeroed, and the grid, the tax grid, the service tax and the
                    // change-fee group are all locked.
                    grdTaxFare.Rows[3].Cells[3].Value = "0";
                    grdTaxFare.Enabled = false;

                    cmbServiceTax.SelectedIndex = cmbServiceTax.FindStringExact("0");

                    grdAddRemoveTaxes.Enabled = false;
                    cmbServiceTax.Enabled = false;
                    grpChangeFee.Enabled = false;
                }

                // Totals are recalculated only once every row exists and all overrides above have
                // been applied.
                CalculateTotalTax();


                //No-Show: read only in case of Q Surcharge and EMD, editable otherwise.
                int tmpNoShowrow = Convert.ToInt16(clsCommon.TaxFarerow.NoShow);
                // The NoShow row's New cell is locked for Q SURCHARGE and EMD fee types. Every
                // other type, including TAX, leaves it editable.
                grdTaxFare.Rows[tmpNoShowrow].Cells[iNewColumn].ReadOnly = false;

                if (mChgFee.ChangeFeeType == "Q SURCHARGE")
                    grdTaxFare.Rows[tmpNoShowrow].Cells[iNewColumn].ReadOnly = true;
                else if (mChgFee.ChangeFeeType == "TAX")
                    grdTaxFare.Rows[tmpNoShowrow].Cells[iNewColumn].ReadOnly = false;
                else if (mChgFee.ChangeFeeType == "EMD")
                    grdTaxFare.Rows[tmpNoShowrow].Cells[iNewColumn].ReadOnly = true;
            }
            catch
            {
                // Failures reach the caller unchanged; this method shows no message itself.
                throw;
            }

        }

        /// <summary>
        /// Returns new minus old. For example, old 100 and new 150 give 50, and a drop gives a
        /// negative result.
        /// </summary>
        private double getDiffAmount(double oldAmount, double newAmount)
        {
            try
            {
                double DiffAmt = newAmount - oldAmount;
                return DiffAmt;
            }
            catch (Exception)
            {
                throw;
            }
        }
        

        /// <summary>
        /// From row 2 down, in column indexes below 3, the top, left and right borders are left
        /// out, so those cells read as one block. Painting errors are shown in a message box rather
        /// than thrown.
        /// </summary>
        private void grdTaxFare_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex > 1 && e.ColumnIndex < 3)
                {
                    e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                    e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void grdTaxFare_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {


        }

        private void grdAddRemoveTaxes_CellLeave(object sender, DataGridViewCellEventArgs e)
        {

        }

        /*==============================================================================================
       ' <summary>   Fill content into Taxes Grid for Difference bettween old and New taxes.. </summary>
       ===============================================================================================*/
        private void grdAddRemoveTaxes_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

            // AddCollect is read before the column is checked, so a non-numeric value there
            // throws. The message box then shows it and CalculateTotalTax is skipped.
            try
            {
                int rowId = e.RowIndex;
                double AddCollect = Convert.ToDouble(grdAddRemoveTaxes.Rows[e.RowIndex].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection)].Value);
                int index = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.ZPXF);

                // Value of Additional Collection textbox is changed
                if (e.ColumnIndex == Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection))
                {

                    // An edit of the additional collection sets the new tax to ticketed plus
                    // additional. For example, 300 + 50 gives 350. The stored original values are
                    // read, but none of them is used in the calculation.
                    string TaxCode = Convert.ToString(grdAddRemoveTaxes.Rows[e.RowIndex].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TaxCode)].Value);
                    double tempAdditionalCollection = Convert.ToDouble(grdAddRemoveTaxes.Rows[e.RowIndex].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgAdditionalCollection)].Value);
                    double tempFQTax = Convert.ToDouble(grdAddRemoveTaxes.Rows[e.RowIndex].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgFQTax)].Value);
                    double tempTicketedTax = Convert.ToDouble(grdAddRemoveTaxes.Rows[e.RowIndex].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax)].Value);

                    grdAddRemoveTaxes.Rows[e.RowIndex].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax)].Value = tempTicketedTax + AddCollect;

                    // Only XF or ZP taxes with a positive additional collection open the ZPXF
                    // column for input. Any other case locks it, greys it and clears it.
                    if ((TaxCode == "XF" || TaxCode == "ZP") && AddCollect > 0)
                    {
                        grdAddRemoveTaxes.Columns[index].Visible = true;
                        grdAddRemoveTaxes.Rows[rowId].Cells[index].ReadOnly = false;
                        grdAddRemoveTaxes.Rows[rowId].Cells[index].Style.BackColor = Color.White;
                    }
                    else
                    {

                        grdAddRemoveTaxes.Rows[rowId].Cells[index].ReadOnly = true;
                        grdAddRemoveTaxes.Rows[rowId].Cells[index].Style.BackColor = Color.Gray;
                        grdAddRemoveTaxes.Rows[rowId].Cells[index].Value = "";
                    }
                }

                // Value of Ticketed Tax or New Tax Column is changed.
                else if (e.ColumnIndex == Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax) || e.ColumnIndex == Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax))
                {
                    double AdditionalCollect = 0;

                    // An edit of the ticketed or new tax derives the additional collection the
                    // other way, as new minus ticketed. For example, 350 − 300 gives 50.
                    AdditionalCollect = Convert.ToDouble(grdAddRemoveTaxes.Rows[rowId].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax)].Value) - Convert.ToDouble(grdAddRemoveTaxes.Rows[rowId].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax)].Value);
                    grdAddRemoveTaxes.Rows[rowId].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection)].Value = AdditionalCollect;

                }

                // Validation on ZP and XF Tax Code, if the amount becomes zero
                else if (e.ColumnIndex == Convert.ToInt16(clsCommon.EnmgrdFQTktTax.ZPXF) && AddCollect == 0)
                {
                    // An edit of ZPXF locks and clears the ZPXF cell only when the row's
                    // additional collection is 0.
                    grdAddRemoveTaxes.Rows[rowId].Cells[index].ReadOnly = true;
                    grdAddRemoveTaxes.Rows[rowId].Cells[index].Style.BackColor = Color.Gray;
                    grdAddRemoveTaxes.Rows[rowId].Cells[index].Value = "";
                }

                // Totals are recalculated after every successful edit, whichever column changed.
                CalculateTotalTax();
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        // For Exchange Tickets
        private bool UpdateReIssueTMU(out string lstrResult)
        {
            try
            {
                String[] lResult;
                String line = string.Empty;
                string LastSegmentRecord = string.Empty;
                string LastSegment = string.Empty;

                // IR is sent before the modifier command.
                clsFP.SendCommand("IR");

                PNRTicket objPNR = lstPNRTicket[0];

                // The modifier command joins the last fare-file number, FEX and the first 13
                // characters of the ticket number. A shorter ticket number throws.
                lstrResult = clsFP.SendCommandAndGetResult2("TMU" + mLastFareFileNo + "FEX" + objPNR.TicketNumber.Substring(0, 13));
                clsFP.FPCommandLog(lstrResult);

                // If a modifier already exists, the F@ variant is sent as well. Its reply goes to
                // LastSegmentRecord, and lstrResult still holds the first reply.
                if (lstrResult.Contains("MODIFIER ALREADY EXISTS"))
                {
                    LastSegmentRecord = clsFP.SendCommandAndGetResult("TMU" + mLastFareFileNo + "F@");
                }

                // Without the exchange-ticket marker, the reply is shown with each @ turned into a
                // line break, and the method returns false.
                if (!lstrResult.Contains("*EX **TICKET FOR**:"))
                {
                    MessageBox.Show(lstrResult.Replace("@", "\n"), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                lstrResult = lstrResult.Replace("»", "").Trim();
                string[] ResultLines = lstrResult.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Lines are searched from the last back to index 1, never index 0. The first line
                // longer than 17 characters gives the 7 characters from offset 17, so that line
                // needs at least 24 characters.
                for (int i = ResultLines.Length - 1; i > 0;)
                {
                    line = ResultLines[i].Trim();
                    if (line.Length > 17)
                    {
                        LastSegment = line.Substring(17, 7);
                        break;
                    }

                    i--;
                }
                // For IT and BT fare types, the dotted TTL VALUE field is filled with currency
                // plus base fare, padded with dots to the field width. A blank base-fare currency
                // first falls back to the global currency.
                if (mPNRTicket.FareType == "IT" || mPNRTicket.FareType == "BT")
                {
                    if (lstrResult.Contains("TTL VALUE:·" + clsCommon.glbCurrency + "........."))
                    {
                        lstrResult = lstrResult.Replace("TTL VALUE:·" + clsCommon.glbCurrency + ".........", "TTL VALUE:·" + (mPNRTicket.BaseFareCurrency + mPNRTicket.BaseFare).PadRight(12, '.'));
                        MessageBox.Show(lstrResult+"1"); 
                    }
                    else
                    {
                        if (mPNRTicket.BaseFareCurrency == null || mPNRTicket.BaseFareCurrency == "")
                        {
                            mPNRTicket.BaseFareCurrency = clsCommon.glbCurrency;
                        }
                        lstrResult = lstrResult.Replace("TTL VALUE:·" + "...........", "TTL VALUE:·" + (mPNRTicket.BaseFareCurrency + txtITBTBaseFare.Text).PadRight(11, '.'));
                        MessageBox.Show(lstrResult + "2"); 
                    }
                }
                // UpdatePartialReissue may rewrite the text through the ref argument. A false
                // result sends IR again and returns false.
                if(UpdatePartialReissue(ref lstrResult))
                {
                    lstrResult = lstrResult.Replace("»", "").Trim();
                    ResultLines = lstrResult.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    string sTx = string.Empty;

                    // The reply is rebuilt as one fixed-width string: the first line padded to 63
                    // characters, the rest to 64. A line containing " 8:·" gets a trailing space
                    // before padding. Longer lines are not cut.
                    for (int i = 0; i < ResultLines.Length; i++)
                    {
                        if (i == 0)
                        {
                            line = ResultLines[i].PadRight(63);
                        }
                        else if (ResultLines[i].Contains(" 8:·"))
                        {
                            line = ResultLines[i] + " ";
                            line = line.PadRight(64);
                        }
                        else
                        {
                            line = ResultLines[i].PadRight(64);
                        }

                        sTx = sTx + line;
                    }
                    lstrResult = sTx;

                    // The rebuilt text is sent back as a single command, and its reply decides the
                    // outcome below.
                    lstrResult = clsFP.SendCommandAndGetResult(lstrResult.Trim());


                    if (lstrResult.Contains("*MR       TOTAL ADD COLLECT"))
                    {
                        // On an add-collect reply, the first token after character 29 is the
                        // amount. It is shown in the label, kept in its Tag and placed in the cash
                        // field.
                        lResult = lstrResult.Substring(29).Trim().Split(' ');
                        lblAddCollection.Text = "Add Collect " + lResult[0];
                        lblAddCollection.Tag = lResult[0];
                        txtFop1Cash.Text = lResult[0];

                        grpAddCollect.Visible = true;
                        grpRefund.Visible = false;
                        chkAgreeAmount.Visible = true;
                        chkAgreeAmount.Top = 130;
                        
                        String[] lresult = lstrResult.Split('@');

                        // Card details follow the first '@' as '*'-separated parts. Part 0 gives
                        // the card code (characters 3–4) and number, part 1 the expiry month and
                        // year, and part 2 the approval code with dots removed. A part too short
                        // for its reads throws, and the remaining fields are skipped silently.
                        if (lresult.Length > 1 && lresult[1].Contains("*"))
                        {
                            lresult = lresult[1].Split('*');

                            try
                            {
                                txtFop1CardCode.Text = Convert.ToString(lresult[0].Substring(3, 2));
                                txtFop1CardNo.Text = Convert.ToString(lresult[0].Substring(5));

                                if (lresult.Length > 2)
                                {
                                    txtFop1AppCode.Text = lresult[2].Substring(1, 20).Replace(".", "");
                                }

                                // The Tags keep the values read from the host.
                                txtFop1CardCode.Tag = txtFop1CardCode.Text;
                                txtFop1CardNo.Tag = txtFop1CardNo.Text;
                                txtFop1AppCode.Tag = txtFop1AppCode.Text;

                                dtpFop1Cardexp.Value = FormatCardDate(lresult[1].Substring(1, 2), lresult[1].Substring(3));
                                dtpFop1Cardexp.Tag = dtpFop1Cardexp.Value;
                            }
                            catch
                            {
                            }
                        }
                        // Only the text before the first '@' is kept as the result.
                        lstrResult = lstrResult.Split('@')[0];
                    }
                    else if (lstrResult.Contains("TICKET MODIFIERS UPDATED"))
                    {
                        // re-validted by Agent, no amounts recalculated.
                        grpAddCollect.Visible = false;
                        // Modifiers updated with no amount due: both amount groups are hidden.
                        grpRefund.Visible = false;
                        chkAgreeAmount.Visible = false;

                        
                        
                    }
                    else if(lstrResult.Contains("*ER REFUND DUE") && lstrResult.Contains("PROCEED WITH E-TICKET EXCHANGE Y/N") ||lstrResult.Contains("*ER REFUND DUE") && lstrResult.Contains("CREATE EMD Y/N"))
                    {
                        // On a refund reply, the refund group shows the text with @, », line
                        // breaks and long space runs flattened.
                        grpAddCollect.Enabled = false;
                        grpAddCollect.Visible = false;
                        chkAgreeAmount.Top = 127;
                        lblRefund.Text = lstrResult.Replace("@", " ").Replace("»", "").Replace("\r\n", "").Replace("                                   ", " ");
                        lblRefund.Visible = true;
                        grpRefund.Top = 3;
                        grpRefund.Enabled = true;
                        grpRefund.Visible = true;
						
                        // The three endorsement fields appear only when the host asks whether to
                        // create an EMD.
                        if(lstrResult.Contains("CREATE EMD Y/N"))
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
                        // Any other reply is shown to the user and the method returns false.
                        MessageBox.Show(lstrResult, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                else
                {
                    clsFP.SendCommand("IR");
                    return false;
                }
                
              return true;
            }
            catch (Exception sqlExc)
            {
                // Exceptions are passed on to the caller.
                throw sqlExc;
            }
    }

        private DateTime FormatCardDate(string month, string year)
        {

            try
            {
                // The card month and year are parsed under the current culture with day 20, first
                // as day-month-year and then as month-day-year. If both fail, the current date is
                // returned.
                return Convert.ToDateTime("20-" + month + "-" + year);
            }
            catch
            {
                try
                {
                    return Convert.ToDateTime(month + "-20-" + year);
                }
                catch
                {
                    return DateTime.Now;
                }
            }
        }

        private string GetFopCode(string strFop)
        {

            try
            {

                // Known payment names are turned into their short codes. Any other value,
                // including null, is returned unchanged by the default branch.
                switch (strFop)
                {
                    case "CASH":
                        return "S";
                    case "CHECK":
                    case "CHEQUE":
                        return "CK";
                    case "MISCELLANEOUS":
                    case "MISC":
                        return "MS";
                    default:
                        return strFop;
                }
            }
            catch
            {
                throw;
            }

        }
        #endregion
    }
}
