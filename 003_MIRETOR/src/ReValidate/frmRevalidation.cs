/*
 * A Windows Forms screen that picks a ticket, shows its ticketed segments and the booking's
 * itinerary segments, and sends one revalidation command to the host for a chosen pair. Load fills
 * the ticket list and lays out both grids by column index from clsCommon.EnmgrdRev. Show takes the
 * ticket number from the combo text, sends a host command and fills both grids through clsFP.
 * Checking a ticket row narrows the itinerary grid to segments matching that row's carrier, class,
 * date and airports. Revalidate builds one command from the first checked ticket row and the first
 * checked itinerary row. mstrTktNo carries the ticket number from Show to Revalidate, so Show must
 * run first.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using MIRETOR;
#endregion

namespace ReValidate
{
    public partial class frmRevalidation : Form
    {
        #region
        /// <summary>
        /// Ticket number taken from the combo text by btnShow_Click and put into the revalidation
        /// command; Refresh does not clear it, so it keeps the last shown ticket.
        /// </summary>
        string mstrTktNo = string.Empty;
        private Panel panel1;
        private Label label1;
        private ComboBox cmbTicket;
        private Button btnShow;
        private Label label2;
        private TextBox txtTktIssue;
        private TextBox txtPaxType;
        private Label label3;
        private Button btnClose;
        private Button btnRevalidate;
        private Button btnRefresh;
        private GroupBox grpTicketedSegment;
        private DataGridView grdRevalidate;
        private DataGridViewCheckBoxColumn select;
        private Panel panel8;
        private Label lblImageMessage;
        private PictureBox SOLSARIALogo;
        private PictureBox agencyLogo;
        private GroupBox groupBox1;
        private DataGridView grdSegment;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        /// <summary>
        /// Caption for message boxes, set from clsCommon.GlbStrApp on load; it is empty until then.
        /// </summary>
        string mstrAppName = string.Empty;
        #endregion
        public frmRevalidation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The caption is set before the try block, so a failure in the logo or ticket loading,
        /// which loadTicket passes up, is shown under it.
        /// </summary>
        private void frmRevalidation_Load(object sender, EventArgs e)
        {
            mstrAppName = clsCommon.GlbStrApp;
            try
            {
                clsCommon.ImageLogo(lblImageMessage, agencyLogo, SOLSARIALogo);
                loadTicket();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Fills the ticket combo from clsFP.GetTotTkt and resets both grids. It runs on load and
        /// again on Refresh. Errors go to the caller's handler.
        /// </summary>
        private void loadTicket()
        {
            try
            {
                cmbTicket.DataSource = clsFP.GetTotTkt();
                intializegrdRevalidateGrid();
                intializegrdSegGrid();
                grdSegment.DataSource = null;
                grdSegment.Refresh();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reloads the whole itinerary from the host with a new controller. It keeps only segments
        /// whose carrier (the Flight property), class, flight date, arrival airport and departure
        /// airport are exact, case-sensitive string matches. For example, a ticket row with class Y
        /// and flight date D matches only segments whose SegmentClass is exactly Y and FlightDate
        /// exactly D.
        /// </summary>
        private void loadItnSegments(string strArrival, string strDep, string strClass, string strflDate, string strAirline )
        {
            try
            {
                HostAccess.TerminalEmulationClass controller = new HostAccess.TerminalEmulationClass();
                List<PNRSegment> lstSegment = new List<PNRSegment>();
                lstSegment = clsFP.GetAllItinerary(controller);
                List<PNRSegment> FilterlstSegment = lstSegment.FindAll(seg => seg.Flight == strAirline && seg.SegmentClass == strClass && seg.FlightDate == strflDate && seg.ArrivalAirport == strArrival && seg.DepartureAirport == strDep);
                // With no match the grid keeps whatever it showed before; it is not emptied.
                if (FilterlstSegment.Count > 0)
                {
                    grdSegment.DataSource = FilterlstSegment;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Needs a ticket chosen in the combo; the host reads that follow all share one controller.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbTicket.Text.Length == 0)
                {
                    MessageBox.Show("Please Select Ticket", mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    cmbTicket.Focus();
                    return;
                }
                string strTktIssue = string.Empty;
                string strPaxType = string.Empty;
                 
                // The ticket number is the text before the first '~': 'A~B' gives 'A', and text
                // without '~' is used whole.
                string[] strArry = cmbTicket.Text.ToString().Split(new char[] { '~' });
                mstrTktNo = strArry[0];
                List<PNRSegment> lstPNRSegment = new List<PNRSegment>();
                HostAccess.TerminalEmulationClass controller = new HostAccess.TerminalEmulationClass();
                // The command goes out first, then passengers and itinerary are read in this
                // order. GetTicketSegment uses the passenger list and returns the issue date and
                // passenger type through its ref arguments.
                clsFP.SendCommand("IR");
                List<PNRPax> lstPNRPax = clsFP.GetPax(controller);
                lstPNRSegment = clsFP.GetAllItinerary(controller);
                List<PNRSegment> lstTktSegment = clsFP.GetTicketSegment(mstrTktNo, lstPNRPax, ref strTktIssue, ref strPaxType, controller);
                grdRevalidate.DataSource = lstTktSegment;
                // The itinerary grid shows every segment here; checking a ticket row later narrows
                // it.
                grdSegment.DataSource = lstPNRSegment;
               
                txtPaxType.Text= strPaxType;
                txtTktIssue.Text= strTktIssue;
                // Revalidate is enabled by the itinerary count, not by the number of ticket
                // segments.
                if (lstPNRSegment.Count > 0)
                {
                    btnRevalidate.Enabled = true;
                }
                else
                {
                    btnRevalidate.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Lays out grdSegment by index from EnmgrdRev. ColumnCount is the integer value of
        /// EnmgrdRev.Coupon, so every index used below must be smaller than that. The designer's
        /// check box column stays first, since raising ColumnCount only appends text columns at the
        /// end.
        /// </summary>
        private void intializegrdSegGrid()
        {
            try
            {
                int intRow = 0;
                // A data-bound DataGridView refuses a ColumnCount change, so the data source is
                // cleared before the column count is set.
                grdSegment.DataSource = null;
                grdSegment.ColumnCount = Convert.ToInt16(clsCommon.EnmgrdRev.Coupon);
                grdSegment.ReadOnly = false;
                // With AutoGenerateColumns off, a bound list fills only these columns through
                // DataPropertyName and adds no others.
                grdSegment.AutoGenerateColumns = false;

                // The Select column has no DataPropertyName, so its check marks are unbound and
                // live only in the grid rows.
                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.Select);
                grdSegment.Columns[intRow].HeaderText = "";
                grdSegment.Columns[intRow].Visible = true;
                grdSegment.Columns[intRow].Width = 50;
                grdSegment.Columns[intRow].ReadOnly = false;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.SegmentNumber);
                grdSegment.Columns[intRow].HeaderText = "Segment Number";
                grdSegment.Columns[intRow].DataPropertyName = "SegmentNumber";
                grdSegment.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdSegment.Columns[intRow].ReadOnly = true;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.Carrier);
                grdSegment.Columns[intRow].HeaderText = "Carrier";
                // Carrier is shown from the Flight property, the same property loadItnSegments
                // filters on.
                grdSegment.Columns[intRow].DataPropertyName = "Flight";
                grdSegment.Columns[intRow].ReadOnly = true;
                grdSegment.Columns[intRow].Width = 80;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.FlightNumber);
                grdSegment.Columns[intRow].HeaderText = "FlightNumber";
                grdSegment.Columns[intRow].DataPropertyName = "FlightNumber";
                grdSegment.Columns[intRow].ReadOnly = true;
                grdSegment.Columns[intRow].Width = 110;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.FlightDate);
                grdSegment.Columns[intRow].HeaderText = "FlightDate";
                grdSegment.Columns[intRow].DataPropertyName = "FlightDate";
                grdSegment.Columns[intRow].ReadOnly = true;
                grdSegment.Columns[intRow].Width = 150;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.Class);
                grdSegment.Columns[intRow].HeaderText = "Class";
                grdSegment.Columns[intRow].DataPropertyName = "SegmentClass";
                grdSegment.Columns[intRow].ReadOnly = true;
                grdSegment.Columns[intRow].Width = 150;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.DepartureTime);
                grdSegment.Columns[intRow].HeaderText = "DepartureTime";
                grdSegment.Columns[intRow].DataPropertyName = "DepartureTime";
                grdSegment.Columns[intRow].ReadOnly = true;
                grdSegment.Columns[intRow].Width = 150;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.ArrivalTime);
                grdSegment.Columns[intRow].HeaderText = "ArrivalTime";
                grdSegment.Columns[intRow].DataPropertyName = "ArrivalTime";
                grdSegment.Columns[intRow].ReadOnly = true;
                grdSegment.Columns[intRow].Width = 110;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.DepartureAirport);
                grdSegment.Columns[intRow].HeaderText = "Departure Airport";
                grdSegment.Columns[intRow].DataPropertyName = "DepartureAirport";
                grdSegment.Columns[intRow].ReadOnly = true;
                grdSegment.Columns[intRow].Width = 110;
                grdSegment.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.ArrivalAirport);
                grdSegment.Columns[intRow].HeaderText = "Arrival Airporte";
                grdSegment.Columns[intRow].DataPropertyName = "ArrivalAirport";
                grdSegment.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdSegment.Columns[intRow].ReadOnly = true;
                grdSegment.Columns[intRow].Width = 110;


            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Uses the same layout scheme for the ticket grid, sized to EnmgrdRev.totalCols. It adds
        /// the Coupon, NotValidAfter and NotValidBefore columns, which btnRevalidate_Click reads
        /// back by the same indices.
        /// </summary>
        private void intializegrdRevalidateGrid()
        {
            try
            {
                int intRow = 0;
                grdRevalidate.DataSource = null;
                grdRevalidate.ColumnCount = Convert.ToInt16(clsCommon.EnmgrdRev.totalCols);
                grdRevalidate.ReadOnly = false;
                grdRevalidate.AutoGenerateColumns = false;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.Select);
                grdRevalidate.Columns[intRow].HeaderText = "";
                grdRevalidate.Columns[intRow].Visible = true;
                grdRevalidate.Columns[intRow].Width = 50;
                grdRevalidate.Columns[intRow].ReadOnly = false;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.SegmentNumber);
                grdRevalidate.Columns[intRow].HeaderText = "Segment Number";
                grdRevalidate.Columns[intRow].DataPropertyName = "SegmentNumber";
                grdRevalidate.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                // .NET raises a width below MinimumWidth to the minimum; Mono throws, so the minimum
                // is set here.
                grdRevalidate.Columns[intRow].Width = grdRevalidate.Columns[intRow].MinimumWidth;
                grdRevalidate.Columns[intRow].ReadOnly = true;
                // The segment number stays bound but hidden; ArrivalTime below is hidden too.
                grdRevalidate.Columns[intRow].Visible = false;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.Carrier);
                grdRevalidate.Columns[intRow].HeaderText = "Carrier";
                grdRevalidate.Columns[intRow].DataPropertyName = "Flight";
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 80;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.FlightNumber);
                grdRevalidate.Columns[intRow].HeaderText = "FlightNumber";
                grdRevalidate.Columns[intRow].DataPropertyName = "FlightNumber";
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 110;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.FlightDate);
                grdRevalidate.Columns[intRow].HeaderText = "FlightDate";
                grdRevalidate.Columns[intRow].DataPropertyName = "FlightDate";
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 150;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.Class);
                grdRevalidate.Columns[intRow].HeaderText = "Class";
                grdRevalidate.Columns[intRow].DataPropertyName = "SegmentClass";
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 110;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.DepartureTime);
                grdRevalidate.Columns[intRow].HeaderText = "DepartureTime";
                grdRevalidate.Columns[intRow].DataPropertyName = "DepartureTime";
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 110;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.ArrivalTime);
                grdRevalidate.Columns[intRow].HeaderText = "ArrivalTime";
                grdRevalidate.Columns[intRow].DataPropertyName = "ArrivalTime";
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 110;
                grdRevalidate.Columns[intRow].Visible = false;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.DepartureAirport);
                grdRevalidate.Columns[intRow].HeaderText = "Departure Airport";
                grdRevalidate.Columns[intRow].DataPropertyName = "DepartureAirport";
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 110;
                grdRevalidate.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.ArrivalAirport);
                grdRevalidate.Columns[intRow].HeaderText = "Arrival Airport";
                grdRevalidate.Columns[intRow].DataPropertyName = "ArrivalAirport";
                grdRevalidate.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 80;

                // The coupon value is appended after /C in the revalidation command.
                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.Coupon);
                grdRevalidate.Columns[intRow].HeaderText = "Coupon";
                grdRevalidate.Columns[intRow].DataPropertyName = "Coupon";
                grdRevalidate.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 80;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.NotValidAfter);
                grdRevalidate.Columns[intRow].HeaderText = "Arrival Airporte";
                grdRevalidate.Columns[intRow].DataPropertyName = "ArrivalAirport";
                grdRevalidate.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 80;

                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.NotValidAfter);
                grdRevalidate.Columns[intRow].HeaderText = "NotValidAfter";
                grdRevalidate.Columns[intRow].DataPropertyName = "NotValidAfter";
                grdRevalidate.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 130;

                // The two validity date columns are parsed with Convert.ToDateTime when the
                // command is built, so they must hold text the current culture can read.
                intRow = Convert.ToInt16(clsCommon.EnmgrdRev.NotValidBefore);
                grdRevalidate.Columns[intRow].HeaderText = "NotValidBefore";
                grdRevalidate.Columns[intRow].DataPropertyName = "NotValidBefore";
                grdRevalidate.Columns[intRow].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                grdRevalidate.Columns[intRow].ReadOnly = true;
                grdRevalidate.Columns[intRow].Width = 130;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void grdRevalidate_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only the first checked ticket row is used; the loop breaks after sending one command.
        /// The itinerary segment comes from GetSegmentNo. An empty result, for which GetSegmentNo
        /// has already shown a message, ends the click with nothing sent.
        /// </summary>
        private void btnRevalidate_Click(object sender, EventArgs e)
        {
            try
            {
                bool blnSel = false;
                string strSegNo = string.Empty;
                string strCoupon = string.Empty;
                string strCmd = string.Empty;
                string strRet = string.Empty;
                string strNotValAfter = string.Empty;
                string strNoValBef= string.Empty;
                foreach (DataGridViewRow gRow in grdRevalidate.Rows)
                {
                    if (Convert.ToBoolean(gRow.Cells[Convert.ToInt16(clsCommon.EnmgrdRev.Select)].Value))
                    {
                        strSegNo = GetSegmentNo();
                        if (strSegNo == "")
                            return;
                        strCoupon = Convert.ToString(gRow.Cells[Convert.ToInt16(clsCommon.EnmgrdRev.Coupon)].Value);
                        strNotValAfter = Convert.ToString(gRow.Cells[Convert.ToInt16(clsCommon.EnmgrdRev.NotValidAfter)].Value);
                        strNoValBef=Convert.ToString(gRow.Cells[Convert.ToInt16(clsCommon.EnmgrdRev.NotValidBefore)].Value);
                        // Passenger type Adult or ADT gives /TN before the ticket number; any
                        // other value, including an empty box, gives /TNIN. With segment 2, ticket
                        // T and coupon 1 the commands are TKRETS2/TNT/C1 and TKRETS2/TNINT/C1.
                        if (txtPaxType.Text=="Adult" || txtPaxType.Text=="ADT")
                        {
                            strCmd = "TKRETS" + strSegNo + "/TN" + mstrTktNo + "/C" + strCoupon;
                        }
                        else
                        {
                            strCmd = "TKRETS" + strSegNo + "/TNIN" + mstrTktNo + "/C" + strCoupon;
                        }
                        // Empty date cells add nothing. Otherwise NVB comes before NVA, each
                        // written as a two-digit day, an abbreviated month name and a two-digit
                        // year in the current culture. A date that does not parse throws, and the
                        // handler below shows the message.
                        if (strNoValBef.Length>0)
                        {
                            strCmd = strCmd + "/NVB" + Convert.ToDateTime(strNoValBef).ToString("ddMMMyy");
                        }
                        if (strNotValAfter.Length > 0)
                        {
                            strCmd = strCmd + "/NVA" + Convert.ToDateTime(strNotValAfter).ToString("ddMMMyy");
                        }
                        strRet = clsFP.SendCommandAndGetResult(strCmd);
                        // The '@' marks in the host reply become line breaks for display.
                        MessageBox.Show(strRet.Replace("@", Environment.NewLine), "MIRETOR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        blnSel = true;
                        break;
                    }
                }
                // This is reached only when no ticket row is checked.
                if (blnSel==false)
                {
                    MessageBox.Show("Please Select Ticketed Segment", mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
              
            }
            catch (Exception  ex)
            {
                MessageBox.Show(ex.Message.ToString(), mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        /// <summary>
        /// Returns the segment number of the first itinerary row that is both checked and has a
        /// segment number. Otherwise it shows a message and returns an empty string. Unset check
        /// cells convert to false, so rows never touched are skipped.
        /// </summary>
        private string GetSegmentNo()
        {
            try
            {
                string strSegNo=string.Empty;
                bool blnSel = false;
                foreach (DataGridViewRow gRow in grdSegment.Rows)
                {
                    // The number is read before the check, so an empty value also rejects a
                    // checked row.
                    strSegNo= Convert.ToString(gRow.Cells[Convert.ToInt16(clsCommon.EnmgrdRev.SegmentNumber)].Value);
                    if (Convert.ToBoolean(gRow.Cells[Convert.ToInt16(clsCommon.EnmgrdRev.Select)].Value) && strSegNo!= "" )
                    {
                        blnSel = true;
                        return strSegNo;                        
                    }
                }
                if (blnSel == false)
                {
                    MessageBox.Show("Please Select Sector ", mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reloads the ticket list and grid layouts and disables Revalidate until Show runs again;
        /// the passenger type and issue date boxes keep their text.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                loadTicket();
                btnRevalidate.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Keeps at most one ticket row checked and narrows the itinerary grid to segments like the
        /// checked row. Only column 0 and real rows (index above -1) are handled; unchecking the
        /// row clears the itinerary grid. Nothing is done while the grid has no current cell.
        /// </summary>
        private void grdRevalidate_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (grdRevalidate.CurrentCell == null)
                return;
            try
            {
                string strArrival = string.Empty;
                string strDep= string.Empty;
                string strClass = string.Empty;
                string strflDate = string.Empty;
                string Carrier = string.Empty;
                int cRow = e.RowIndex;
                if (e.ColumnIndex == 0 && cRow > -1)
                {
                    // Cell 0 is cast to a check box cell, so the designer's check box column must
                    // remain column 0.
                    DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)grdRevalidate.Rows[cRow].Cells[0];
                    if (Convert.ToBoolean(checkCell.Value) == true)
                    {
                        for (int i = 0; i < grdRevalidate.Rows.Count; i++)
                        {
                            if (i != cRow)
                            {
                                DataGridViewCheckBoxCell chkcell = (DataGridViewCheckBoxCell)grdRevalidate.Rows[i].Cells[0];
                                chkcell.Value = false;
                            }
                        }
                        // An empty class ends the handler here, after the other rows are unchecked
                        // but before the itinerary is reloaded.
                        strClass = Convert.ToString(grdRevalidate.Rows[cRow].Cells[Convert.ToInt16(clsCommon.EnmgrdRev.Class)].Value);
                        if (strClass == "")
                            return;
                        strDep= Convert.ToString(grdRevalidate.Rows[cRow].Cells[Convert.ToInt16(clsCommon.EnmgrdRev.DepartureAirport)].Value);
                        strArrival = Convert.ToString(grdRevalidate.Rows[cRow].Cells[Convert.ToInt16(clsCommon.EnmgrdRev.ArrivalAirport)].Value);
                        strflDate= Convert.ToString(grdRevalidate.Rows[cRow].Cells[Convert.ToInt16(clsCommon.EnmgrdRev.FlightDate)].Value);
                        Carrier = Convert.ToString(grdRevalidate.Rows[cRow].Cells[Convert.ToInt16(clsCommon.EnmgrdRev.Carrier)].Value);
                        // Each check reads the itinerary from the host again through
                        // loadItnSegments.
                        loadItnSegments(strArrival, strDep, strClass, strflDate, Carrier);

                    }
                    else
                    {
                        grdSegment.DataSource = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
        }

        /// <summary>
        /// Commits a check box edit as soon as it is made, so CellValueChanged runs on the click
        /// itself instead of when the cell loses focus.
        /// </summary>
        private void grdRevalidate_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (grdRevalidate.IsCurrentCellDirty)
                {
                    grdRevalidate.CommitEdit(DataGridViewDataErrorContexts.Commit);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Unchecks every itinerary row except the clicked one and does not change the clicked row
        /// itself. A header click, with row index -1, unchecks all rows. Cells[0] is cast as a
        /// check box cell, so the check box column must stay first.
        /// </summary>
        private void grdSegment_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                for (int i = 0; i < grdSegment.Rows.Count; i++)
                {
                    if (i != e.RowIndex)
                    {
                        DataGridViewCheckBoxCell chkcell = (DataGridViewCheckBoxCell)grdSegment.Rows[i].Cells[0];
                        chkcell.Value = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, mstrAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void grdSegment_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

       
    }

}
