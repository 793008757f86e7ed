using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MIRETOR;
using System.Data;
namespace ReIssue
{
    public partial class frmReissue : System.Windows.Forms.Form
    {
        #region Manual Fare

        /// <summary>
        /// Rebuilds the columns of both grids. blnReadOnly applies to fare basis (text form only),
        /// NVB, NVA, baggage and the whole tax grid. Stop-over stays editable, and the segment
        /// columns stay read-only.
        /// </summary>
        private void InitializeManualFareGrids(bool blnReadOnly = true)
        {

            try
            {
                // A grid with a DataSource refuses ColumnCount changes, so it is unbound first.
                // Setting the count to zero drops every column, including a combo column inserted
                // by an earlier call, before the fixed set is recreated.
                this.grdManualFare.DataSource = null;
                this.grdManualFare.ColumnCount = 0;
                this.grdManualFare.ColumnCount = Convert.ToInt16(clsCommon.EnmgrdManualFare.totalCols);
                grdManualFare.ReadOnly = false;
                grdManualFare.AutoGenerateColumns = false;

                this.grdManualFare.Columns[0].HeaderText = "";
                // The column is hidden; Mono refuses a width below MinimumWidth.
                this.grdManualFare.Columns[0].Width = this.grdManualFare.Columns[0].MinimumWidth;
                this.grdManualFare.Columns[0].Visible = false;

                int intColumnIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.Segment);
                this.grdManualFare.Columns[intColumnIndex].HeaderText = "Segment";
                this.grdManualFare.Columns[intColumnIndex].DataPropertyName = "SegmentLine";
                this.grdManualFare.Columns[intColumnIndex].ReadOnly = true;
                this.grdManualFare.Columns[intColumnIndex].Width = 310;

                intColumnIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.stopover);
                this.grdManualFare.Columns[intColumnIndex].HeaderText = "StopOver/No StopOver";
                this.grdManualFare.Columns[intColumnIndex].DataPropertyName = "StopOver";
                this.grdManualFare.Columns[intColumnIndex].ReadOnly = false;
                this.grdManualFare.Columns[intColumnIndex].Width = 215;

                intColumnIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.Farebasis);

                if (!chkInvChanges.Checked)
                {
                    this.grdManualFare.Columns[intColumnIndex].HeaderText = "Farebasis/TD";
                    this.grdManualFare.Columns[intColumnIndex].Width = 210;
                    this.grdManualFare.Columns[intColumnIndex].ReadOnly = blnReadOnly;
                }
                else
                {
                    List<string> cmbSource = new List<string>();
                    DataGridViewComboBoxColumn colFareBasis = new DataGridViewComboBoxColumn();
                    colFareBasis.HeaderText = "Farebasis/TD";
                    colFareBasis.Name = "cmb";
                    string[] arrFareBasis = mPNRTicket.FBList.Split('~');
                    // Index 0, the text before the first '~', is skipped. The rest keep first-seen
                    // order without duplicates, so "~A~B~A" gives A, B.
                    for (int i = 1; i < arrFareBasis.Length; i++)
                    {
                        if (!cmbSource.Contains(arrFareBasis[i]))
                        {
                            cmbSource.Add(arrFareBasis[i]);
                        }
                    }
                    colFareBasis.DataSource = cmbSource;

                    // Insert moves this column and all later ones one place right, so the grid
                    // then has totalCols+1 columns and totalCols is the last index.
                    this.grdManualFare.Columns.Insert(intColumnIndex,colFareBasis);
                    this.grdManualFare.Columns[Convert.ToInt16(clsCommon.EnmgrdManualFare.totalCols)].Visible = false;
                    this.grdManualFare.Columns[intColumnIndex].Width = 210;
                }

                intColumnIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.NVB);
                this.grdManualFare.Columns[intColumnIndex].HeaderText = "NVB(ddmmmyy)";
                this.grdManualFare.Columns[intColumnIndex].Width = 150;
                this.grdManualFare.Columns[intColumnIndex].ReadOnly = blnReadOnly;

                intColumnIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.NVA);
                this.grdManualFare.Columns[intColumnIndex].HeaderText = "NVA(ddmmmyy)";
                this.grdManualFare.Columns[intColumnIndex].Width = 150;
                this.grdManualFare.Columns[intColumnIndex].ReadOnly = blnReadOnly;

                intColumnIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.BG);
                this.grdManualFare.Columns[intColumnIndex].HeaderText = "BG";
                this.grdManualFare.Columns[intColumnIndex].Width = 90;
                this.grdManualFare.Columns[intColumnIndex].ReadOnly = blnReadOnly;


                this.grdManualFare.Columns[Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo)].HeaderText = "SegNo";

                intColumnIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo);
                this.grdManualFare.Columns[intColumnIndex].HeaderText = "SegmentNo";
                this.grdManualFare.Columns[intColumnIndex].Width = 150;
                this.grdManualFare.Columns[intColumnIndex].Visible = true;
                this.grdManualFare.Columns[intColumnIndex].DataPropertyName = "SegmentNumber";
                this.grdManualFare.Sort(this.grdManualFare.Columns[intColumnIndex], ListSortDirection.Ascending);
                this.grdManualFare.Columns[intColumnIndex].ReadOnly = true;

                grdManualTax.ReadOnly = blnReadOnly;
                this.grdManualFare.Sort(this.grdManualFare.Columns[Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo)], ListSortDirection.Ascending);

                //Taxes
                this.grdManualTax.DataSource = null;
                // The tax grid gets four columns: hidden serial number, code, value and hidden
                // group.
                this.grdManualTax.ColumnCount = 4;
                this.grdManualTax.AutoGenerateColumns = false;

                this.grdManualTax.Columns[0].HeaderText = "SNO";
                this.grdManualTax.Columns[0].Width = this.grdManualTax.Columns[0].MinimumWidth;
                this.grdManualTax.Columns[0].Visible = false;

                this.grdManualTax.Columns[1].HeaderText = "TAX";
                this.grdManualTax.Columns[1].Width = 150;

                this.grdManualTax.Columns[2].HeaderText = "TAX VALUE";
                this.grdManualTax.Columns[2].Width = 150;

                this.grdManualTax.Columns[3].HeaderText = "TAX GROUP";
                this.grdManualTax.Columns[3].Width = 150;
                this.grdManualTax.Columns[3].Visible = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds one row per change segment whose coupon is not USED. Fare fields and tax rows are
        /// filled only when chkInvChanges is checked. Rows are appended, and the grids are not
        /// cleared here.
        /// </summary>
        private void fillManualFareGrids(PNRTicket objPNRTicket, List<PNRSegment> lstPNRSegment)
        {
            try
            {
                int intRow = 0;
                int intFareSegHeader = Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo);
                int intFareStopOver = Convert.ToInt16(clsCommon.EnmgrdManualFare.stopover);
                int NVBIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.NVB);
                int NVAIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.NVA);
                int intFareBaggage = Convert.ToInt16(clsCommon.EnmgrdManualFare.BG);
                int intFareBasis = Convert.ToInt16(clsCommon.EnmgrdManualFare.Farebasis);
                List<PNRSegment> lstPNRSegment1 = new List<PNRSegment>();
                Tax objTax = new Tax();
                PNRSegment objFarePNRSegment = new PNRSegment();

                List<PNRSegment> filterPNRTicket = null;
                PNRSegment objORGSegment = null;

                List<Tax> lstFareTax = new List<Tax>();
                #region PNR Segments
                for (int i = 0; i < mPNRTicket.ChangeSegments.Count; i++)
                {
                    // Only the first matching segment is used, so a segment number that appears
                    // twice still gives one row.
                    filterPNRTicket = lstPNRSegment.FindAll(t => t.SegmentNumber == mPNRTicket.ChangeSegments[i].SegmentNumber && t.Coupon != "USED");
                    if (filterPNRTicket != null && filterPNRTicket.Count > 0)
                    {
                        objFarePNRSegment = filterPNRTicket[0];

                        intRow = grdManualFare.Rows.Add();
                        grdManualFare.Rows[intRow].Cells[intFareSegHeader].Value = objFarePNRSegment.SegmentNumber;

                        grdManualFare.Rows[intRow].Cells[intFareStopOver].Value = objFarePNRSegment.StopOver;
                       
                        grdManualFare.Rows[intRow].Cells[intFareBasis].Value = objFarePNRSegment.FareBasis;

                        //PEEK ISSUE GRID VALUE
                        objORGSegment = objPNRTicket.PNRAllSegmentList.Find(t => t.ArrivalAirport == filterPNRTicket[0].ArrivalAirport && t.DepartureAirport == filterPNRTicket[0].DepartureAirport);
                        if (objORGSegment != null)
                        {
                            if (objORGSegment.NotValidBefore != null && objORGSegment.NotValidBefore.Length > 0)
                            {
                                grdManualFare.Rows[intRow].Cells[NVBIndex].Value = "";
                            }
                            if (objORGSegment.NotValidAfter != null && objORGSegment.NotValidAfter.Length > 0)
                            {
                                grdManualFare.Rows[intRow].Cells[NVAIndex].Value = "";
                            }
                        }

                       
                        if (objFarePNRSegment.Baggage != null)
                        {
                            grdManualFare.Rows[intRow].Cells[intFareBaggage].Value = objFarePNRSegment.Baggage;
                        }

                        // This lookup ignores coupon status, so the segment line may come from a
                        // USED entry with the same number.
                        IEnumerable<PNRSegment> objsegsd = lstPNRSegment.FindAll(p => p.SegmentNumber == objFarePNRSegment.SegmentNumber);

                        if (objsegsd.Count() > 0)
                            grdManualFare.Rows[intRow].Cells[3].Value = objsegsd.Cast<PNRSegment>().First().SegmentLine;
                    }
                }
                #endregion

                #region FareFiled

                if (chkInvChanges.Checked)
                {
                    txtManualPlattingCarrier.Text = objPNRTicket.PlattingCarrier;
                    txtManualPlattingCarrier.Enabled = false;
                }

                if (chkInvChanges.Checked)
                {
                    // An empty original currency fills only the base fields, from BaseFare.
                    // Otherwise the Org values are the base and BaseFare becomes the equivalent. A
                    // null original currency takes the second branch.
                    if (objPNRTicket.BaseFareCurrencyOrg == "")
                    {
                        txtManualBaseFare.Text = objPNRTicket.BaseFare;
                        txtManualBaseFareCurr.Text = objPNRTicket.BaseFareCurrency;
                    }
                    else
                    {
                        txtManualBaseFare.Text = objPNRTicket.BaseFareOrg;
                        txtManualBaseFareCurr.Text = objPNRTicket.BaseFareCurrencyOrg;
                        txtManualEqvFare.Text = objPNRTicket.BaseFare;
                        txtManualEqvFareCurr.Text = objPNRTicket.BaseFareCurrency;
                    }
                    


                    txtManualFareConstruction.Text = objPNRTicket.FareLadder.Trim();

                    if (objPNRTicket.RateOfExchange != null)
                    {
                        txtManualBaseROE.Text = objPNRTicket.RateOfExchange.Trim();
                    }

                }
                #endregion FareFiled
                //**Get Taxes
                lstFareTax = objPNRTicket.TaxList;
                // Exchanges prefer the taxes that GetPreSavedTaxes leaves in mlstOrgTktTax and
                // fall back to TaxListWithoutPD when that list is empty.
                if (!mPNRTicket.IsExchange)
                {
                    lstFareTax = objPNRTicket.TaxListWithoutPD;
                }
                else
                {                   
                    GetPreSavedTaxes();
                    if (mlstOrgTktTax.Count > 0)
                    {
                        lstFareTax = mlstOrgTktTax;
                    }
                    else
                    {
                        lstFareTax = objPNRTicket.TaxListWithoutPD;
                    }

                }

                //**Fill Taxes

                if (lstFareTax != null)
                {
                    if (chkInvChanges.Checked)
                    {
                        for (int k = 0; k < lstFareTax.Count; k++)
                        {
                            objTax = lstFareTax[k];
                            intRow = grdManualTax.Rows.Add();
                            // SNO is 1-based and follows list order.
                            grdManualTax.Rows[intRow].Cells[0].Value = (k + 1).ToString();
                            grdManualTax.Rows[intRow].Cells[1].Value = objTax.TaxCode;
                            grdManualTax.Rows[intRow].Cells[2].Value = objTax.TaxAmt;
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
        /// Works like the other overload, but also skips LFTD coupons, formats NVB and NVA from the
        /// segment itself, and takes fare fields and taxes from objFareFiled.
        /// </summary>
        private void fillManualFareGrids(PNRTicket objPNRTicket, List<PNRSegment> lstPNRSegment, FareFiled objFareFiled)
        {
            try
            {
                int intRow = 0;

                int intFareSegHeader = Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo);
                int intFareStopOver = Convert.ToInt16(clsCommon.EnmgrdManualFare.stopover);
                int NVBIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.NVB);
                int NVAIndex = Convert.ToInt16(clsCommon.EnmgrdManualFare.NVA);
                int intFareBaggage = Convert.ToInt16(clsCommon.EnmgrdManualFare.BG);
                int intFareBasis = Convert.ToInt16(clsCommon.EnmgrdManualFare.Farebasis);
                List<PNRSegment> lstPNRSegment1 = new List<PNRSegment>();
                Tax objTax = new Tax();
                PNRSegment objFarePNRSegment = new PNRSegment();

                List<PNRSegment> filterPNRTicket = null;

                List<Tax> lstFareTax = new List<Tax>();
                #region PNR Segments
                for (int i = 0; i < mPNRTicket.ChangeSegments.Count; i++)
                {
                    filterPNRTicket = lstPNRSegment.FindAll(t => t.SegmentNumber == mPNRTicket.ChangeSegments[i].SegmentNumber && t.Coupon != "USED" && t.Coupon != "LFTD");

                    if (filterPNRTicket != null && filterPNRTicket.Count > 0)
                    {
                        objFarePNRSegment = filterPNRTicket[0];

                        intRow = grdManualFare.Rows.Add();
                        grdManualFare.Rows[intRow].Cells[intFareSegHeader].Value = objFarePNRSegment.SegmentNumber;

                        grdManualFare.Rows[intRow].Cells[intFareBasis].Value = objFarePNRSegment.FareBasis;

                        if (objFarePNRSegment.NotValidBefore != null && objFarePNRSegment.NotValidBefore.Length > 0)
                        {
                            // Convert.ToDateTime parses with the current culture and throws on
                            // text it cannot parse, which the catch rethrows. The output matches
                            // the ddmmmyy column header.
                            grdManualFare.Rows[intRow].Cells[NVBIndex].Value = Convert.ToDateTime(objFarePNRSegment.NotValidBefore).ToString("ddMMMyy");
                        }
                        if (objFarePNRSegment.NotValidAfter != null && objFarePNRSegment.NotValidAfter.Length > 0)
                        {
                            grdManualFare.Rows[intRow].Cells[NVAIndex].Value = Convert.ToDateTime(objFarePNRSegment.NotValidAfter).ToString("ddMMMyy");
                        }

                        if (objFarePNRSegment.Baggage != null)
                        {
                            grdManualFare.Rows[intRow].Cells[intFareBaggage].Value = objFarePNRSegment.Baggage;

                        }

                        IEnumerable<PNRSegment> objsegsd = lstPNRSegment.FindAll(p => p.SegmentNumber == objFarePNRSegment.SegmentNumber);
                        if (objsegsd.Count() > 0)
                            grdManualFare.Rows[intRow].Cells[3].Value = objsegsd.Cast<PNRSegment>().First().SegmentLine;
                    }
                }
                #endregion

                #region FareFiled
                // A filed fare is used only when it has a carrier. A partial reissue sets only the
                // carrier, locked when not empty, and never fills the tax grid.
                if (objFareFiled != null && objFareFiled.PlattingCarrier != null)
                {

                    if (mstrReIssueType != "Partial Reissue")
                    {
                        if (objFareFiled.RateOfExchange != null)
                        {
                            txtManualBaseROE.Text = objFareFiled.RateOfExchange.Trim();
                        }
                        txtManualPlattingCarrier.Text = objFareFiled.PlattingCarrier;
                        txtManualFareConstruction.Text = objFareFiled.FareConstruction.Trim();
                        txtManualBaseFare.Text = objPNRTicket.BaseFareOrg;
                        txtManualBaseFareCurr.Text = objPNRTicket.BaseFareCurrencyOrg;
                        txtManualEqvFare.Text = objPNRTicket.BaseFare;
                        txtManualEqvFareCurr.Text = objPNRTicket.BaseFareCurrency;
                    }
                    else
                    {
                        txtManualPlattingCarrier.Text = objFareFiled.PlattingCarrier;
                        if (txtManualPlattingCarrier.Text != "")
                            txtManualPlattingCarrier.Enabled = false;
                        else
                            txtManualPlattingCarrier.Enabled = true;
                    }
                    // Without a filed fare the tax list stays empty, so no tax rows are added.
                    lstFareTax = objFareFiled.lstTax;
                }
                if (objFareFiled == null || objFareFiled.PlattingCarrier == null)
                {
                    txtManualPlattingCarrier.Enabled = true;
                }

                #endregion FareFiled
                #region Fill Taxes
                if (lstFareTax != null)
                {
                    if (mstrReIssueType != "Partial Reissue")
                    {
                        for (int k = 0; k < lstFareTax.Count; k++)
                        {
                            objTax = lstFareTax[k];
                            intRow = grdManualTax.Rows.Add();
                            grdManualTax.Rows[intRow].Cells[0].Value = (k + 1).ToString();
                            grdManualTax.Rows[intRow].Cells[1].Value = objTax.TaxCode;
                            grdManualTax.Rows[intRow].Cells[2].Value = objTax.TaxAmt;
                        }
                    }
                }
                #endregion

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds and sends the manual fare for passenger mPNRTicket.PaxNo from both grids and the
        /// fare fields. It returns false after showing a message at the first failed check or
        /// rejected reply, and true only when the fare is filed. When lstFareTax is given, every
        /// tax row with both a code and a value is appended to it, grouped ones included, even if
        /// the build later fails.
        /// </summary>
        private bool BuildManualFare(List<Tax> lstFareTax = null)
        {
            try
            {
                #region Instantiate Variables
                string strsegnum = string.Empty, strTaxcode = string.Empty, strFareBasis = string.Empty, strNVB = string.Empty, strNVA = string.Empty, strBaggage = string.Empty; ;
                string strTaxValue = string.Empty, strTaxGrp = "";
                StringBuilder sbFBU = new StringBuilder();
                StringBuilder sbFareCommand = new StringBuilder();
                StringBuilder sbTaxCommand = new StringBuilder();
                StringBuilder sbFBC = new StringBuilder();
                short shortFareSegNum = 0; string strRes = "";
                int intFareBasis = Convert.ToInt16(clsCommon.EnmgrdManualFare.Farebasis);
                int intFareBaggage = Convert.ToInt16(clsCommon.EnmgrdManualFare.BG);
                List<string> FareBasisCMDLst = new List<string>();
                Tax objTax;

                #endregion

                #region Validate
                // O or X is accepted in either case, as is a cell that is empty or holds only
                // spaces; a null cell reads as empty. Anything else, including O with spaces
                // around it, is rejected.
                for (int j = 0; j < grdManualFare.Rows.Count; j++)
                {
                    string stopovervalue = Convert.ToString(grdManualFare.Rows[j].Cells[Convert.ToInt16(clsCommon.EnmgrdManualFare.stopover)].Value);
                    if (stopovervalue.ToLower() != "o" && stopovervalue.ToLower() != "x" && stopovervalue.ToLower().Replace(" ", "") != "")
                    {
                        MessageBox.Show("Please Enter O or X in stopover!!");
                        return false;
                    }
                }
                #endregion Validate
                #region FareGrid
                strsegnum = string.Empty;  sbFareCommand = new StringBuilder();sbTaxCommand = new StringBuilder();sbFBU = new StringBuilder();sbFBC = new StringBuilder();
                shortFareSegNum = 0; strFareBasis = string.Empty;
                strNVB = string.Empty; strNVA = string.Empty;
                strBaggage = string.Empty;

                intFareBasis = Convert.ToInt16(clsCommon.EnmgrdManualFare.Farebasis);
                intFareBaggage = Convert.ToInt16(clsCommon.EnmgrdManualFare.BG);


                sbFareCommand.Append("FBC");
                sbFareCommand.Append("P" + mPNRTicket.PaxNo);
                sbFareCommand.Append("/S");
               
                for (int i = 0; i < grdManualFare.Rows.Count; i++)
                {
                    strsegnum = Convert.ToString(grdManualFare.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo)].Value);
                    // Rows without a segment number are skipped and do not advance
                    // shortFareSegNum.
                    if (strsegnum != "")
                    {
                        shortFareSegNum++;
                        strFareBasis = Convert.ToString(grdManualFare.Rows[i].Cells[intFareBasis].Value);
                        strNVB = Convert.ToString(grdManualFare.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdManualFare.NVB)].Value);
                        strNVA = Convert.ToString(grdManualFare.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdManualFare.NVA)].Value);
                        strBaggage = Convert.ToString(grdManualFare.Rows[i].Cells[intFareBaggage].Value);
                        // A missing fare basis or baggage stops the build with the offending cell
                        // selected, before any command is sent.
                        if (strFareBasis == "")
                        {
                            grdManualFare.CurrentCell = grdManualFare.Rows[i].Cells[intFareBasis];
                            MessageBox.Show("Please enter Fare Basis", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                        if (strBaggage == "")
                        {
                            grdManualFare.CurrentCell = grdManualFare.Rows[i].Cells[intFareBaggage];
                            MessageBox.Show("Please Enter Baggage", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                        sbFareCommand.Append(strsegnum + ".");
                        // FBC takes the grid's own segment number. strsegnum is then reused as the
                        // 1-based count of filled rows, which the FBU commands use. Rows with
                        // segment numbers 3 and 5 give "S3.5." here and FBUFB1, FBUFB2 below.
                        strsegnum = shortFareSegNum.ToString();
                        sbFBU.Append("FBUFB" + strsegnum + "/" + strFareBasis);
                        if (strNVB.Trim().Length > 0)
                        {
                            sbFBU.Append("+NVB" + strsegnum + "/" + strNVB);
                        }
                        if (strNVA.Trim().Length > 0)
                        {
                            sbFBU.Append("+NVA" + strsegnum + "/" + strNVA);
                        }
                        if (strBaggage.Trim().Length > 0)
                        {
                            sbFBU.Append("+BG" + strsegnum + "/" + strBaggage);
                        }
                        // Each row gives one FBU command with its fare basis and any NVB, NVA and
                        // baggage, for example "FBUFB1/ABC+BG1/20K". The buffer is emptied for the
                        // next row.
                        FareBasisCMDLst.Add(sbFBU.ToString());
                        sbFBU.Length = 0;
                    }
                }
                #endregion fareGrid

                #region TaxGrid
                int intTaxName = Convert.ToInt16(clsCommon.EnmgrdManualTax.taxName);
                int intTaxvalue = Convert.ToInt16(clsCommon.EnmgrdManualTax.Taxvalue);
                int intTaxGroup = Convert.ToInt16(clsCommon.EnmgrdManualTax.TaxGroup);
                strTaxcode = string.Empty; strTaxValue = string.Empty; strTaxGrp = string.Empty;
                double dblVal = 0;
                Dictionary<string, double> dblBA = new Dictionary<string, double>();

                int taxCount = 0;
                for (int i = 0; i < grdManualTax.Rows.Count; i++)
                {
                    strTaxcode = Convert.ToString(grdManualTax.Rows[i].Cells[intTaxName].Value);
                    strTaxValue = Convert.ToString(grdManualTax.Rows[i].Cells[intTaxvalue].Value);
                    strTaxGrp = Convert.ToString(grdManualTax.Rows[i].Cells[intTaxGroup].Value);
                    if (strTaxValue != "" && strTaxcode == "")
                    {
                        grdManualTax.CurrentCell = grdManualTax.Rows[i].Cells[intTaxName];
                        MessageBox.Show("Enter Tax Code", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    if (strTaxValue == "" && strTaxcode != "")
                    {
                        grdManualTax.CurrentCell = grdManualTax.Rows[i].Cells[intTaxvalue];
                        MessageBox.Show("Enter Tax Value", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    if (strTaxcode.Length > 0 && strTaxcode.Length != 2)
                    {
                        grdManualTax.CurrentCell = grdManualTax.Rows[i].Cells[intTaxName];
                        MessageBox.Show("Enter Valid Tax code", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                   
                    if (strTaxcode != "" && strTaxValue != "")
                    {
                        objTax = new Tax();
                        objTax.TaxCode = strTaxcode;
                        objTax.TaxAmt = strTaxValue;
                        // The position is taxCount before this row's increment, so the first
                        // ungrouped tax gets 0 and is sent as TAX1. A grouped row takes the
                        // current count without moving it, so it shares a position with the next
                        // ungrouped tax.
                        objTax.TaxPosition = taxCount;
                        if (lstFareTax != null)
                            lstFareTax.Add(objTax);
                        // Grouped rows are not sent one by one. Their values are summed per group
                        // below and sent as one tax, but they still go into lstFareTax.
                        if (strTaxGrp == "")
                        {
                            taxCount++;
                            sbTaxCommand.Append("+TAX" + taxCount.ToString());
                            sbTaxCommand.Append("/");
                            sbTaxCommand.Append(strTaxValue);
                            sbTaxCommand.Append(strTaxcode);
                        }
                    }
                    if (strTaxGrp != "")
                    {
                        if (dblBA.ContainsKey(strTaxGrp))
                        {
                            dblVal = Convert.ToDouble(strTaxValue) + Convert.ToDouble(dblBA[strTaxGrp]);
                            dblBA[strTaxGrp] = dblVal;
                        }
                        else
                        {
                            dblBA.Add(strTaxGrp, Convert.ToDouble(strTaxValue));
                        }
                    }
                }
                // Group totals come after all ungrouped taxes and are numbered on from taxCount.
                // After two ungrouped taxes, rows of 5 and 7.5 in group G1 give "+TAX3/12.5G1".
                foreach (var dict in dblBA)
                {
                    taxCount++;
                    sbTaxCommand.Append("+TAX" + taxCount.ToString());
                    sbTaxCommand.Append("/");
                    sbTaxCommand.Append(dict.Value);
                    sbTaxCommand.Append(dict.Key);
                }


                // The limit counts the ungrouped taxes plus one per group. It is checked only
                // after the commands are built, and nothing has been sent yet.
                if (taxCount > 20)
                {
                    MessageBox.Show("More than 20 taxes not allowed", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                #endregion taxGrid ends

                if (txtManualPlattingCarrier.Text.Trim().Length != 2)
                {
                    MessageBox.Show("Please Enter Platting Carrier", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

             
                // The slice drops the last character, which is the "." left after the final
                // segment number: "FBCP1/S3.5." is sent as "FBCP1/S3.5/C" plus the carrier. If no
                // row has a segment number, the character dropped is the "S". This is the first
                // command sent to the host, so every check above runs before anything is sent.
                strRes = clsFP.GetFirstLine(sbFareCommand.ToString(0, sbFareCommand.Length - 1) + "/C" + txtManualPlattingCarrier.Text);
                #region FareFiled
                // The build goes on if the reply starts with FBC or if a manual fares screen
                // already exists. A reply shorter than three characters makes Substring throw, and
                // the outer catch rethrows it.
                if (strRes.Substring(0,3) != "FBC" && !strRes.Contains("MANUAL FARES SCREEN ALREADY EXISTS"))
                {
                    MessageBox.Show(strRes.Replace("@",Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                try
                {
                    string strstopover = string.Empty;
                    string segment_key = string.Empty;
                    short fareSegNum = 0;
                    // This loop counts rows with a segment number the same way as the FBU loop
                    // above, so stop-over and fare basis commands refer to the same fare segment.
                    // Blank stop-over cells send nothing.
                    for (int i = 0; i < grdManualFare.Rows.Count; i++)
                    {
                        string command = string.Empty;
                        
                        segment_key = Convert.ToString(grdManualFare.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdManualFare.SegNo)].Value);
                        // The stop-over is given by fare segment number (1..n), as in FBUFB below.
                        if (segment_key != "") segment_key = (++fareSegNum).ToString();
                        strstopover = Convert.ToString(grdManualFare.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdManualFare.stopover)].Value);
                        strstopover = strstopover.Replace(" ", "");
                        if (strstopover != string.Empty)
                        {

                            // The check at the top of this method lets only O, X or blank through,
                            // in either case, so a non-empty value always sets one of these two
                            // commands.
                            if (strstopover.ToUpper().ToString() == ("X")) command = "FBUX" + segment_key.ToString() + "/X";
                            if (strstopover.ToUpper().ToString() == ("O")) command = "FBUX" + segment_key.ToString() + "/O";

                            string WTDV_RESULT = clsFP.SendCommandAndGetResult(command);

                            clsCommon.Securelog("CMD:" + command + "  Res:" + WTDV_RESULT);
                            // A reply without DATA ACCEPTED ends the build with false. Stop-overs
                            // already sent for earlier rows are not sent again or undone here.
                            if (!WTDV_RESULT.ToString().Contains("DATA ACCEPTED"))
                            {
                                MessageBox.Show(command + " " + WTDV_RESULT, "GDResponse");
                                return false;
                            }
                        }
                    }
                }catch(Exception ex)
                {
                   clsCommon. ErrLog("Erroe while hitting stopover command:" +ex.Message.ToString());
                }
                strRes = clsFP.SendCommandAndGetResult("*fb");

                // Commands are sent in row order. The first one that UpdateFare reports as failed
                // ends the build, and later rows are not sent.
                for (int i = 0; i < FareBasisCMDLst.Count; i++)
                {
                    bool blnFBU = UpdateFare(FareBasisCMDLst[i]);
                    if (!blnFBU)
                    return false;
                }               


                // The builder is reused for the fare command: base fare, optional equivalent, ROE,
                // then the tax parts. Base EUR 100, ROE 1.0 and one tax AA of 5 give
                // "FBUFARE/EUR100+ROE/1.0+TAX1/5AA".
                sbFareCommand.Length = 0;
                sbFareCommand.Append("FBUFARE/");
                sbFareCommand.Append(txtManualBaseFareCurr.Text);
                sbFareCommand.Append(txtManualBaseFare.Text);

                // The equivalent part is added only when its currency is filled. The amount itself
                // is not checked.
                if (txtManualEqvFareCurr.Text.Trim().Length > 0)
                {
                    sbFareCommand.Append("+EQ/");
                    sbFareCommand.Append(txtManualEqvFareCurr.Text);
                    sbFareCommand.Append(txtManualEqvFare.Text);
                }

                

                sbFareCommand.Append("+ROE/");
                sbFareCommand.Append(txtManualBaseROE.Text);
            

                sbFareCommand.Append(sbTaxCommand.ToString());

                var val = UpdateFare(sbFareCommand.ToString());
                if (!val)
                    return false;

                bool blnFC = UpdateFare("FBUFC/" + txtManualFareConstruction.Text);
                if (!blnFC)
                    return false;

                // XF and ZP are sent only when filled, and they go through UpdateFareTax. ZP is
                // sent as "FBUTB1/ZP" followed by the entered text.
                if (txtXF.Text != "")
                {
                    if (!UpdateFareTax("FBUPFC/" + txtXF.Text))
                    {
                        return false;
                    }
                }

                if (txtZP.Text != "")
                {
                    if (!UpdateFareTax("FBUTB1/ZP" + txtZP.Text))
                    {
                        return false;
                    }
                }


                // Success is recognised only by this text in the FBF reply. Any other reply sends
                // FBI without reading its result, then shows the FBF reply with @ turned into line
                // breaks.
                strRes = clsFP.SendCommandAndGetResult("FBF");
                if (strRes.Contains("MANUAL FARE FILED - TOTAL GENERATED"))
                {
                    return true;
                }
                else
                {
                    clsFP.SendCommand("FBI");
                    MessageBox.Show(strRes.Replace("@",Environment.NewLine), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Manual Fare
       
    }
}
