/*
 * Holds one tax entry as a value type: the code and amount are kept as text, and two integer slots
 * are given meaning by whatever code fills them.
 */
namespace MIRETOR
{

    public struct Tax
    {
        private string m_TaxCode;
        private string m_TaxAmt;

        public string TaxCode
        {
            get
            {
                return this.m_TaxCode;
            }
            set
            {
                this.m_TaxCode = value;
            }
        }

        public string TaxAmt
        {
            get
            {
                return this.m_TaxAmt;
            }
            set
            {
                this.m_TaxAmt = value;
            }
        }

        public int TaxPosition { get; set; }
        public int TaxNo { get; set; }
    }
}
