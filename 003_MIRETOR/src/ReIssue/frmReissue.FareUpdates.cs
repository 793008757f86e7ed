/*
 * Prompts for Rula entries, sends fare commands and rewrites fare calculation text through clsFP,
 * and fills the add/remove tax grid by comparing FQ taxes with ticketed taxes. UpdateRula keeps
 * prompting and sending ER until a reply no longer reports a rule end. UpdateFare reports whether
 * one command was accepted. The two fare calculation methods run the same steps, one on
 * mPNRTicket.FareLadder and one on mfareConsturction. Both read the Total and Change Fee rows of
 * grdTaxFare, so that grid must be filled first, and both leave their result in mNUC and sometimes
 * mEQV for later steps. BindAddRemoveTaxes builds grdAddRemoveTaxes from lstPNRTicket,
 * mlstOrgTktTax and chkInvChanges, then hands both tax lists to GSTCalGrid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using MIRETOR;

namespace ReIssue
{
    public partial class frmReissue : System.Windows.Forms.Form
    {
        #region Common

        /// <summary>
        /// gdResult starts as the reply that asked for a rule and is shown in the prompt. Each pass
        /// replaces it with the latest reply, so the next prompt lists what came back. The method
        /// returns only by breaking out of the loop or through an exception from clsFP.
        /// </summary>
        private void UpdateRula(string gdResult)
        {
            try
            {
                string strRula = string.Empty;
                // The loop is left only through the break below. An empty entry, a CHECK FORMAT or
                // INVALID reply, or a reply that still reports a rule end all lead back to the
                // prompt.
                while (true)
                {
                    // The TAB AND SELECT text is stripped, and each '@' in the reply becomes a
                    // line break so the prompt shows the reply line by line.
                    gdResult = gdResult.Replace("TAB AND SELECT", "");
                    string lstrMessage = ("Please Enter Rula" + Environment.NewLine) + gdResult.Replace("@", Environment.NewLine);

                    // The bypass hint is added only for apps other than Post Issuance Facilitator;
                    // the ER handling below runs either way.
                    if (clsCommon.GlbStrApp != "Post Issuance Facilitator")
                    {
                        lstrMessage = lstrMessage + "Note ->In case of multiple Warning Rules,Please update details on GD/Smartpoint";
                        lstrMessage = lstrMessage + Environment.NewLine + "Enter “ER” to Bypass Rule and Proceed.";
                    }

                    // The last entry is offered as the default, so a rejected entry can be edited
                    // rather than retyped. InputBox returns an empty string when cancelled, which
                    // lands in the empty branch, so cancelling does not leave the loop.
                    strRula = Microsoft.VisualBasic.Interaction.InputBox(lstrMessage, "Input Box", strRula, 100, 100);
                    if (strRula.Trim().Length == 0)
                    {
                        MessageBox.Show("Please provide Rula", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The entry and its reply are both logged before the reply is checked.
                        clsFP.FPCommandLog(strRula);
                        gdResult = clsFP.SendCommandAndGetResult(strRula);
                        clsFP.FPCommandLog(gdResult);

                        // A format or invalid reply is shown and the loop asks again. If the reply
                        // also says MODIFIER ALREADY EXISTS, it is handled like acceptance and
                        // goes on to send ER.
                        if ((gdResult.Contains("CHECK FORMAT") || gdResult.Contains("INVALID")) && gdResult.Contains("MODIFIER ALREADY EXISTS") == false)
                        {
                            MessageBox.Show(gdResult.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            // An ERROR reply is shown but does not stop the flow; ER is still
                            // sent.
                            if (gdResult.Contains("ERROR"))
                            {
                                MessageBox.Show(gdResult.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }

                            // ER is sent after every accepted entry, and its reply decides whether
                            // another rule is waiting.
                            gdResult = clsFP.SendCommandAndGetResult("ER");
                            clsFP.FPCommandLog(gdResult);

                            // A rule end reply means another entry is needed. It is shown, and
                            // because gdResult now holds it, the next prompt lists it.
                            if (gdResult.Contains("RULE - END MANDATORY") || gdResult.Contains("RULE - END WARNING"))
                            {
                                gdResult = gdResult.Replace("TAB AND SELECT", "");
                                MessageBox.Show(gdResult.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                // One more ER is sent after the loop; its reply is logged but not checked.
                gdResult = clsFP.SendCommandAndGetResult("ER");
                clsFP.FPCommandLog(gdResult);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true only if the reply contains DATA ACCEPTED. Any other reply is shown with '@'
        /// turned into line breaks and false is returned, so the caller decides whether to go on.
        /// </summary>
        private bool UpdateFare(string strCommand)
        {
            try
            {
                string gdResult = clsFP.SendCommandAndGetResult(strCommand);
                if (!gdResult.Contains("DATA ACCEPTED"))
                {
                    MessageBox.Show(gdResult.Replace("@", Environment.NewLine), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                return true;
            }
            catch (Exception expErr)
            {
                throw expErr;
            }
        }

        /// <summary>
        /// Raises the fare amount in mPNRTicket.FareLadder by the Difference of the Total row in
        /// grdTaxFare. A ladder containing NUC has its NUC amount raised by the difference
        /// converted to NUC. Otherwise the amount after the base fare currency code is raised, and
        /// the difference is converted first when that code differs from mCurrency. mNUC ends with
        /// the new total, or stays empty if no amount could be read.
        /// </summary>
        private void UpdateTicketFareCalculation()
        {
            try
            {
                // Joining "NUC " into "NUC" keeps the code and its amount in one space-split
                // token, so the token found below carries the amount. The rewritten ladder is
                // built from this joined copy.
                string strOrgFareCalc = System.Convert.ToString(mPNRTicket.FareLadder.Replace("NUC ", "NUC"));
                string[] arrCalc = strOrgFareCalc.Split(' ');
                string strOrgctc = string.Empty;
                double dblctc = 0;
                string strNUC = string.Empty;
                string strOrgNUC = string.Empty;
                string strnewNUC = string.Empty;
                string strCurr = string.Empty;
                // mNUC is cleared first, so a ladder whose amount cannot be parsed leaves it empty
                // rather than holding an older total.
                mNUC = "";
                string[] res;
                string TktFare = string.Empty;

                //Ticket Amount
                string strDiffnew = System.Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                double FareAmount = Convert.ToDouble(strDiffnew);
                string strRespCurr = mCurrency;
                int PosOld = Convert.ToInt16(clsCommon.TaxFare.Old);
                int PosNew = Convert.ToInt16(clsCommon.TaxFare.New);

                if (mPNRTicket.FareLadder.Contains("NUC"))
                {
                    int inCounter;
                    // Only the first token containing NUC is used; any later NUC tokens are left
                    // unchanged.
                    for (inCounter = 0; inCounter <= arrCalc.Length - 1; inCounter++)
                    {
                        if (arrCalc[inCounter].Contains("NUC"))
                        {
                            strOrgctc = arrCalc[inCounter];
                            break;
                        }
                    }

                    strNUC = clsCommon.OnlyNUCNumaric(strOrgctc);

                    // A partial reissue converts using the ticket issue date, formatted ddMMMyy;
                    // other types convert without a date. Spaces are removed so the currency and
                    // the amount form one string.
                    if (mstrReIssueType == "Partial Reissue")
                    {
                        strCurr = clsFP.ConverteToNuc(mCurrency + strDiffnew.Replace(" ", ""), System.Convert.ToDateTime(mPNRTicket.TicketIssueDate).ToString("ddMMMyy"), TE);
                    }
                    else
                    {
                        strCurr = clsFP.ConverteToNuc(mCurrency + strDiffnew.Replace(" ", ""), TE);
                    }

                    string strchange;
                    strchange = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Convert.ToInt16(clsCommon.TaxFare.Old)].Value);
                    // When the Change Fee row has an Old value, the conversion is redone from the
                    // Old and New cells joined as one string, and the Total difference is no
                    // longer used.
                    if (strchange != "")
                    {
                        strDiffnew = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Convert.ToInt16(clsCommon.TaxFare.New)].Value);
                        strCurr = clsFP.ConverteToNuc(strchange + strDiffnew, TE);
                    }
                    // The NUC prefix is removed so only the number is added. An empty conversion
                    // skips the update and leaves the ladder as it was read.
                    strCurr = strCurr.Replace("NUC", "");
                    if (strCurr.Length > 0)
                    {
                        res = strNUC.Split('.');
                        // Only the part before the point is tested, then the whole value is
                        // parsed. Example: if the token's number is 500.00 and the conversion
                        // gives 25.5, the sum is 525.5, mNUC becomes "525.5" and the token's
                        // number is rewritten as 525.5, because ToString drops trailing zeros.
                        if (clsFP.IsNumaric(res[0]))
                        {
                            dblctc = System.Convert.ToDouble(strNUC);
                            dblctc = dblctc + System.Convert.ToDouble(strCurr);
                            mNUC = dblctc.ToString();
                            // Replace changes every copy of the old number inside the token, not
                            // only the first.
                            strnewNUC = strOrgctc.Replace(strNUC, dblctc.ToString());

                            // The token is replaced by " Q<amount> <new token>", and then a lone Q
                            // with doubled spaces on both sides is cut back to single spaces. The
                            // rewrite is skipped only when the ladder is exactly " Q" plus the
                            // amount.
                            if (mPNRTicket.FareLadder != " Q" + strCurr)
                            {
                                mPNRTicket.FareLadder = strOrgFareCalc.Replace(strOrgctc, " Q" + strCurr + " " + strnewNUC);
                                mPNRTicket.FareLadder = mPNRTicket.FareLadder.Replace("  Q  ", " Q ");
                            }
                        }
                    }
                }
                else
                {
                    //Base Fare
                    strOrgNUC = mFareFiled.BaseFare.Substring(0, 3);
                    // The first three characters of BaseFare are the currency code searched for in
                    // the ladder; Substring throws if BaseFare is shorter. When the match is
                    // longer than two characters, its first three are dropped, leaving the amount
                    // after the code.
                    strOrgctc = clsCommon.FindStringInArray(arrCalc, strOrgNUC);
                    if (strOrgctc.Length > 2)
                    {
                        strOrgctc = strOrgctc.Substring(3);
                    }

                    strNUC = clsCommon.OnlyNUCNumaric(strOrgctc);
                    res = strNUC.Split('.');

                    if (clsFP.IsNumaric(res[0]))
                    {
                        dblctc = System.Convert.ToDouble(strNUC);

                        // The difference is added directly when the code matches mCurrency.
                        // Otherwise it is converted into the ladder currency first, and mEQV keeps
                        // the converted amount.
                        if (strOrgNUC == strRespCurr)
                        {
                            dblctc = dblctc + FareAmount;
                        }
                        else
                        {
                            FareAmount = clsFP.ConverteToBaseFareCurrency(FareAmount.ToString(), strOrgNUC, strRespCurr);
                            dblctc = dblctc + FareAmount;
                            mEQV = FareAmount.ToString();
                        }

                        mNUC = dblctc.ToString();
                        strnewNUC = strOrgctc.Replace(strNUC, dblctc.ToString());
                        // Example: with code USD, a match of USD200 and a same-currency difference
                        // of 50, dblctc is 250 and TktFare is Q50. If BaseFare has a point,
                        // TktFare becomes Q50.00 and the amount is written 250.00, so USD200 in
                        // the ladder turns into Q50.00 USD250.00.
                        TktFare = "Q" + Convert.ToString(FareAmount);
                        // Padding applies only when the amount has no point, so 50.5 stays Q50.5
                        // with one decimal. The ".00" format writes no leading zero, so 0.5 would
                        // become .50.
                        if (!TktFare.Contains(".") && mFareFiled.BaseFare.Contains("."))
                        {
                            TktFare = TktFare + ".00";
                            strnewNUC = strOrgctc.Replace(strNUC, dblctc.ToString(".00"));
                            if (mEQV.Length > 0)
                                mEQV = mEQV + ".00";
                        }
                        // The code and the old amount are replaced together, so the currency code
                        // stays in front of the new amount, with Q and the difference placed
                        // before it.
                        mPNRTicket.FareLadder = strOrgFareCalc.Replace(strOrgNUC + strOrgctc, TktFare + " " + strOrgNUC + strnewNUC);
                    }
                }
            }
            catch (Exception expErr)
            {
                throw expErr;
            }
        }

        /// <summary>
        /// Runs the steps of UpdateTicketFareCalculation on mfareConsturction instead of the
        /// ticket's fare ladder. The one difference is in the base fare path, where the currency
        /// code searched for is chosen from mFareFiled's currency fields. mNUC and mEQV are set the
        /// same way.
        /// </summary>
        private void UpdateFareCalculation()
        {
            try
            {
                // The same "NUC " joining is applied here, and mfareConsturction is rebuilt from
                // this joined copy.
                string strOrgFareCalc = System.Convert.ToString(mfareConsturction.Replace("NUC ", "NUC"));
                string[] arrCalc = strOrgFareCalc.Split(' ');
                string strOrgctc = string.Empty;
                double dblctc = 0;
                string strNUC = string.Empty;
                string strOrgNUC = string.Empty;
                string strnewNUC = string.Empty;
                string strCurr = string.Empty;
                mNUC = "";
                string[] res;
                string TktFare = string.Empty;

                //Ticket Amount
                string strDiffnew = System.Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                double FareAmount = Convert.ToDouble(strDiffnew);
                string strRespCurr = mCurrency;
                int PosOld = Convert.ToInt16(clsCommon.TaxFare.Old);
                int PosNew = Convert.ToInt16(clsCommon.TaxFare.New);

                if (mfareConsturction.Contains("NUC"))
                {
                    int inCounter;
                    for (inCounter = 0; inCounter <= arrCalc.Length - 1; inCounter++)
                    {
                        if (arrCalc[inCounter].Contains("NUC"))
                        {
                            strOrgctc = arrCalc[inCounter];
                            break;
                        }
                    }

                    strNUC = clsCommon.OnlyNUCNumaric(strOrgctc);

                    // A partial reissue still converts using mPNRTicket's issue date, even though
                    // the text being changed is mfareConsturction.
                    if (mstrReIssueType == "Partial Reissue")
                    {
                        strCurr = clsFP.ConverteToNuc(mCurrency + strDiffnew.Replace(" ", ""), System.Convert.ToDateTime(mPNRTicket.TicketIssueDate).ToString("ddMMMyy"), TE);
                    }
                    else
                    {
                        strCurr = clsFP.ConverteToNuc(mCurrency + strDiffnew.Replace(" ", ""), TE);
                    }

                    string strchange;
                    strchange = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Convert.ToInt16(clsCommon.TaxFare.Old)].Value);
                    // As in the ticket version, a Change Fee Old value replaces the Total-based
                    // conversion with one built from the Old and New cells.
                    if (strchange != "")
                    {
                        strDiffnew = Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Convert.ToInt16(clsCommon.TaxFare.New)].Value);
                        strCurr = clsFP.ConverteToNuc(strchange + strDiffnew, TE);
                    }
                    strCurr = strCurr.Replace("NUC", "");
                    if (strCurr.Length > 0)
                    {
                        res = strNUC.Split('.');
                        if (clsFP.IsNumaric(res[0]))
                        {
                            dblctc = System.Convert.ToDouble(strNUC);
                            dblctc = dblctc + System.Convert.ToDouble(strCurr);
                            mNUC = dblctc.ToString();
                            strnewNUC = strOrgctc.Replace(strNUC, dblctc.ToString());

                            // The rewrite is skipped only when mfareConsturction is exactly " Q"
                            // plus the amount.
                            if (mfareConsturction != " Q" + strCurr)
                            {
                                mfareConsturction = strOrgFareCalc.Replace(strOrgctc, " Q" + strCurr + " " + strnewNUC);
                                mfareConsturction = mfareConsturction.Replace("  Q  ", " Q ");
                            }
                        }
                    }
                }
                else
                {
                    //Base Fare
                    if (!string.IsNullOrEmpty(mFareFiled.EQVFareCurrency) && mFareFiled.EQVFareCurrency != mFareFiled.BaseFareCurrency)
                        strOrgNUC = mFareFiled.BaseFare.Substring(0, 3);
                    else if (!string.IsNullOrEmpty(mFareFiled.EQVFareCurrency))
                        strOrgNUC = mFareFiled.EQVFareCurrency;
                    else
                        strOrgNUC = mFareFiled.BaseFareCurrency;

                    // Three cases set the code searched for. An EQV currency that differs from
                    // BaseFareCurrency takes BaseFare's first three characters. An EQV currency
                    // equal to it takes EQVFareCurrency. No EQV currency takes BaseFareCurrency.
                    // The first three characters of a longer match are then dropped to leave its
                    // amount.
                    strOrgctc = clsCommon.FindStringInArray(arrCalc, strOrgNUC);
                    if (strOrgctc.Length > 2)
                    {
                        strOrgctc = strOrgctc.Substring(3);
                    }

                    strNUC = clsCommon.OnlyNUCNumaric(strOrgctc);
                    res = strNUC.Split('.');

                    if (clsFP.IsNumaric(res[0]))
                    {
                        dblctc = System.Convert.ToDouble(strNUC);

                        // With a matching currency the difference is added as is; otherwise it is
                        // converted and also kept in mEQV.
                        if (strOrgNUC == strRespCurr)
                        {
                            dblctc = dblctc + FareAmount;
                        }
                        else
                        {
                            FareAmount = clsFP.ConverteToBaseFareCurrency(FareAmount.ToString(), strOrgNUC, strRespCurr);
                            dblctc = dblctc + FareAmount;
                            mEQV = FareAmount.ToString();
                        }

                        mNUC = dblctc.ToString();
                        strnewNUC = strOrgctc.Replace(strNUC, dblctc.ToString());
                        TktFare = "Q" + Convert.ToString(FareAmount);
                        // As in the ticket version, "Q" plus the difference gets ".00" only when
                        // it has no point and BaseFare does.
                        if (!TktFare.Contains(".") && mFareFiled.BaseFare.Contains("."))
                        {
                            TktFare = TktFare + ".00";
                            strnewNUC = strOrgctc.Replace(strNUC, dblctc.ToString(".00"));
                            if (mEQV.Length > 0)
                                mEQV = mEQV + ".00";
                        }
                        // The code and the old amount are replaced by the Q amount followed by the
                        // code and the new total.
                        mfareConsturction = strOrgFareCalc.Replace(strOrgNUC + strOrgctc, TktFare + " " + strOrgNUC + strnewNUC);
                    }
                }
            }
            catch (Exception expErr)
            {
                throw expErr;
            }
        }
        #endregion

        #region Display Functions

        /// <summary>
        /// Adds one row per FQ tax and one per ticketed tax whose code is not in the FQ list, with
        /// Additional Collection set to the FQ amount minus the ticketed amount. Returns false
        /// after a message when no ticket is loaded, or when an exchange has no ticketed taxes.
        /// Otherwise it runs GSTCalGrid on both lists and returns true.
        /// </summary>
        private bool BindAddRemoveTaxes(List<Tax> lstFQTax)
        {
            string strErrMsg, strTaxCode;
            strErrMsg = string.Empty;
            strTaxCode = string.Empty;
            Tax lstTax = default(Tax);
            int rowIndex = 0;

            int rePosition;

            try
            {
                PNRTicket pnrOldTicket;

                if (lstPNRTicket.Count != 0)
                {
                    // Only the first ticket in lstPNRTicket is used.
                    pnrOldTicket = lstPNRTicket[0];
                }
                else
                {
                    MessageBox.Show("Can not Retrieve Ticket", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                double pl = 0;
                List<Tax> lstTktTax = new List<Tax>();
                // An exchange compares against mlstOrgTktTax instead of the loaded ticket's tax
                // list.
                if (mPNRTicket.IsExchange == false)
                {
                    lstTktTax = pnrOldTicket.TaxList;
                }
                else
                {
                    lstTktTax = mlstOrgTktTax;
                }

                grdAddRemoveTaxes.EditMode = DataGridViewEditMode.EditOnKeystroke;
                grdAddRemoveTaxes.ReadOnly = false;

                // Columns are built only on the first call; later calls reuse them and only clear
                // the rows. The order of adding sets each column's index, and the EnmgrdFQTktTax
                // values used below must follow it: Tax Code, FQ Tax, Ticketed Tax, Additional
                // Collection, Ticketed Tax Position, XF/ZP, OrgAdditionalCollection, OrgFQTax.
                if (grdAddRemoveTaxes.ColumnCount == 0)
                {
                    DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
                    col1.HeaderText = "Tax Code";
                    // The grid was just set to not read-only, so Tax Code is editable.
                    col1.ReadOnly = grdAddRemoveTaxes.ReadOnly;
                    grdAddRemoveTaxes.Columns.Add(col1);
                    grdAddRemoveTaxes.Columns[0].Width = 100;

                    DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
                    col2.HeaderText = "FQ Tax";
                    col2.ReadOnly = true;
                    grdAddRemoveTaxes.Columns.Add(col2);
                    grdAddRemoveTaxes.Columns[1].Width = 100;

                    DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
                    col3.HeaderText = "Ticketed Tax";
                    col3.ReadOnly = false;
                    grdAddRemoveTaxes.Columns.Add(col3);
                    grdAddRemoveTaxes.Columns[2].Width = 100;

                    DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
                    col5.HeaderText = "Additional Collection";
                    grdAddRemoveTaxes.Columns.Add(col5);
                    col5.ReadOnly = false;
                    grdAddRemoveTaxes.Columns[3].Width = 100;

                    DataGridViewTextBoxColumn col6 = new DataGridViewTextBoxColumn();
                    col6.HeaderText = "Ticketed Tax Position";
                    col6.ReadOnly = true;
                    grdAddRemoveTaxes.Columns.Add(col6);
                    col6.Visible = false;

                    DataGridViewTextBoxColumn colZF = new DataGridViewTextBoxColumn();
                    colZF.HeaderText = "XF/ZP";
                    colZF.ReadOnly = false;
                    colZF.Visible = false;
                    grdAddRemoveTaxes.Columns.Add(colZF);

                    DataGridViewTextBoxColumn colorgCollection = new DataGridViewTextBoxColumn();
                    colorgCollection.HeaderText = "OrgAdditionalCollection";
                    colorgCollection.ReadOnly = true;
                    grdAddRemoveTaxes.Columns.Add(colorgCollection);
                    colorgCollection.Visible = false;

                    DataGridViewTextBoxColumn colOrgFQTax = new DataGridViewTextBoxColumn();
                    colOrgFQTax.HeaderText = "OrgFQTax";
                    colOrgFQTax.ReadOnly = true;
                    grdAddRemoveTaxes.Columns.Add(colOrgFQTax);
                    colOrgFQTax.Visible = false;
                }

                // The XF/ZP column is hidden on every call and shown again only if an XF or ZP row
                // is matched below.
                grdAddRemoveTaxes.Columns[(int)clsCommon.EnmgrdFQTktTax.ZPXF].Visible = false;

                //refresh/clear the grid
                grdAddRemoveTaxes.Rows.Clear();

                //loop through the FQ taxes
                string strVYtax = string.Empty;
                grdAddRemoveTaxes.Columns[(int)clsCommon.EnmgrdFQTktTax.FQTax].Visible = true;
                grdAddRemoveTaxes.Columns[(int)clsCommon.EnmgrdFQTktTax.TicketedTax].Visible = true;
                rePosition = 0;
                int intRowIndex, iOrgInx, iNewInx;
                double dblDif = 0;
                for (int i = 0; i < lstFQTax.Count; i++)
                {
                    lstTax = lstFQTax[i];
                    rePosition = lstTax.TaxPosition;
                    intRowIndex = grdAddRemoveTaxes.Rows.Add();
                    strTaxCode = lstTax.TaxCode;
                    grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TaxCode].Value = strTaxCode;
                    grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.FQTax].Value = lstTax.TaxAmt;
                    // OrgFQTax keeps a copy of the FQ amount next to the displayed one.
                    grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.OrgFQTax].Value = lstTax.TaxAmt;

                    //See if the FQ/New Tax is on ticket
                    List<Tax> lstTkTax = lstTktTax.FindAll(delegate (Tax t) { return t.TaxCode == strTaxCode; });
                    if (lstTkTax.Count > 0)
                    {
                        lstTax = lstTkTax[0];

                        // An E3 tax always shows 0 as its ticketed amount.
                        if (strTaxCode == "E3")
                        {
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TicketedTax].Value = "0";
                        }
                        else
                        {
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TicketedTax].Value = lstTax.TaxAmt;
                        }

                        // Amounts are subtracted as doubles, whether or not they have a decimal
                        // point. If the ticketed amount is blank, dblDif keeps its
                        // value from an earlier row.
                        if (lstTax.TaxAmt.Contains("."))
                        {
                            // Example: FQ 25.50 and ticketed 20.00 give 5.5. An E3 amount
                            // containing a point also takes this branch, so it is subtracted even
                            // though its Ticketed Tax cell shows 0.
                            dblDif = Convert.ToDouble(grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.FQTax].Value) - Convert.ToDouble(lstTax.TaxAmt);
                        }
                        else if (lstTax.TaxAmt.Trim().Length > 0)
                        {
                            // For E3 without a point, the whole FQ amount is additional, which
                            // matches the 0 shown as ticketed.
                            if (strTaxCode == "E3")
                            {
                                dblDif = Convert.ToDouble(grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.FQTax].Value);
                            }
                            else
                            {
                                dblDif = Convert.ToDouble(grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.FQTax].Value) - Convert.ToDouble(lstTax.TaxAmt);
                            }
                        }
                        grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.AdditionalCollection].Value = dblDif;

                        // XF and ZP rows get an editable white cell in the XF/ZP column, and the
                        // column is shown. Other matched rows have that cell read-only and grey.
                        if (strTaxCode == "XF" || strTaxCode == "ZP")
                        {
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF].ReadOnly = false;
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF].Style.BackColor = Color.White;
                            grdAddRemoveTaxes.Columns[(int)clsCommon.EnmgrdFQTktTax.ZPXF].Visible = true;
                        }
                        else
                        {
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF].ReadOnly = true;
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.ZPXF].Style.BackColor = Color.DarkGray;
                        }

                        // OrgAdditionalCollection keeps the computed value as a baseline next to
                        // the editable Additional Collection.
                        grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.OrgAdditionalCollection].Value = grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.AdditionalCollection].Value;
                    }
                    else
                    {
                        //If STUB is marked set additiona collection= FQ Tax only if Exchange is not done
                        if (chkInvChanges.Checked == true && mlstOrgTktTax.Count == 0)
                        {
                            // With chkInvChanges checked and mlstOrgTktTax empty, the ticket is
                            // taken to carry the FQ amount already, so nothing extra is collected.
                            // E3 still shows 0 as ticketed.
                            if (strTaxCode == "E3")
                            {
                                grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TicketedTax].Value = "0";
                                grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.AdditionalCollection].Value = 0;
                            }
                            else
                            {
                                grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TicketedTax].Value = grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.FQTax].Value;
                                grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.AdditionalCollection].Value = 0;
                            }
                        }
                        else
                        {
                            // Otherwise the whole FQ amount is additional. In this branch
                            // OrgAdditionalCollection is not set, and the XF/ZP cell keeps its
                            // default style.
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TicketedTax].Value = 0;
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.AdditionalCollection].Value = grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.FQTax].Value;
                        }
                    }
                }

                //loop through the the ticketed taxes but not in the FQ List
                iOrgInx = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection);
                // iOrgInx is the Additional Collection column and iNewInx the
                // OrgAdditionalCollection column; both get the same value below.
                iNewInx = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgAdditionalCollection);
                dblDif = 0;
                for (int p = 0; p < lstTktTax.Count; p++)
                {
                    lstTax = lstTktTax[p];
                    strTaxCode = lstTax.TaxCode;
                    // Codes found in the FQ list were handled in the first loop, so only ticketed
                    // taxes absent from it get a row here.
                    List<Tax> TaxCK = lstFQTax.FindAll(delegate (Tax t) { return t.TaxCode == strTaxCode; });
                    if (TaxCK.Count == 0)
                    {
                        intRowIndex = grdAddRemoveTaxes.Rows.Add();
                        grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TaxCode].Value = strTaxCode;
                        if (strTaxCode == "E3")
                        {
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TicketedTax].Value = "0";
                        }
                        else
                        {
                            grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TicketedTax].Value = lstTax.TaxAmt;
                        }
                        // Only these ticket-only rows record the tax position.
                        grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.TaxPosition].Value = lstTax.TaxPosition;
                        grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.FQTax].Value = 0;
                        grdAddRemoveTaxes.Rows[intRowIndex].Cells[(int)clsCommon.EnmgrdFQTktTax.OrgFQTax].Value = 0;
                        dblDif = 0 - Convert.ToDouble(lstTax.TaxAmt);

                        grdAddRemoveTaxes.Rows[intRowIndex].Cells[iOrgInx].Value = dblDif;
                        grdAddRemoveTaxes.Rows[intRowIndex].Cells[iNewInx].Value = dblDif;
                    }
                }

                // This check runs after the rows are added, so the FQ rows stay in the grid when
                // false is returned. GSTCalGrid then runs only when this check passes.
                if (lstTktTax.Count == 0 && mPNRTicket.IsExchange == true)
                {
                    MessageBox.Show("There are no Taxes on Selected Ticket", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                //Update the GST lines
                GSTCalGrid(lstFQTax, lstTktTax);

                return true;
            }
            catch (System.Exception expErr)
            {
                throw expErr;
            }
        }
        #endregion
    }
}
