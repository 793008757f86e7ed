/*
 * Sends the *DI command through clsFP, splits the reply into lines and copies each matching
 * user-defined field into the UDID text boxes, using the field definitions held in mlstUDIT. While
 * filling a box, DispalyUDIT writes that box's name into the field part's ControlName and sets the
 * part's ControlEnabled flag. chkUDID later finds the field definition by that ControlName, so a
 * UDID box only gets a character filter after DispalyUDIT has filled it. The other handlers set
 * the enabled state and background colour of related inputs, filter keystrokes, open the quotation
 * form from the fare grid totals and check the manual fare stop-over column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MIRETOR;

namespace ReIssue
{
    public partial class frmReissue : Form
    {

        #region Save UDID
        /// <summary>
        /// Calls EnableDisableUDIT(false) first, then enables and fills only the boxes whose field
        /// appears in the *DI reply and has a matching entry in mlstUDIT. Each matched entry gets
        /// its text, identifier and line number written back, so mlstUDIT holds the values read
        /// from the reply.
        /// </summary>
        public void DispalyUDIT()
        {
            try
            {
                EnableDisableUDIT(false);
                string content = string.Empty;
                string[] Udid_txt;
                UDIDPart objUDIDPart = new UDIDPart();

                // The reply is one string whose lines are separated by '@'.
                String Result = clsFP.SendCommandAndGetResult("*DI");
                string UDIDIdentifier = string.Empty;
                string UDITText = string.Empty;
                string[] arr = Result.Split('@');
                int number = 0;

                // The loop skips the last element, so "A@B@" splits into A, B and an empty string
                // and yields lines A and B. A reply with no '@' yields no lines at all.
                for (int i = 0; i < arr.Length - 1; i++)
                {
                    // Padding to 64 characters keeps Substring(15, 2) and Substring(18) below from
                    // throwing on short lines. Longer lines are kept whole.
                    content = arr[i].PadRight(64);

                    if (content.Contains("FREE TEXT-U"))
                    {
                        // A DOCI line gets number 1. Otherwise the first three characters are
                        // parsed: "12 " trims to "12" and gives 12, but " 7 " trims to "7", which
                        // is too short, so number keeps the value from an earlier line (0 at the
                        // start). A non-numeric prefix of two or more characters makes
                        // Convert.ToInt16 throw, which ends the whole loop.
                        if (content.Substring(0, 4) == "DOCI")
                        {
                            number = 1;
                        }
                        else if (content.Substring(0, 3).Trim().Length > 1)
                        {
                            number = Convert.ToInt16(content.Substring(0, 3));
                        }

                        // Zero-based columns 15 and 16 hold the field identifier, which is matched
                        // against UDIdIdentifer.
                        UDIDIdentifier = content.Substring(15, 2).Trim();

                        UDID objUDID = mlstUDIT.Where(x => x.UDIdIdentifer == UDIDIdentifier).FirstOrDefault();
                        // When no entry matches, UDITText keeps the text of an earlier line. Every
                        // branch below also requires objUDID, so nothing is written for that line.
                        if (objUDID != null)
                        {
                            UDITText = content.Substring(18).Trim();
                            objUDID.UDITText = UDITText;
                            objUDID.UDIdIdentifer = UDIDIdentifier;
                            objUDID.UDIdLineNO = number;
                        }

                        // U1 text is split on '-' into parts P1 to P3, one box each. For example,
                        // "AB-12-X" gives P1 "AB", P2 "12" and P3 "X", while "AB" fills only P1
                        // and leaves the other two boxes as they were. Split always returns at
                        // least one element, so the Length != 0 test always holds.
                        if (content.Contains("FREE TEXT-U1-") && objUDID != null)
                        {
                            objUDID.UDIdLineNO =  number;
                            objUDIDPart = objUDID.udidPart.Where(x => x.UDIDPartName == "P1").FirstOrDefault();
                            Udid_txt = UDITText.Split('-');

                            if (Udid_txt.Length != 0 && objUDID != null && objUDIDPart != null)
                            {
                                txtUDID1_1.Text = Udid_txt[0];
                                txtUDID1_1.MaxLength = objUDIDPart.totalCharacters;
                                txtUDID1_1.Enabled = true;
                                txtUDID1_1.BackColor = SystemColors.Window;
                                objUDIDPart.ControlEnabled = true;
                                // Recording the box name here is what lets chkUDID find this
                                // field's character type when the user types in txtUDID1_1.
                                objUDIDPart.ControlName = "txtUDID1_1";
                            }

                            // The part variable is reused for each part. A missing P2 or P3
                            // definition gives null and leaves that box untouched, even when the
                            // text has a matching segment.
                            objUDIDPart = objUDID.udidPart.Where(x => x.UDIDPartName == "P2").FirstOrDefault();
                            if (Udid_txt.Length > 1 && objUDID != null && objUDIDPart != null)
                            {
                                txtUDID1_2.Text = Udid_txt[1];
                                txtUDID1_2.MaxLength = objUDIDPart.totalCharacters;
                                txtUDID1_2.Enabled = true;
                                txtUDID1_2.BackColor = SystemColors.Window;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID1_2";
                            }

                            objUDIDPart = objUDID.udidPart.Where(x => x.UDIDPartName == "P3").FirstOrDefault();
                            if (Udid_txt.Length > 2 && objUDID != null && objUDIDPart != null)
                            {
                                txtUDID1_3.Text = Udid_txt[2];
                                txtUDID1_3.MaxLength = objUDIDPart.totalCharacters;
                                txtUDID1_3.Enabled = true;
                                txtUDID1_3.BackColor = SystemColors.Window;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID1_3";
                            }
                        }
                        //UDID 2
                        else if (content.Contains("FREE TEXT-U2-") && objUDID != null)
                        {
                            // U2 uses the same '-' split and P1 to P3 mapping as U1, but writes
                            // into the txtUDID2 boxes.
                            objUDIDPart = objUDID.udidPart.Where(x => x.UDIDPartName == "P1").FirstOrDefault();
                            Udid_txt = UDITText.Split('-');
                            if (Udid_txt.Length != 0 && objUDIDPart != null)
                            {
                                txtUDID2_1.Text = Udid_txt[0];
                                txtUDID2_1.MaxLength = objUDIDPart.totalCharacters;
                                txtUDID2_1.Enabled = true;
                                txtUDID2_1.BackColor = SystemColors.Window;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID2_1";
                            }

                            objUDIDPart = objUDID.udidPart.Where(x => x.UDIDPartName == "P2").FirstOrDefault();
                            if (Udid_txt.Length > 1 && objUDIDPart != null)
                            {
                                txtUDID2_2.Text = Udid_txt[1];
                                txtUDID2_2.MaxLength = objUDIDPart.totalCharacters;
                                txtUDID2_2.Enabled = true;
                                txtUDID2_2.BackColor = SystemColors.Window;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID2_2";
                            }
                            objUDIDPart = objUDID.udidPart.Where(x => x.UDIDPartName == "P3").FirstOrDefault();
                            if (Udid_txt.Length > 2 && objUDIDPart != null)
                            {
                                txtUDID2_3.Text = Udid_txt[2];
                                txtUDID2_3.MaxLength = objUDIDPart.totalCharacters;
                                txtUDID2_3.Enabled = true;
                                txtUDID2_3.BackColor = SystemColors.Window;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID2_3";
                            }
                        }

                        //UDID 3
                        else if (content.Contains("FREE TEXT-U3-") && objUDID != null)
                        {
                            // U3 to U7 each use a single box. MaxLength and ControlName come from
                            // the first part only when the entry has parts. With no parts the box
                            // is still filled and enabled, but no ControlName is recorded, so
                            // chkUDID finds no entry for it.
                            if (objUDID.udidPart.Count > 0)
                            {
                                objUDIDPart = objUDID.udidPart[0];
                                txtUDID3.MaxLength = objUDIDPart.totalCharacters;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID3";
                            }
                            txtUDID3.Text = UDITText;
                            txtUDID3.Enabled = true;
                            txtUDID3.BackColor = SystemColors.Window;
                            // The line number is kept in Tag only for U3, U6 and U7.
                            txtUDID3.Tag = number;
                            objUDID.UDIdLineNO = number;
                        }

                        //UDID 4
                        else if (content.Contains("FREE TEXT-U4-") && objUDID != null)
                        {
                            if (objUDID.udidPart.Count > 0)
                            {
                                objUDIDPart = objUDID.udidPart[0];
                                txtUDID4.MaxLength = objUDIDPart.totalCharacters;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID4";
                            }

                            txtUDID4.Enabled = true;
                            txtUDID4.BackColor = SystemColors.Window;
                            // Replace removes every "J-" occurrence, so "J-1234" shows as "1234"
                            // and "AJ-J-5" shows as "A5".
                            txtUDID4.Text = UDITText.Replace("J-", "");
                            objUDID.UDIdLineNO = number;
                        }

                        //UDID 5
                        else if (content.Contains("FREE TEXT-U5-") && objUDID != null)
                        {
                            if (objUDID.udidPart.Count > 0)
                            {
                                objUDIDPart = objUDID.udidPart[0];
                                txtUDID5.MaxLength = objUDIDPart.totalCharacters;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID5";
                            }

                            txtUDID5.Enabled = true;
                            txtUDID5.BackColor = SystemColors.Window;
                            txtUDID5.Text = UDITText;
                            objUDID.UDIdLineNO = number;
                        }

                        //UDID 6
                        else if (content.Contains("FREE TEXT-U6-") && objUDID != null)
                        {
                            if (objUDID.udidPart.Count > 0)
                            {
                                objUDIDPart = objUDID.udidPart[0];
                                txtUDID6.MaxLength = objUDIDPart.totalCharacters;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID6";
                            }
                            txtUDID6.Enabled = true;
                            txtUDID6.BackColor = SystemColors.Window;
                            txtUDID6.Text = UDITText;
                            txtUDID6.Tag = number;
                            objUDID.UDIdLineNO = number;
                        }

                        //UDID 7
                        else if (content.Contains("FREE TEXT-U7-") && objUDID != null)
                        {
                            if (objUDID.udidPart.Count > 0)
                            {
                                objUDIDPart = objUDID.udidPart[0];
                                txtUDID7.MaxLength = objUDIDPart.totalCharacters;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID7";
                            }

                            txtUDID7.Enabled = true;
                            txtUDID7.BackColor = SystemColors.Window;
                            txtUDID7.Text = UDITText;
                            txtUDID7.Tag = number;
                            objUDID.UDIdLineNO = number;
                        }

                        //UDID 8
                        else if (content.Contains("FREE TEXT-U8-") && objUDID != null)
                        {
                            // U8 text is split on '/'. In each segment, the first character names
                            // the part and the value starts at index 2. For "A-123/B-45", segment
                            // 0 gives part "A" with "123" and segment 1 gives part "B" with "45".
                            // An empty first segment makes Substring(0, 1) throw, which the catch
                            // below handles.
                            Udid_txt = objUDID.UDITText.Split('/');
                            UDIDIdentifier = Udid_txt[0].Substring(0, 1).Trim();
                            objUDIDPart = objUDID.udidPart.Where(x => x.UDIDPartName == UDIDIdentifier).FirstOrDefault();
                            if (Udid_txt.Length != 0 && objUDIDPart != null)
                            {
                                txtUDID8_1.Text = Udid_txt[0].Substring(2).Trim();
                                // The label shows the part letter read from the text, not a fixed
                                // name.
                                lblUDIT8_1.Text = UDIDIdentifier;
                                txtUDID8_1.MaxLength = objUDIDPart.totalCharacters;
                                txtUDID8_1.Enabled = true;
                                txtUDID8_1.BackColor = SystemColors.Window;
                                objUDIDPart.ControlEnabled = true;
                                objUDIDPart.ControlName = "txtUDID8_1";
                            }
                            // The second box is only considered when the entry defines more than
                            // one part. With one part, the visibility of txtUDID8_2 is left as it
                            // was.
                            if (objUDID.udidPart.Count > 1)
                            {
                                // The length guard keeps Substring(0, 1) from running on an empty
                                // segment, as in "A-1/". That case gives an empty identifier, and
                                // the lookup normally falls to the else branch.
                                UDIDIdentifier = (Udid_txt.Length > 1 && Udid_txt[1].Length > 0) ? Udid_txt[1].Substring(0, 1).Trim() : string.Empty;
                                objUDIDPart = (Udid_txt.Length > 1) ? objUDID.udidPart.Where(x => x.UDIDPartName == UDIDIdentifier).FirstOrDefault() : null;
                                if (Udid_txt.Length > 1 && objUDIDPart != null)
                                {
                                    UDIDIdentifier = Udid_txt[1].Substring(0, 1).Trim();
                                    // A one-character segment such as "B" makes Substring(2)
                                    // throw, which ends processing through the outer catch.
                                    txtUDID8_2.Text = Udid_txt[1].Substring(2).Trim();
                                    lblUDIT8_2.Text = UDIDIdentifier;
                                    txtUDID8_2.Visible = true;
                                    lblUDIT8_2.Visible = true;
                                    txtUDID8_2.MaxLength = objUDIDPart.totalCharacters;
                                    txtUDID8_2.Enabled = true;
                                    txtUDID8_2.BackColor = SystemColors.Window;
                                    objUDIDPart.ControlEnabled = true;
                                    objUDIDPart.ControlName = "txtUDID8_2";
                                }
                                else
                                {
                                    // Without a usable second part, its box and label are hidden
                                    // and the first label is widened to 193 to take up the space.
                                    txtUDID8_2.Visible = false;
                                    lblUDIT8_2.Visible = false;
                                    lblUDIT8_1.Width = 193;
                                }
                            }
                            objUDID.UDIdLineNO = number;
                        }
                    }
                }
            }
            catch
            {
                // Any failure stops reading the remaining lines. Boxes filled before the failure
                // keep their values and enabled state.
                MessageBox.Show("Problem while reading UDID  - *DI", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// All saving work is done by updateUDID. Any exception it raises is reported to the user,
        /// and the form stays open.
        /// </summary>
        private void btnUpdateUDID_Click(object sender, EventArgs e)
        {
            try
            {
                updateUDID();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }


        private void txtUDID1_1_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Setting e.Handled to true discards the keystroke. Unlike the other UDID handlers, this
        /// one reports errors in a message box instead of rethrowing them.
        /// </summary>
        private void txtUDID1_1_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID1_1");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Returns the value used as e.Handled: true rejects the key, and false lets it through.
        /// The filter is chosen from the field definition linked to the box by ControlName.
        /// </summary>
        bool chkUDID(KeyPressEventArgs e, string controlName)
        {
            try
            {

                // The match relies on the ControlName that DispalyUDIT wrote while filling the
                // box.
                UDID objUDID = mlstUDIT.Where(a => a.udidPart.Any(x => x.ControlName == controlName)).FirstOrDefault();

                // The first part's CharacterType applies to every box of the field, even when the
                // box belongs to P2 or P3.
                string characterType = objUDID.udidPart[0].CharacterType;

                // N selects the numeric check, A the alphanumeric check and C the letters-only
                // check. Any other type returns false, so every key is accepted.
                if (characterType == "N")
                    return clsCommon.chkNumeric(e);
                else if (characterType == "A")
                    return clsCommon.chkAlphaNumeric(e);
                else if (characterType == "C")
                    return clsCommon.chkAlpha(e);
                else
                    return false;

            }
            catch
            {
                // When the box was never linked, objUDID is null and the lookup throws. This lands
                // here and returns false, so every key is accepted.
                return false;
            }

        }


        private void txtUDID1_2_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // catch { throw; } rethrows unchanged, so these handlers behave as if they had no
                // try block.
                e.Handled = chkUDID(e, "txtUDID1_2");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID1_3_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID1_3");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID2_1_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID2_1");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID2_2_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID2_2");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID2_3_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID2_3");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID3_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void txtUDID3_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID3");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID4_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID4");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID5_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID5");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID6_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID6");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID7_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID7");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID8_1_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID8_1");
            }
            catch
            {
                throw;
            }
        }

        private void txtUDID8_2_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = chkUDID(e, "txtUDID8_2");
            }
            catch
            {
                throw;
            }
        }


        #endregion

        /// <summary>
        /// Opens the quotation form only after ValidateChangeFee returns true, passing the unused
        /// change segments and the summed fare differences.
        /// </summary>
        private void btnQuotation_Click(object sender, EventArgs e)
        {
            try
            {
                // Only segments not yet flown are passed on, because those with IsUsedSector set
                // are filtered out.
                List<PNRSegment> lstPNRSegment = mPNRTicket.ChangeSegments.FindAll(delegate(PNRSegment t) { return !t.IsUsedSector; });
                if (ValidateChangeFee() == true)
                {
                    // Reads the Difference column of the TotalCFNS row. The enum values select the
                    // grid row and cell by index.
                    string Difference = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    Int64 iDiff;
                    // A value that does not parse as a whole number becomes 0. For example, "150"
                    // and "-20" sum to 130, but "150.50" counts as 0.
                    Int64.TryParse(Difference, out iDiff);
                    string Difference1 = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalSSK)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                    Int64 iDiff1;
                    Int64.TryParse(Difference1, out iDiff1);
                    double dDiff = iDiff + iDiff1;

                    MIRETOR.ReIssue.frmQuotation frm = new MIRETOR.ReIssue.frmQuotation(lstPNRSegment, lstPNRTicket, mFareFiled, dDiff, grandTotal);

                    // The reissue form is hidden while the modal quotation form is open and is
                    // shown again after it closes.
                    this.Hide();

                    frm.ShowDialog();

                    this.Show();

                }

            }
            catch (Exception ex)
            {
                // The message, stack trace and inner exception are logged before the user sees the
                // message.
                clsCommon.ErrLog(ex.Message + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #region "ETS & Branded Fare"

        /// <summary>
        /// By the time Click is raised, Checked already holds the new state, so the fare number
        /// input follows the box.
        /// </summary>
        private void chkBrandedFare_Click(object sender, EventArgs e)
        {
            try
            {
                txtBrandedFareNo.Enabled = chkBrandedFare.Checked;
                if (chkBrandedFare.Checked)
                {
                    txtBrandedFareNo.BackColor = SystemColors.Window;
                }
                else
                {
                    // The ScrollBar colour gives disabled inputs a grey look. The same convention
                    // is used throughout this form.
                    txtBrandedFareNo.BackColor = SystemColors.ScrollBar;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Turns both ETS inputs on or off together with the box. Any text already entered is kept.
        /// </summary>
        private void chkETS_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkETS.Checked == true)
                {
                    txtETSReferences.Enabled = true;
                    txtETSCallCharges.Enabled = true;
                    txtETSCallCharges.BackColor = SystemColors.Window;
                    txtETSReferences.BackColor = SystemColors.Window;
                }
                else
                {
                    txtETSReferences.Enabled = false;
                    txtETSCallCharges.Enabled = false;
                    txtETSCallCharges.BackColor = SystemColors.ScrollBar;
                    txtETSReferences.BackColor = SystemColors.ScrollBar;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        #endregion

        private void grdTaxFare_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Turns the PTC list and the age input on or off with the box.
        /// </summary>
        private void chkUsePTCOnly_Click(object sender, EventArgs e)
        {
            try
            {
                cmbPTC.Enabled = chkUsePTCOnly.Checked;
                cmbPTC.BackColor = (chkUsePTCOnly.Checked) ? SystemColors.Window : SystemColors.ScrollBar;

                txtAge.Enabled = chkUsePTCOnly.Checked;
                txtAge.BackColor = (chkUsePTCOnly.Checked) ? SystemColors.Window : SystemColors.ScrollBar;

                // Unchecking resets the PTC list to its first item but leaves the age text as it
                // is. Setting index 0 throws on an empty list, and the catch reports it.
                cmbPTC.SelectedIndex = (chkUsePTCOnly.Checked == false) ? 0 : cmbPTC.SelectedIndex;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void txtAge_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Only digits pass the numeric filter, as decided by clsCommon.chkNumeric.
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtAddoffPoint_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The add-off point accepts letters only, as decided by clsCommon.chkAlpha.
                e.Handled = clsCommon.chkAlpha(e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void chkAddoffPoint_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                txtAddoffPoint.Enabled = chkAddoffPoint.Checked;
                txtAddoffPoint.BackColor = (chkAddoffPoint.Checked == true) ? SystemColors.Window : SystemColors.ScrollBar;
                // Unchecking clears the add-off point text. Checking it again keeps whatever text
                // is there.
                txtAddoffPoint.Text = (chkAddoffPoint.Checked == false) ? "" : txtAddoffPoint.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtFareFieldNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmbClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The fare grid is rebuilt and the total tax recalculated, in that order, only
                // when the first departure airport of the ticket passes
                // IsFirstDepartureAirportExist. Otherwise the class change has no effect on the
                // grid.
                if (IsFirstDepartureAirportExist(mPNRTicket.FirstDepartureAirport) == true)
                {
                    GetFareGridAndSetFareGrid();
                    CalculateTotalTax();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void grdManualFare_Leave(object sender, EventArgs e)
        {

        }

        private void grdManualFare_CellLeave(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void grdManualFare_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Checks the stop-over column (index 2) when the user leaves a cell of the manual fare
        /// grid.
        /// </summary>
        private void grdManualFare_CellLeave_1(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var cellValue = Convert.ToString(grdManualFare.Rows[e.RowIndex].Cells[2].Value);
                // EditedFormattedValue holds the text still being edited, so the check sees input
                // that has not been committed yet. Column 2 is read whatever column is being left.
                var editedValue = grdManualFare.Rows[e.RowIndex].Cells[2].EditedFormattedValue.ToString();
                // An empty cell is accepted without any message.
                if (e.ColumnIndex == 2 && editedValue.ToString().ToLower() != "")
                {
                    // O and X are accepted in either case.
                    if (editedValue.ToString().ToUpper() == "O" || editedValue.ToString().ToUpper() == "X")
                    {

                    }
                    else
                    {
                        // Only a message is shown. The value stays in the cell and leaving it is
                        // not cancelled.
                        MessageBox.Show("Please Enter either 'X' or 'O' in stop over field");
                    }
                 
                }
            }
            catch (Exception)
            {
            }
        }




        #region "Release & Handler Manage"
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose call (disposing true).
            // The base form is disposed in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion




    }
}
