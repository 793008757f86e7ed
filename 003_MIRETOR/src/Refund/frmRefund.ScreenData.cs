/*
 * Adds to the refund form a struct that pairs a data type, position and value, and an enum of
 * refund screen fields whose last member, TotalCol, equals their count.
 */
using System.Windows.Forms;
namespace Refund
{
    public partial class frmRefund : Form
    {
        public struct STRUCT_SCREEN_DATA
        {
            public string DataType;
            public int POS;
            public string Value;
        }
        public enum enm_Scrren1
        {
            Comm,
            Domint,
            Cash_Used,
            CC_Used,
            Cancel_Amt,
            UnusedTax_Refund,
            Tax_Amount,
            Paid_CC,
            Paid_Cash,
            currency,
            TotalCol
        }
    }
}
