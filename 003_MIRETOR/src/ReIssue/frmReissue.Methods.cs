using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MIRETOR;

namespace ReIssue
{
    public partial class frmReissue : Form
    {
        #region Wizard tabs

        /// <summary>
        /// Shows the page of a wizard step and makes it the current step: Next (btnTktNext_Click)
        /// dispatches on mTktTypeSelected, which only this method changes to the page caption. The
        /// Next, Refresh and Close buttons move with the step. The fare display page (tbFare) is
        /// no step: it is only shown.
        /// </summary>
        private void AddTicketTab(TabPage page)
        {
            if (!tbReIssueTicket.TabPages.Contains(page))
            {
                tbReIssueTicket.TabPages.Add(page);
            }
            tbReIssueTicket.SelectedTab = page;
            if (page == tbFare)
            {
                return;
            }
            btnTktNext.Parent = page;
            btnRefresh.Parent = page;
            btnClose.Parent = page;
            mTktTypeSelected = page.Text;
        }

        /// <summary>Close ends the form.</summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hides the page of a step. A page that is not shown is left alone.
        /// </summary>
        private void RemoveTicketTab(TabPage page)
        {
            tbReIssueTicket.TabPages.Remove(page);
        }

        /// <summary>
        /// Puts the wizard back to an empty first step before Refresh reloads the tickets: every
        /// page is hidden (Refresh shows the ticket page again), the entries, choices and grids of
        /// all steps are cleared, and the state of the previous reissue is dropped.
        /// </summary>
        private void resetControls()
        {
            void clear(Control parent)
            {
                foreach (Control control in parent.Controls)
                {
                    if (control is TextBox)
                        control.Text = "";
                    else if (control is CheckBox)
                        ((CheckBox)control).Checked = false;
                    else if (control is RadioButton)
                        ((RadioButton)control).Checked = false;
                    else if (control is DataGridView)
                    {
                        ((DataGridView)control).DataSource = null;
                        ((DataGridView)control).Rows.Clear();
                    }
                    else if (control is Panel || control is GroupBox)
                        clear(control);
                }
            }

            // The tabs take the focus first: Mono's TabControl fails to remove a page that holds it.
            tbReIssueTicket.Focus();
            tbReIssueTicket.TabPages.Clear();
            foreach (TabPage page in new[] { TbTicket, tbFarePreview, tbManualFare, tbFQ, TbChangeFee, tbCancelSeg, tbTicketModifiers, tbReIssue, tbIssueEMD, tbRemarks, tbFare })
            {
                clear(page);
            }
            lblAddCollection.Text = "";
            cmbReasonCode.Items.Clear();
            cmbFareType.SelectedIndex = 0;
            cmbTicket.Enabled = true;
            btnAddTicket.Enabled = true;

            mstrReIssueType = string.Empty;
            mstrReIssueFop = string.Empty;
            mLastFareFileNo = string.Empty;
            mlstChangeFee.Clear();
            _objGDSReissue = new GDSReissue();
            bindServiceTax();
            arrAttentionTo = new string[4];
            arrIVMAIL = new string[4];
        }

        #endregion

        #region Booking

