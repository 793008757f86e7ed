using System;
using System.Windows.Forms;

namespace MIRETOR
{
    /// <summary>
    /// The options screen, opened when the program starts without arguments. It offers the
    /// functions that open without a ticket argument; each runs the licence check first.
    /// </summary>
    public partial class frmOptions : Form
    {
        public frmOptions()
        {
            InitializeComponent();
        }

        private void btnReissue_Click(object sender, EventArgs e)
        {
            OpenAfterValidation(() => new global::ReIssue.frmReissue());
        }

        private void btnRevalidation_Click(object sender, EventArgs e)
        {
            OpenAfterValidation(() => new global::ReValidate.frmRevalidation());
        }

        /// <summary>
        /// The form is created and shown only when the licence check passes.
        /// </summary>
        private void OpenAfterValidation(Func<Form> createForm)
        {
            if (clsCommon.IntializeApplication(string.Empty) == "ValidationFailed")
            {
                return;
            }
            createForm().Show();
        }
    }
}
