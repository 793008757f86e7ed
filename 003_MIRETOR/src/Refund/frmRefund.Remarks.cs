/*
 * Handlers and helpers for the refund form. The remark handler edits the host command screen held
 * in mstrComandScreen. It fills dotted placeholders with remark text, pads each line to a fixed
 * width and sends the joined lines through clsFP; a second pass does the same for the DI free-text
 * lines. Other handlers filter keystrokes in text boxes and grid cells, keep the balance, tax and
 * cancellation-charge totals up to date, and post a refund record to the licensing WCF service.
 * Two further buttons send a cancel-refund command or a ticket-image command for a typed ticket
 * number. mstrComandScreen, lstPNRTicket and the form's text boxes are the state these methods
 * share, so the order in which handlers run matters.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using HostAccess;
using MIRETOR;
using System.ServiceModel;
using ProductLicensingService = MIRETOR.ProductLicensingService;

namespace Refund
{
    public partial class frmRefund : Form
    {
        /// <summary>
        /// Runs in two stages on mstrComandScreen. First it writes the three remarks and the Y/N
        /// flag into the current screen and sends it. If the flag is Y, the host's reply becomes
        /// the new screen: the MIR boxes are written into its DI- placeholders and it is sent
        /// again. When the box is unchecked, the first reply is just stored in mstrComandScreen and
        /// nothing is shown to the user.
        /// </summary>
        private void btnRemarkRefund_Click(object sender, EventArgs e)
        {
            try
            {
                #region Logging the Remarks Screen  Parameter

                // The log write has its own try so that a logging failure only writes an error
                // line and does not stop the remarks from being sent.
                try
                {
                    StringBuilder sb = new StringBuilder();
                    string dataPOST = string.Empty;
                    string bookingDate = string.Empty;
                    sb.Append(Environment.NewLine);
                    sb.Append("****************** Remark new value ******************" + Environment.NewLine);
                    sb.Append(Environment.NewLine);
                    sb.Append("1.                                          " + Convert.ToString(txtRemark1.Text) + Environment.NewLine);
                    sb.Append("2.                                          " + Convert.ToString(txtRemark2.Text) + Environment.NewLine);
                    sb.Append("3.                                          " + Convert.ToString(txtRemark3.Text) + Environment.NewLine);

                    sb.AppendLine("**********************************************************************");
                    clsCommon.Securelog(sb.ToString());
                }
                catch (Exception)
                {
                    clsCommon.ErrLog("exception during log writing :FrmRefund-2972");
                }

                #endregion


                int intPos = -1;
                string strRemarkOld = "";

                // The first remark replaces the "REMARKS ·" dotted run. It is padded with dots to
                // 53 characters; PadRight never cuts, so longer text makes the line longer. A
                // screen without this run is left unchanged.
                strRemarkOld = "REMARKS ·.....................................................";
                intPos = mstrComandScreen.IndexOf(strRemarkOld);
                if (intPos > -1)
                {
                    mstrComandScreen = mstrComandScreen.Substring(0, intPos) + "REMARKS ·" + txtRemark1.Text.ToString().PadRight(53, '.') + mstrComandScreen.Substring(intPos + strRemarkOld.Length);
                }

                // Remark 2 goes into the first "·" plus dots run that is still in the screen after
                // the REMARKS edit.
                strRemarkOld = "·.............................................................";
                intPos = mstrComandScreen.IndexOf(strRemarkOld);
                if (intPos > -1)
                {
                    mstrComandScreen = mstrComandScreen.Substring(0, intPos) + "·" + txtRemark2.Text.ToString().PadRight(61, '.') + mstrComandScreen.Substring(intPos + strRemarkOld.Length);
                }

                strRemarkOld = "·.............................................................";
                // The search starts 5 characters past the run just filled, so remark 3 lands in
                // the next run. If the previous run was not found, intPos is -1 and the search
                // starts at index 4.
                intPos = mstrComandScreen.IndexOf(strRemarkOld, intPos + 5);
                if (intPos > -1)
                {
                    mstrComandScreen = mstrComandScreen.Substring(0, intPos) + "·" + txtRemark3.Text.ToString().PadRight(61, '.') + mstrComandScreen.Substring(intPos + strRemarkOld.Length);
                }

                string strMIRDIRemarkEnable = "";

                if (chkMIRtextDI.Checked)
                {
                    strMIRDIRemarkEnable = "Y";
                }
                else
                {
                    strMIRDIRemarkEnable = "N";
                }

                // Everything after this prompt is cut off and the single Y or N character is
                // appended, so the screen always ends at the flag.
                strRemarkOld = "FOURTH MIR FREETEXT SCREEN Y/N ·";
                intPos = mstrComandScreen.IndexOf(strRemarkOld);
                if (intPos > -1)
                {
                    mstrComandScreen = mstrComandScreen.Substring(0, intPos + strRemarkOld.Length) + strMIRDIRemarkEnable;
                }

                // Both CRLF and LF breaks are accepted, and empty lines are dropped before
                // padding.
                string[] objstrComScreen = mstrComandScreen.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                string strPadddedInstruction = "";
                string strFinalString = "";

                strRemarkOld = "";
                // Lines are joined with no separators into fixed-width rows. The first row is
                // padded to 63 characters and the flag row gets three spaces added without
                // padding. Every other row is padded to 64 characters.
                for (int i = 0; i < objstrComScreen.Length; i++)
                {
                    if (i == 0)
                    {
                        strRemarkOld = objstrComScreen[i].PadRight(63);
                    }
                    else if (objstrComScreen[i].Contains("FOURTH MIR FREETEXT"))
                    {
                        strRemarkOld = objstrComScreen[i] + "   ";
                    }
                    else
                    {
                        strRemarkOld = objstrComScreen[i].PadRight(64);
                    }

                    strPadddedInstruction += strRemarkOld;
                    strFinalString += Environment.NewLine + strRemarkOld;
                }

                // The host's reply replaces the screen that was just sent.
                strFinalString = clsFP.SendCommandAndGetRefundResult(strPadddedInstruction);

                // Only a leading "»" is removed here. An empty reply makes Substring throw, and
                // the outer catch shows the message.
                if (strFinalString.Substring(0, 1) == "»") strFinalString = strFinalString.Substring(1);
                mstrComandScreen = strFinalString;

                if (strMIRDIRemarkEnable == "Y")
                {
                    string strDIRemark1 = "";
                    string strDIRemark2 = "";

                    // These two variables form a pipeline: strDIRemark2 holds the line to write
                    // next, and strDIRemark1 holds the line after it. They start with MIR1 and
                    // MIR2.
                    strDIRemark2 = txtMIR1.Text.ToString().Trim();
                    strDIRemark1 = txtMIR2.Text.ToString().Trim();

                    TextBox[] objMIRBoxes = { txtMIR3, txtMIR4, txtMIR5, txtMIR6, txtMIR7, txtMIR8, txtMIR9, txtMIR10, txtMIR11, txtMIR12 };

                    // Each pass writes the pending line into the first free DI- placeholder and
                    // moves the next box up. The loop ends at the first empty box, so boxes after
                    // a gap are never sent; the lines held in strDIRemark2 and strDIRemark1 when
                    // the loop ends are written separately below.
                    for (int k = 0; k < objMIRBoxes.Length && strDIRemark1 != ""; k++)
                    {
                        // The search always starts at 0. Each fill removes the placeholder it
                        // used, so the next call finds the next free one.
                        AddDIMIRRemark(0, strDIRemark2);
                        strDIRemark2 = strDIRemark1;
                        strDIRemark1 = objMIRBoxes[k].Text.ToString().Trim();
                    }
                    // Example: MIR1 to MIR3 are "A", "B" and "C", and MIR4 is empty. The loop
                    // writes A, then B, and stops with C pending and an empty next line; C is
                    // written here. If all twelve boxes are filled, MIR1 to MIR10 are written in
                    // the loop, MIR11 here, and MIR12 is appended below.
                    if (strDIRemark2 != "")
                        AddDIMIRRemark(0, strDIRemark2);

                    // The screen is cut at the first DI placeholder still empty, which drops it
                    // and everything after it.
                    strRemarkOld = "DI- ·.........................................................";
                    int ddd = mstrComandScreen.IndexOf(strRemarkOld);

                    if (ddd > -1)
                        mstrComandScreen = mstrComandScreen.Substring(0, ddd);
                    // A remaining last line is appended after "DI- ·" without dot padding.
                    if (strDIRemark1 != "")
                    {
                        mstrComandScreen = mstrComandScreen + "DI- ·" + strDIRemark1;
                    }


                    // In this pass every line, including the first, is padded to 63 characters
                    // with spaces and joined without separators.
                    objstrComScreen = mstrComandScreen.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                    strPadddedInstruction = "";
                    strRemarkOld = "";

                    for (int i = 0; i < objstrComScreen.Length; i++)
                    {
                        strPadddedInstruction = objstrComScreen[i].PadRight(63);
                        strRemarkOld += strPadddedInstruction;
                    }

                    mstrComandScreen = strRemarkOld;

                    strFinalString = clsFP.SendCommandAndGetRefundResult(mstrComandScreen);
                    // Every "»" in the reply is removed here, not only a leading one.
                    strFinalString = strFinalString.Replace("»", "");
                    // A match at index 0 or 1 is kept. Otherwise a 35-character slice starting at
                    // "CREDIT CARD" is removed wherever that slice occurs. Fewer than 35
                    // characters after the match makes Substring throw into the outer catch.
                    int intIndex = strFinalString.IndexOf("CREDIT CARD");
                    if (intIndex > 1)
                    {
                        strRemarkOld = strFinalString.Substring(intIndex, 35);
                        strFinalString = strFinalString.Replace(strRemarkOld, "");
                    }

                    // The cleaned reply is shown and logged under the ticket number before
                    // PrepareForm is called.
                    MessageBox.Show(strFinalString, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ErrLog("TKT#" + txtTktNo.Text + "-:" + strFinalString);
                    PrepareForm();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Accepts only ASCII letters, digits, whitespace and commas. Because the pattern uses *,
        /// an empty string also matches. A null argument throws from IsMatch and is rethrown.
        /// </summary>
        public static bool isAlphaNumeric(string strToCheck)
        {
            try
            {
                Regex objAlphaNumericPattern = new Regex("^[a-zA-Z0-9\\s," + "]*$");
                return objAlphaNumericPattern.IsMatch(strToCheck);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Replaces the first "DI- ·" dotted placeholder at or after pintStart with the text padded
        /// to 57 dots. mintDIPos is set to the index just past the 5-character "DI- ·" prefix. If
        /// no placeholder is found, neither the screen nor mintDIPos changes. Errors are shown in a
        /// message box and not passed to the caller.
        /// </summary>
        private void AddDIMIRRemark(int pintStart, string pstrDIRemark)
        {
            try
            {
                int intPos = -1;
                string strRemarkOld = "DI- ·.........................................................";
                intPos = mstrComandScreen.IndexOf(strRemarkOld, pintStart);

                if (intPos > -1)
                {
                    mstrComandScreen = mstrComandScreen.Substring(0, intPos) + "DI- ·" + pstrDIRemark.PadRight(57, '.') + mstrComandScreen.Substring(intPos + strRemarkOld.Length);
                    mintDIPos = intPos + 5;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Appends one line to the path from clsCommon.GetErrorLogPath. The line holds a 12-hour
        /// timestamp with AM/PM, the ticket number and PCC from the form, and the message. The file
        /// is created if it does not exist. Any exception is swallowed and reported as false.
        /// </summary>
        private bool ErrLog(string pstrErrMsg)
        {
            try
            {
                // For this application name nothing is written, but true is still returned.
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    return true;
                }

                string strLogPath = clsCommon.GetErrorLogPath();

                if (File.Exists(strLogPath))
                {
                    FileStream fn = new FileStream(strLogPath, FileMode.Append);
                    StreamWriter log = new StreamWriter(fn);
                    log.WriteLine(" DT:" + DateTime.Now.ToString("dd-MMM-yyy hh:mm:ss tt ") + "TKT:" + txtTktNo.Text + "-" + txtTktPCC.Text + " Err/Msg: " + pstrErrMsg);
                    log.Close();
                    fn.Close();
                    log.Dispose();
                    fn.Dispose();
                }
                else
                {
                    FileStream fn = new FileStream(strLogPath, FileMode.Create);
                    StreamWriter log = new StreamWriter(fn);
                    log.WriteLine(" DT:" + DateTime.Now.ToString("dd-MMM-yyy hh:mm:ss tt ") + "TKT:" + txtTktNo.Text + "-" + txtTktPCC.Text + " Err/Msg: " + pstrErrMsg);
                    log.Close();
                    fn.Close();
                    log.Dispose();
                    fn.Dispose();
                }

                return true;

            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// Mirrors the picker into the ticket date box as a two-digit day, abbreviated month name
        /// and two-digit year. The month name follows the current culture.
        /// </summary>
        private void dtpIssueDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                txtTktDate.Text = dtpIssueDate.Value.ToString("ddMMMyy");
            }
            catch
            {
                throw;
            }
        }
        private void cmbTktNo_Validated(object sender, EventArgs e)
        {
            try
            {
                TktNoChange();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// chkNumeric's result is used directly as Handled, so true suppresses the key.
        /// </summary>
        private void txtTktNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        private void txtCacelChrgs_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any edit to the ticket number enables Continue again.
        /// </summary>
        private void txtTktNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (btnContinue.Enabled == false)
                    btnContinue.Enabled = true;
            }
            catch
            {
                throw;
            }
        }

        private void txtCacelChrgs_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        private void txtPaidCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        private void txtUsedCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        private void txtPaidCash_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        private void txtUsedCash_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Backspace (char 8) and Tab always pass. In column 0, typing stops once the text reaches
        /// mintTaxType characters, and other keys go through chkAlphaNumericUpper. In column 1,
        /// typing stops at mintTaxAmountSize characters and only chkNumeric keys pass. Keys in
        /// other columns are not filtered.
        /// </summary>
        private void grdTktTax_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                int colid = grdTktTax.CurrentCellAddress.X;
                int rowindex = grdTktTax.CurrentCellAddress.Y;
                if (e.KeyChar == (char)8 || e.KeyChar == '\t')
                {
                    e.Handled = false;
                    return;
                }

                if (colid == 0)
                {
                    if (grdTktTax.EditingControl.Text.ToString().Length == mintTaxType)
                        e.Handled = true;
                    else
                        e.Handled = clsCommon.chkAlphaNumericUpper(e);
                }
                else if (colid == 1)
                {
                    if (grdTktTax.EditingControl.Text.ToString().Length == mintTaxAmountSize)
                        e.Handled = true;
                    else
                        e.Handled = clsCommon.chkNumeric(e);
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Same scheme as the tax grid, except that '.' also passes. It passes before the length
        /// check, so dots can be typed past the limit. Column 0 is limited to mintCityCode
        /// characters.
        /// </summary>
        private void grdZptaxcity_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {

                int colid = grdZptaxcity.CurrentCellAddress.X;
                int rowindex = grdZptaxcity.CurrentCellAddress.Y;

                if ((e.KeyChar == (char)8) || (e.KeyChar == '\t') || (e.KeyChar == '.'))
                {
                    e.Handled = false;
                    return;
                }

                if (colid == 0)
                {
                    if (grdZptaxcity.EditingControl.Text.ToString().Length == mintCityCode)
                        e.Handled = true;
                    else
                        e.Handled = clsCommon.chkAlphaNumericUpper(e);
                }
                else if (colid == 1)
                {
                    if (grdZptaxcity.EditingControl.Text.ToString().Length == mintTaxAmountSize)
                        e.Handled = true;
                    else
                        e.Handled = clsCommon.chkNumeric(e);
                }
            }
            catch
            {
                throw;
            }
        }

        private void grdPFC_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        /// <summary>
        /// Same rules as the city tax grid, with '.' allowed and mintCityCode limiting column 0.
        /// </summary>
        private void grdPFC_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {

                int colid = grdPFC.CurrentCellAddress.X;
                int rowindex = grdPFC.CurrentCellAddress.Y;
                if ((e.KeyChar == (char)8) || (e.KeyChar == '\t') || (e.KeyChar == '.'))
                {
                    e.Handled = false;
                    return;
                }
                if (colid == 0)
                {
                    if (grdPFC.EditingControl.Text.ToString().Length == mintCityCode)
                        e.Handled = true;
                    else
                        e.Handled = clsCommon.chkAlphaNumericUpper(e);
                }
                else if (colid == 1)
                {
                    if (grdPFC.EditingControl.Text.ToString().Length == mintTaxAmountSize)
                        e.Handled = true;
                    else
                        e.Handled = clsCommon.chkNumeric(e);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Cell text is typed into the editing control, not the grid. Without hooking that
        /// control's KeyPress, the grid's filter would never see keys typed in a cell.
        /// </summary>
        private void grdTktTax_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                e.Control.KeyPress += new KeyPressEventHandler(grdTktTax_KeyPress);
            }
            catch
            {
                throw;
            }
        }

        private void grdPFC_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                e.Control.KeyPress += new KeyPressEventHandler(grdPFC_KeyPress);
            }
            catch
            {
                throw;
            }
        }
        private void grdZptaxcity_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                e.Control.KeyPress += new KeyPressEventHandler(grdZptaxcity_KeyPress);
            }
            catch
            {
                throw;
            }
        }

        private void txtFOP_TextChanged(object sender, EventArgs e)
        {

        }
        private void groupBox7_Enter(object sender, EventArgs e)
        {
        }
        private void txtTaxAmount_TextChanged(object sender, EventArgs e)
        {
        }
        private void txtPaidCash_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtUsedCC_TextChanged(object sender, EventArgs e)
        {

        }
        private void txtTaxAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Opens the fare rule dialog for the ticket at mIselTktId. An index outside lstPNRTicket
        /// ends in the catch's message box.
        /// </summary>
        private void btnFareRule_Click(object sender, EventArgs e)
        {
            try
            {
                PNRTicket objSelTkt = lstPNRTicket[mIselTktId];

                ReIssue.frmFareRule FareRuleDesc = new ReIssue.frmFareRule(objSelTkt, "", "");
                FareRuleDesc.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// The account code is logged after the lookup, so the value logged is whatever the box
        /// holds once GetTicketDetails has run.
        /// </summary>
        private void cmbTktNo_Leave(object sender, EventArgs e)
        {
            try
            {
                GetTicketDetails(cmbTktNo.Text);

                #region Logging Account Code
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("*****************1st Screen REFUND Account Code Old Value******************" + Environment.NewLine);
                sb.Append("Account Code                                                            " + txtAccountCode.Text + Environment.NewLine);
                sb.Append("**********************************************************************" + Environment.NewLine);
                clsCommon.Securelog(sb.ToString());
                #endregion
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Spaces are removed, but hyphens are kept. The number is padded to 20 before taking 13
        /// characters, so shorter input cannot make Substring throw. For example, "12345" is sent
        /// as "12345" plus eight spaces.
        /// </summary>
        private void GetTicketDetails(string ticketNo)
        {
            try
            {
                ticketNo = ticketNo.Trim().Replace(" ", "");
                lstPNRTicket = clsFP.GetTicketDetails(objlstPNRPax, lstPNRHistoricalSegment, lstPNRSegment, ticketNo.PadRight(20).Substring(0, 13), TE);

                // A first ticket returned without a passenger type gets the form's mPaxType.
                if (lstPNRTicket.Count > 0 && lstPNRTicket[0].PaxType == null)
                {
                    lstPNRTicket[0].PaxType = mPaxType;
                }

                // A limit of 17 characters matches the longest form, with a hyphen, that the
                // ticket checks elsewhere accept.
                txtTktNo.MaxLength = 17;
                txtTktNo.Text = ticketNo;
                txtTktNo.MaxLength = 17;
                cmbTktNo.Text = ticketNo;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each balance is paid minus used, computed only when the paid box is not blank. A blank
        /// used box is set to "0" first. For example, paid 1500 and used 1200 give 300. Text that
        /// is not a decimal throws FormatException, which is rethrown.
        /// </summary>
        private void CalBal()
        {
            try
            {
                if (txtPaidCC.Text.Trim().Length != 0)
                {
                    if (txtUsedCC.Text.Trim().Length == 0)
                    {
                        txtUsedCC.Text = "0";
                    }
                    txtBalCC.Text = (Convert.ToDecimal(txtPaidCC.Text.Trim()) - Convert.ToDecimal(txtUsedCC.Text.Trim())).ToString();
                }

                if (txtPaidCash.Text.Trim().Length != 0)
                {
                    if (txtUsedCash.Text.Trim().Length == 0)
                    {
                        txtUsedCash.Text = "0";
                    }
                    txtBalCash.Text = (Convert.ToDecimal(txtPaidCash.Text.Trim()) - Convert.ToDecimal(txtUsedCash.Text.Trim())).ToString();
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Leaving any of the four paid or used boxes recalculates both balances.
        /// </summary>
        private void txtPaidCC_Leave(object sender, EventArgs e)
        {
            try
            {
                CalBal();
            }
            catch
            {
                throw;
            }
        }

        private void txtPaidCash_Leave(object sender, EventArgs e)
        {
            try
            {
                CalBal();
            }
            catch
            {
                throw;
            }
        }

        private void txtUsedCC_Leave(object sender, EventArgs e)
        {
            try
            {
                CalBal();
            }
            catch
            {
                throw;
            }
        }

        private void txtUsedCash_Leave(object sender, EventArgs e)
        {
            try
            {
                CalBal();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Column 1 is summed as whole numbers, with empty cells counted as 0. For example, 100,
        /// blank and 250 give 350. A value such as "12.50" throws. With no rows, the total box
        /// keeps its previous text.
        /// </summary>
        private void SumTaxtotal()
        {
            try
            {
                if (grdTktTax.Rows.Count > 0)
                {
                    int sumTotal = 0;
                    for (int i = 0; i < grdTktTax.Rows.Count; i++)
                    {
                        sumTotal = sumTotal + Convert.ToInt32(string.IsNullOrEmpty(Convert.ToString(grdTktTax.Rows[i].Cells[1].Value)) ? "0" : grdTktTax.Rows[i].Cells[1].Value);
                    }
                    txtTaxtotal.Text = sumTotal.ToString();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Any cell change, in either column, triggers a new sum.
        /// </summary>
        private void grdTktTax_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                SumTaxtotal();
            }
            catch
            {
                throw;
            }
        }

        private void txtCancellationFee_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtCacelChrgs.Text = totalCancellationFee();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// GST is the fee times the selected percent divided by 100, rounded by clsCommon.roundOff.
        /// For example, a fee of 1000 at 18 gives 180. A selection of "0" sets the charge to 0, and
        /// an empty selection changes nothing. A percent that is not a whole number makes
        /// Convert.ToInt16 throw, and the exception is rethrown.
        /// </summary>
        private void txtCancellationFee_LostFocus(object sender, EventArgs e)
        {
            try
            {
                double tempGST = 0;
                long GSTCharge = 0;
                string strGSTSelection = cmbGSTPercent.Text;
                if (strGSTSelection.Length > 0)
                {
                    if (strGSTSelection != "0")
                    {
                        double objTxtCancellationFee = 0;
                        double.TryParse(txtCancellationFee.Text, out objTxtCancellationFee);
                        tempGST = (objTxtCancellationFee * Convert.ToInt16(strGSTSelection)) / 100;
                        GSTCharge = clsCommon.roundOff(tempGST);
                    }
                    lblGST.Text = "GST " + strGSTSelection + " %";
                    txtCancellationServiceCharge.Text = Convert.ToString(GSTCharge);
                    txtCacelChrgs.Text = totalCancellationFee();
                }
            }
            catch
            {

                throw;
            }
        }

        /// <summary>
        /// Adds the fee, service charge, RAF and GST on RAF, treating text that does not parse as
        /// 0. For example, 1000 + 180 + 50 + 9 gives "1239". As a side effect, the GST selector is
        /// enabled only while the fee is above 0.
        /// </summary>
        private string totalCancellationFee()
        {
            try
            {
                double Cancellation = 0, ServiceCharge = 0, RAF = 0, RAFGST = 0;
                double.TryParse(txtCancellationFee.Text, out Cancellation);
                double.TryParse(txtCancellationServiceCharge.Text, out ServiceCharge);
                double.TryParse(txtCancellationRAF.Text, out RAF);
                double.TryParse(txtGSTonRAF.Text, out RAFGST);
                if (Cancellation > 0)
                {
                    cmbGSTPercent.Enabled = true;
                }
                else
                {
                    cmbGSTPercent.Enabled = false;
                }
                return Convert.ToString(Cancellation + ServiceCharge + RAF + RAFGST);
            }
            catch
            {
                throw;
            }
        }
        private void txtCancellationServiceCharge_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtCacelChrgs.Text = totalCancellationFee();
            }
            catch
            {
                throw;
            }
        }

        private void txtGSTonRAF_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        private void txtCancellationRAF_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtCacelChrgs.Text = totalCancellationFee();
                // Entering any RAF text enables the GST-on-RAF box.
                txtGSTonRAF.Enabled = true;
            }
            catch
            {
                throw;
            }
        }

        private void txtGSTonRAF_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtCacelChrgs.Text = totalCancellationFee();
            }
            catch
            {
                throw;
            }
        }






        /// <summary>
        /// Builds a RefundLog from the first ticket in lstPNRTicket, the sign-on and organisation
        /// id from clsFP, and the form fields, then sends it with the licensing client. Service
        /// faults and other errors are both logged and shown, not rethrown. The client is closed in
        /// finally only if it was created.
        /// </summary>
        private void LogRefund(String refundResponse)
        {
            ProductLicensingService.ProductLicensingClient client = null;
            try
            {
                string strusername = "", strsignon = "", strorgid="";

                clsFP objFP = new clsFP();
                objFP.GetSignOnAndCity(ref strusername, ref strsignon, ref strorgid);

                PNRTicket objSelTkt = lstPNRTicket[0];

                ProductLicensingService.RefundLog refundLog = new ProductLicensingService.RefundLog();
                string ticketPCC = objSelTkt.TicketPCC;
                string PNR = objSelTkt.GalileoPNR;
                int pcc;
                int.TryParse(ticketPCC, out pcc);
                // With no PNR and a PCC that parses to a nonzero integer, the fixed value "1APNR"
                // is sent. A PCC containing letters parses to 0 and takes the other branch.
                if (String.IsNullOrEmpty(PNR) && pcc != 0)
                {
                    refundLog.TicketingPCC = objSelTkt.TicketPCC;
                    refundLog.PNR = "1APNR";
                }
                else
                {
                    refundLog.TicketingPCC = objSelTkt.TicketPCC;
                    refundLog.PNR = objSelTkt.GalileoPNR;
                }

                refundLog.SignOn = strsignon;
                // A ticket issue date that cannot be converted throws here, before the client is
                // created.
                refundLog.TktIssueDate = Convert.ToDateTime(objSelTkt.TicketIssueDate);
                refundLog.TktNO = objSelTkt.TicketNumber;
                refundLog.RefundPCC = strorgid;
                refundLog.CCPaid = txtPaidCC.Text;
                refundLog.CCUsed = txtUsedCC.Text;
                refundLog.CashPaid = txtPaidCash.Text;
                refundLog.CashUsed = txtUsedCash.Text;
                // The original fee, GST and RAF are the computed values kept in the Tags, the
                // changed ones what the fields hold now; non-numeric values are left unset.
                if (isNumeric(Convert.ToString(txtCancellationFee.Tag)))
                    refundLog.OriginalCancellationFee = (float)Convert.ToDouble(txtCancellationFee.Tag);
                if (isNumeric(Convert.ToString(txtCancellationServiceCharge.Tag)))
                    refundLog.OriginalGST = (float)Convert.ToDouble(txtCancellationServiceCharge.Tag);
                if (isNumeric(Convert.ToString(txtCancellationRAF.Tag)))
                    refundLog.OriginalRAF = (float)Convert.ToDouble(txtCancellationRAF.Tag);
                if (isNumeric(txtCancellationFee.Text.ToString()))
                    refundLog.ChangeCancellationFee = (float)Convert.ToDouble(txtCancellationFee.Text);
                if (isNumeric(txtCancellationServiceCharge.Text.ToString()))
                    refundLog.ChangeGST = (float)Convert.ToDouble(txtCancellationServiceCharge.Text);
                if (isNumeric(txtCancellationRAF.Text.ToString()))
                    refundLog.ChangeRAF = (float)Convert.ToDouble(txtCancellationRAF.Text);
                // mrefundTax is passed through as it is, without further processing here.
                refundLog.Taxes = mrefundTax;
                refundLog.AppVersion = clsCommon.glbAppVer;
                refundLog.Remarks = "";
                refundLog.RefundResponse = refundResponse;
                client = new ProductLicensingService.ProductLicensingClient();
                client.LogRefund(refundLog);
            }
            catch (FaultException<ProductLicensingService.FaultEx> fe)
            {
                clsCommon.ErrLog(fe.Detail.Message.ToString());
                MessageBox.Show(fe.Detail.Message.ToString(), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
            }
            finally
            {
                if (client != null)
                {
                    clsCommon.CloseClient(client);
                }

            }
        }

        /// <summary>
        /// Parses with the current culture. Null and empty strings return false.
        /// </summary>
        private static bool isNumeric(string value)
        {
            double Result;
            return double.TryParse(value, out Result);
        }

        /// <summary>
        /// Asks the host to cancel a refund for the number in the combo box after a Yes/No
        /// confirmation. The number must be 13 characters without a hyphen or 17 with one. For
        /// example, "1234567890123" passes and "12345" is rejected.
        /// </summary>
        private void btnCANRefund_Click(object sender, EventArgs e)
        {
            try
            {
                string strTktNumber = cmbTktNo.Text;
                if (strTktNumber == ""
                    || (strTktNumber.Length != 13 && !strTktNumber.Contains("-")) || (strTktNumber.Length != 17 && strTktNumber.Contains("-")))
                {
                    MessageBox.Show("Please Enter Correct Ticket No", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }


                if (MessageBox.Show("CONFIRM TO CONTINUE ", "Cancel_Refund", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
                {

                    string strTRNCResult = clsFP.SendCommandAndGetResult("TRNC" + strTktNumber);

                    // In this reply the text "SUP@PORTED@" is replaced by "SUPPORTED" instead of
                    // being broken into lines. In any other reply, every "@" becomes a line break.
                    if (strTRNCResult.Contains("TRANSACTION NOT SUP@PORTED@"))
                    {
                        strTRNCResult = strTRNCResult.Replace("SUP@PORTED@", "SUPPORTED");
                        MessageBox.Show(strTRNCResult.Trim(), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(strTRNCResult.Replace("@", Environment.NewLine), M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Picks the case by the exact runtime type name, so a subclass of these controls falls to
        /// the default and returns false. A null argument throws and is rethrown. The result is
        /// Focus's own return value.
        /// </summary>
        public static bool SetFocus(object type)
        {
            try
            {
                switch (type.GetType().Name)
                {
                    case "TextBox":
                        Control txtBoxControl = (TextBox)type;
                        return txtBoxControl.Focus();
                    case "ComboBox":
                        Control cmbBoxControl = (ComboBox)type;
                        return cmbBoxControl.Focus();
                    case "CheckBox":
                        Control chkBoxControl = (CheckBox)type;
                        return chkBoxControl.Focus();
                    case "ListBox":
                        Control lstBoxControl = (ListBox)type;
                        return lstBoxControl.Focus();
                    case "RadioButton":
                        Control RadBtnControl = (RadioButton)type;
                        return RadBtnControl.Focus();
                    case "Button":
                        Control btnControl = (Button)type;
                        return btnControl.Focus();
                    case "DateTimePicker":
                        Control dateControl = (DateTimePicker)type;
                        return dateControl.Focus();
                    default:
                        return false;
                }
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Uses the same GST calculation as the fee box's LostFocus handler, but shows errors in a
        /// message box instead of rethrowing them.
        /// </summary>
        private void GSTPercent_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                double tempGST = 0;
                long GSTCharge = 0;
                string strGSTSelection = cmbGSTPercent.Text;
                if (strGSTSelection.Length > 0)
                {
                    if (strGSTSelection != "0")
                    {
                        double objTxtCancellationFee = 0;
                        double.TryParse(txtCancellationFee.Text, out objTxtCancellationFee);
                        tempGST = (objTxtCancellationFee * Convert.ToInt16(strGSTSelection)) / 100;
                        GSTCharge = clsCommon.roundOff(tempGST);
                    }
                    lblGST.Text = "GST " + strGSTSelection + " %";
                    // Setting this text also raises its TextChanged handler, which recomputes the
                    // total once more.
                    txtCancellationServiceCharge.Text = Convert.ToString(GSTCharge);
                    txtCacelChrgs.Text = totalCancellationFee();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Uses the same 13- or 17-character check on the ticket box, then sends "*TE/" plus the
        /// number. The reply is shown with every "@" turned into a line break.
        /// </summary>
        private void btnTicketImage_Click(object sender, EventArgs e)
        {
            try
            {
                string strTktNumber = txtTktNo.Text;
                if (strTktNumber == ""
                    || (strTktNumber.Length != 13 && !strTktNumber.Contains("-")) || (strTktNumber.Length != 17 && strTktNumber.Contains("-")))
                {
                    MessageBox.Show("Please Enter Correct Ticket No", M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                string strTEWithTicket = "*TE/" + strTktNumber;
                string strTicketImage = clsFP.SendCommandAndGetResult(strTEWithTicket).Replace("@", Environment.NewLine);

                MessageBox.Show(strTicketImage, "Ticket Image", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

    }
}
