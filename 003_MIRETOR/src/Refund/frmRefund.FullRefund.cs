/*
 * Runs a full ticket refund from the refund form. After the user confirms, it asks for an optional
 * waiver code and builds a refund command from the ticket number, issue date and code. It sends
 * the command through clsFP.SendCommandAndGetResult and shows the reply. When the reply reports a
 * refund amount, AddNp extracts it and sends three follow-up commands. The file also checks the
 * card number's length when the user leaves that field, and disposes the form's designer
 * components.
 */
using System;
using System.Windows.Forms;
using MIRETOR;


namespace Refund
{
    public partial class frmRefund : Form
    {


        /// <summary>
        /// Each No or Cancel answer returns before any command is sent, and an exception from any
        /// step is shown in an error box rather than propagating.
        /// </summary>
        private void btnFullRefund_Click(object sender, EventArgs e) {
            try
            {
                string Result = string.Empty;
                if (DialogResult.No == MessageBox.Show("Do you want to process a full Refund."
                , M_CONST_MSG
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question)) {
                    return;           
                }
                string IssueDate = txtTktDate.Text.Trim();
                string PCC = txtTktPCC.Text.Trim();
                string TicketNo = txtTktNo.Text.Trim();

                string Msg = "Do you have waiver code?";
                string Title = "waiver code for Refund";
                string DefValue = "Enter waiver code without AA";
                string WaiverCode = "";
               
              // Pressing OK without typing returns the default prompt text unchanged, while Cancel
              // returns an empty string.
              WaiverCode=  Microsoft.VisualBasic.Interaction.InputBox(Msg,Title, DefValue, 350, 250);
            
              // The untouched prompt text counts as no code, so both it and Cancel lead to the
              // no-waiver path.
              if (WaiverCode == "Enter waiver code without AA")
              {
                  WaiverCode = "";
              }

              if (WaiverCode == "") {

                  if (DialogResult.No == MessageBox.Show("full Refund processed without Waiver code."
                  , M_CONST_MSG
                  , MessageBoxButtons.YesNo
                  , MessageBoxIcon.Question))
                  {
                      return;
                  }

                  // The command is only sent if validation passes, and IssueDate is passed by ref,
                  // so the command uses whatever value that method leaves in it.
                  if (ValidateIssueDatePCCAndTicket(ref IssueDate, PCC, TicketNo))
                  {
                      // For example, TicketNo "123" and IssueDate "X" give "TRNE123/DX/RF".
                      string strFullRefund = "TRNE" + TicketNo + "/D" + IssueDate + "/RF";
                      // Replacing "@" with line breaks lets the message box show the reply line by
                      // line and lets AddNp end the amount at a line break.
                      string result = clsFP.SendCommandAndGetResult(strFullRefund).Replace("@", Environment.NewLine);
                      MessageBox.Show(result, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                      // Only a reply containing "REFUND AMOUNT" triggers the follow-up commands,
                      // and their result is not used here.
                      if (result.ToString().Contains("REFUND AMOUNT"))
                      {
                          string str = AddNp(result, "");
                      }

                  }


                
              }
              else {
                  // Codes longer than 19 characters are rejected before confirmation, so exactly
                  // 19 is accepted.
                  if (WaiverCode.Length > 19)
                  {
                      MessageBox.Show("Waiver code should not greater than 19 Character ");
                      return;
                  }

                  // The confirmation shows the code upper-cased, but the command uses it as typed.
                  if (DialogResult.Cancel == MessageBox.Show("Waiver code is '"+ WaiverCode.ToString().ToUpper() + "'."
                  , M_CONST_MSG
                  , MessageBoxButtons.OKCancel
                  , MessageBoxIcon.Question))
                  {
                      return;
                  }

                  if (ValidateIssueDatePCCAndTicket(ref IssueDate, PCC, TicketNo))
                  {
                      // This is the same command as the no-waiver path with "/AA" and the code
                      // appended, so code "XY" adds "/AAXY".
                      string strFullRefund = "TRNE" + TicketNo + "/D" + IssueDate + "/RF/AA" + WaiverCode;
                      string result = clsFP.SendCommandAndGetResult(strFullRefund).Replace("@", Environment.NewLine);
                      MessageBox.Show(result, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Information);
                      if (result.ToString().Contains("REFUND AMOUNT"))
                      {
                          string str = AddNp(result, WaiverCode);
                      }

                  }
              }
            
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, M_CONST_MSG, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends a note containing the amount and the waiver code, then "R.MIRETOR" and "ER" in
        /// that order. It returns the note command's reply, or an empty string if anything throws,
        /// so failures here never reach the click handler's error box.
        /// </summary>
        private string AddNp(string result ,string WaiverCode)
        {
            try
            {
                // The 13 skips the length of "REFUND AMOUNT"; the rest of that line
                // is the amount. For example, "REFUND AMOUNT 125.00" gives
                // "125.00".
                string RefundAmt = result.Substring(result.IndexOf("REFUND AMOUNT") + 13, result.Length - (result.IndexOf("REFUND AMOUNT") + 13)).Split(new string[] { "\r", "\n" }, StringSplitOptions.None)[0].Trim();
                // No space separates "Waiver Code" from the code, and an empty code leaves the
                // text ending in "Waiver Code".
                string NPresult = clsFP.SendCommandAndGetResult("NP.Full Refund with linear entry, refund amount " + RefundAmt + ", Waiver Code" + WaiverCode + "");
                clsFP.SendCommandAndGetResult("R.MIRETOR");
                clsFP.SendCommandAndGetResult("ER");
                return NPresult;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Lengths from 14 to 16 characters inclusive pass; any other length shows a warning and
        /// clears the box.
        /// </summary>
        private void txtCardNo_Leave(object sender, EventArgs e)
        {
            string CardNum = txtCardNo.Text.ToString();
            if (CardNum.Length < 14 || CardNum.Length > 16)
            {
                MessageBox.Show("Invalid Credit Card digits");
                txtCardNo.Text = "";
            }
        }

        /// <summary>
        /// Designer components are released only on an explicit dispose (disposing true), and the
        /// base class is disposed in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