        /// <summary>
        /// Ends the transaction and saves the booking. With receivedFrom the end entry carries the
        /// application's received-from with the encrypted time stamp, as everywhere else in the
        /// form; otherwise a plain ER is sent. Returns false, with the host reply in response, when
        /// another change to the booking or a duplicate filed fare stops the save: the callers
        /// act on those two replies.
        /// </summary>
        private bool SavePNR(bool receivedFrom, out string response)
        {
            string entry = "ER";
            if (receivedFrom)
            {
                entry = clsCommon.ApplicationName(constmsg) + clsFP.Encryption(DateTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";
            }
            response = clsFP.SendCommandAndGetResult(entry);
            clsFP.FPCommandLog(response);
            return !response.Contains("SIMULTANEOUS CHANGES TO BOOKING FILE") && !response.Contains("DUPLICATE FILED FARES EXIST");
        }

        /// <summary>
        /// A rule that is only a warning does not stop the end of the transaction: it is
        /// acknowledged by ending once more, and that reply is returned. Any other reply is returned
        /// as it is, for the caller to check.
        /// </summary>
        private string RuleNotAttachedWarning(string erResponse)
        {
            if (erResponse.Contains("RULE - END WARNING"))
            {
                erResponse = clsFP.SendCommandAndGetResult("ER");
                clsFP.FPCommandLog(erResponse);
            }
            return erResponse;
        }

        /// <summary>
        /// The transaction fee already on the booking's invoice remarks ("TRANSFEE : 500" in *RI),
        /// "0" when there is none.
        /// </summary>
        private string GetTransactionFee()
        {
            foreach (string line in clsFP.SendCommandAndGetResult("*RI").Split('@'))
            {
                if (line.Contains("TRANSFEE"))
                {
                    return line.Substring(line.IndexOf(':') + 1).Trim();
                }
            }
            return "0";
        }

        /// <summary>
        /// Writes the accounting remarks of the Remarks step (remarks, ticketing arrangement, DI
        /// lines, e-mails and UDIDs).
        /// </summary>
        private void UpdateGBTRemarks()
        {
            UpdateIXTELIORemarks();
        }

        /// <summary>
        /// Fills the itinerary and invoice e-mail boxes from the ATTENTION TO and IVMAIL lines read
        /// from *RI: the text after the first ':', where "::" stands for '@' (UpdateEmail writes
        /// them back the same way).
        /// </summary>
        private void FillingItineraryandInvoiceEmail()
        {
            TextBox[] itineraryEmails = { txtItineraryEmail1, txtItineraryEmail2, txtItineraryEmail3, txtItineraryEmail4 };
            TextBox[] invoiceEmails = { txtInvoiceEmail1, txtInvoiceEmail2, txtInvoiceEmail3, txtInvoiceEmail4 };
            for (int i = 0; i < 4; i++)
            {
                if (arrAttentionTo[i] != null)
                    itineraryEmails[i].Text = arrAttentionTo[i].Substring(arrAttentionTo[i].IndexOf(':') + 1).Trim().Replace("::", "@");
                if (arrIVMAIL[i] != null)
                    invoiceEmails[i].Text = arrIVMAIL[i].Substring(arrIVMAIL[i].IndexOf(':') + 1).Trim().Replace("::", "@");
            }
        }

        #endregion

        #region Tickets and fares

        /// <summary>
        /// The passenger types offered for "Use PTC Only", as code and description (shown as
        /// "CODE-Description"; ValidatePTC asks an age for these four).
        /// </summary>
        private Dictionary<string, string> ListOfPTC()
        {
            return new Dictionary<string, string>
            {
                { "STU", "Student" },
                { "YTH", "Youth confirmed" },
                { "SRC", "Senior Citizen" },
                { "CNN", "Accompanied child" }
            };
        }

        /// <summary>
        /// The GST percentages for the change fee and the no-show fee: index 0 is blank (no fee),
        /// index 1 is "0", and the MU rule picks index 4.
        /// </summary>
        private void bindServiceTax()
        {
            string[] gstRates = { "", "0", "5.00", "12.00", "18.00" };
            cmbServiceTax.Items.Clear();
            cmbServiceTax.Items.AddRange(gstRates);
            cmbGSTonNOShow.Items.Clear();
            cmbGSTonNOShow.Items.AddRange(gstRates);
        }

        /// <summary>
        /// Empties the manual fare grids, columns included, before InitializeManualFareGrids builds
        /// them again.
        /// </summary>
        private void resetManualFareGrid()
        {
            grdManualFare.DataSource = null;
            grdManualFare.Columns.Clear();
            grdManualTax.DataSource = null;
            grdManualTax.Columns.Clear();
        }

        /// <summary>
        /// Empties the manual fare entries; the plating carrier is editable again until a caller
        /// locks it.
        /// </summary>
        private void resetManualFareControls()
        {
            foreach (TextBox txt in new[] { txtManualPlattingCarrier, txtManualFareConstruction, txtManualBaseFare, txtManualBaseFareCurr, txtManualEqvFare, txtManualEqvFareCurr, txtManualBaseROE, txtXF, txtZP })
            {
                txt.Text = "";
            }
            txtManualPlattingCarrier.Enabled = true;
        }

        /// <summary>
        /// Shows the ticket modifiers on file for the filed fare (read into mFareFiled by
        /// showFareDetails). Each box's Tag keeps the value on file, so UpdateTicketModifiers sends
        /// a changed value as a replacement ("@").
        /// </summary>
        private void UpdateTMUScreen()
        {
            txtCommission.Text = mFareFiled.Commission;
            txtTourcode.Text = mFareFiled.TourCode;
            txtCarCode.Text = mFareFiled.CarCode;
            txtValueCode.Text = mFareFiled.ValueCode;
            txtEndorsement1.Text = mFareFiled.Endorsement1;
            txtEndorsement2.Text = mFareFiled.Endorsement2;
            txtEndorsement3.Text = mFareFiled.Endorsement3;
            foreach (TextBox txt in new[] { txtCommission, txtTourcode, txtCarCode, txtValueCode, txtEndorsement1, txtEndorsement2, txtEndorsement3 })
            {
                txt.Tag = txt.Text;
            }
        }

        #endregion

        #region EMD

        /// <summary>
        /// Fills EMD row "1" or "2" of the Issue EMD step. An empty amount is left for the user to
        /// enter; domInt ("Dom", "Int" or "") labels the row. An empty no-show box
        /// shows "0".
        /// </summary>
        private void fillEMDData(string rfic, string rfisc, string description, string amount, string domInt, string row, string noShow)
        {
            bool first = row == "1";
            (first ? txtEMDRFIC1 : txtEMDRFIC2).Text = rfic;
            (first ? txtEMDRFISC1 : txtEMDRFISC2).Text = rfisc;
            (first ? txtEMDDescription1 : txtEMDDescription2).Text = description;
            (first ? txtEMDChangefee1 : txtEMDChangefee2).Text = amount;
            (first ? txtEMDNofee1 : txtEMDNofee2).Text = noShow;
            (first ? lblEMD1 : lblEMD2).Text = domInt;
            foreach (TextBox txt in new[] { txtEMDNofee1, txtEMDNofee2 })
            {
                if (txt.Text.Trim() == "")
                    txt.Text = "0";
            }
        }

        /// <summary>
        /// Issues an EMD for each filled row of the Issue EMD step: a service segment (SVC) for the
        /// change and no-show fee of the row, then the EMD on it, in connection with the new ticket,
        /// with the row's GST and N7 taxes, the commission, the form of payment and the
        /// endorsements entered. True when every EMD is generated.
        /// </summary>
        private bool IssueEmd()
        {
            if (!ValidateEMD())
            {
                return false;
            }
            IssueEMDDetailsLogs("Issue EMD");
            string fop = CreateEMDFopCommand();
            string today = DateTime.Now.ToString("ddMMM").ToUpper();
            TextBox[][] rows =
            {
                new[] { txtEMDRFIC1, txtEMDRFISC1, txtEMDDescription1, txtEMDChangefee1, txtEMDNofee1, txtEMDSTax1, txtEMDN71 },
                new[] { txtEMDRFIC2, txtEMDRFISC2, txtEMDDescription2, txtEMDChangefee2, txtEMDNofee2, txtEMDSTax2, txtEMDN72 }
            };
            foreach (TextBox[] row in rows)
            {
                if (row[0].Text.Trim() == "")
                {
                    continue;
                }
                double changeFee, noShowFee;
                double.TryParse(row[3].Text, out changeFee);
                double.TryParse(row[4].Text, out noShowFee);
                ChangeFee fee = new ChangeFee { ChangeFeeAmt = Convert.ToString(changeFee + noShowFee) };
                if (!clsFP.CreateSVC(mFareFiled.PlattingCarrier, mPNRTicket.FirstDepartureAirport, mPNRTicket.PaxNo, row[0].Text.Trim(), row[1].Text.Trim(), row[2].Text.Trim(), fee.ChangeFeeAmt, txtAddoffPoint.Text.Trim(), today))
                {
                    return false;
                }
                string svcSegment = clsFP.GetSVCSegmentNo(fee, mPNRTicket.PaxNo, mFareFiled.PlattingCarrier, TE);
                if (!clsFP.CreateEMD(svcSegment, txtEMDCommission.Text.Trim(), txtEMDTicketNo.Text.Trim(), row[5].Text.Trim(), "", row[6].Text.Trim(), fop, txtEMDEndorsements.Text.Trim()))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region UDID

        /// <summary>
        /// Loads the UDIDs of the booking as rules for the Remarks step: one per "FREE TEXT-U" line
        /// of *DI (identifier in columns 15-16, text from column 18, as DispalyUDIT reads them),
        /// with the parts DispalyUDIT shows: P1-P3 for the '-' pieces of U1 and U2, one part per
        /// '/' piece of U8 named by its first letter, and one part P1 otherwise. Nothing sets a
        /// length, a character type or a mandatory flag, so these boxes take any entry.
        /// </summary>
        private void GetUDIDRule()
        {
            mlstUDIT = new List<UDID>();
            foreach (string line in clsFP.SendCommandAndGetResult("*DI").Split('@'))
            {
                string content = line.PadRight(64);
                if (!content.Contains("FREE TEXT-U"))
                {
                    continue;
                }
                UDID udid = new UDID();
                udid.UDIdIdentifer = content.Substring(15, 2).Trim();
                string text = content.Substring(18).Trim();
                string[] pieces = { text };
                if (udid.UDIdIdentifer == "U1" || udid.UDIdIdentifer == "U2")
                    pieces = text.Split('-');
                else if (udid.UDIdIdentifer == "U8")
                    pieces = text.Split('/');
                for (int i = 0; i < pieces.Length; i++)
                {
                    UDIDPart part = new UDIDPart();
                    part.UDIDPartName = udid.UDIdIdentifer == "U8" ? pieces[i].PadRight(1).Substring(0, 1).Trim() : "P" + (i + 1);
                    udid.udidPart.Add(part);
                }
                mlstUDIT.Add(udid);
            }
        }

        /// <summary>
        /// Enables or disables every UDID box, coloured as the other inputs of the form
        /// (Window editable, ScrollBar disabled).
        /// </summary>
        private void EnableDisableUDIT(bool enable)
        {
            foreach (TextBox txt in new[] { txtUDID1_1, txtUDID1_2, txtUDID1_3, txtUDID2_1, txtUDID2_2, txtUDID2_3, txtUDID3, txtUDID4, txtUDID5, txtUDID6, txtUDID7, txtUDID8_1, txtUDID8_2 })
            {
                txt.Enabled = enable;
                txt.BackColor = enable ? SystemColors.Window : SystemColors.ScrollBar;
            }
        }

        /// <summary>
        /// Every part of a mandatory UDID that is shown must be filled; the first empty one gets
        /// the focus and a message.
        /// </summary>
        private bool validateUDID()
        {
            foreach (UDID udid in mlstUDIT.Where(u => u.isMandatory))
            {
                foreach (UDIDPart part in udid.udidPart.Where(p => p.ControlEnabled))
                {
                    Control box = tbRemarks.Controls.Find(part.ControlName, true)[0];
                    if (box.Text.Trim() == "")
                    {
                        box.Focus();
                        MessageBox.Show("Please Enter UDID " + udid.UDIdIdentifer, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes each edited UDID back over its own DI line (DI.n@FT-Un-text), as the BA and
        /// order-by lines are overwritten: the boxes DispalyUDIT bound to its parts, U1/U2 pieces
        /// joined by '-', U8 as "A text/B text", U4 with the "J-" it was shown without. The
        /// booking is saved by the caller's end of transaction.
        /// </summary>
        private void updateUDID()
        {
            foreach (UDID udid in mlstUDIT.Where(u => u.UDIdLineNO > 0 && u.udidPart.Any(p => p.ControlEnabled)))
            {
                List<string> values = new List<string>();
                foreach (UDIDPart part in udid.udidPart.Where(p => p.ControlEnabled))
                {
                    string value = tbRemarks.Controls.Find(part.ControlName, true)[0].Text.Trim();
                    values.Add(udid.UDIdIdentifer == "U8" ? part.UDIDPartName + " " + value : value);
                }
                string text = string.Join(udid.UDIdIdentifer == "U8" ? "/" : "-", values);
                if (udid.UDIdIdentifer == "U4" && Convert.ToString(udid.UDITText).StartsWith("J-"))
                    text = "J-" + text;
                if (text != udid.UDITText)
                {
                    clsFP.SendCommandAndGetResult("DI." + udid.UDIdLineNO + "@FT-" + udid.UDIdIdentifer + "-" + text);
                    udid.UDITText = text;
                }
            }
        }

        #endregion
    }
}
