/*
 * Shows ticket sectors from a caller's DataTable in a read-only grid, with logos set up through
 * clsCommon.ImageLogo. The close button reads the original card fields and checks them with
 * ValidateCardDetails, which reports the first failing rule in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace MIRETOR.Refund
{
    public partial class frmRefundTicketSector : Form
    {
        public frmRefundTicketSector()
        {
            InitializeComponent();
            clsCommon.ImageLogo(lblImageMessage, agencyLogo, SOLSARIALogo);

        }
        List<PNRTicket> lstPNRTicket = new List<PNRTicket>();
        /// <summary>
        /// Chains to the parameterless constructor first, so controls exist and logos are set
        /// before the grid is bound.
        /// </summary>
        public frmRefundTicketSector(DataTable dt)
            : this()
        {
            try
            {
                grdSector.DataSource = dt;
           }
            catch (Exception)
            {

                throw;
            }
        }


        private void btnClose_Click(object sender, EventArgs e)
        {

            try
            {
                // The value is read even when the picker's checkbox is unchecked; "MMyy" turns
                // November 2018 into "1118".
                DateTime dtpOrgFopExpD = dtpOrgFopExp.Value;
                string dtpOrgFopExpM = dtpOrgFopExpD.ToString("MMyy");


                string CCCode = txtOrgFopCCCode.Text.Trim();
                string cardNo = txtOrgFopCardNo.Text.Trim();
                if (ValidateCardDetails(CCCode, cardNo)==false)
                {return;}
            }
            catch (Exception ex)
            {
                // Exceptions from the checks or the clsCommon helpers are shown in an error box
                // titled clsCommon.GlbStrApp rather than thrown.
                MessageBox.Show(ex.Message, clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

       
        /// <summary>
        /// Stops at the first failure: the code must be non-blank, alphabetic and exactly two
        /// characters; the number must be non-blank, numeric and 16 to 19 characters long.
        /// </summary>
        public bool ValidateCardDetails(string CCCode, string cardNo)
        {
             if (CCCode == "")
             {
                MessageBox.Show("CC Code should not be Blank");
                return false;
               
             }
             if ((!clsCommon.IsAlpha(CCCode)))
             {
                 MessageBox.Show("CC Code should be Alphabatic");
                 return false;
                
             }
             if (CCCode.Length != 2)
             {
                 MessageBox.Show("CC Code length should be 2");
                 return false;
              
             }
             if (cardNo == "")
             {
                 MessageBox.Show("cardno should not be Blank");
                 return false;
             }
             if (!clsCommon.IsNumaric(cardNo))
             {
                 MessageBox.Show("cardno should be Numeric");
                 return false;
             }
             // A 15-digit number fails here, and 16 through 19 digits pass.
             if (cardNo.Length < 16 || cardNo.Length > 19 )
             {
                 MessageBox.Show("cardno length should be greater than 15 and less than 19");
                 return false;
             }

            return true;
        }
    }
}
