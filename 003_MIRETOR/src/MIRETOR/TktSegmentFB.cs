/*
 * Carries per-segment fare details as a value type: segment number, fare basis, seat and the two
 * validity strings, all held as text with no checking. Because it is an internal struct, it is
 * visible only in this assembly and copied on assignment, so changing a copy leaves the original
 * unchanged.
 */
namespace MIRETOR
{
    internal struct TktSegmentFB
    {
        private string m_FareBasis;

        /// <summary>
        /// NVA and NVB stay raw strings; no date parsing or validation happens here.
        /// </summary>
        private string m_NVA;

        private string m_NVB;

        private string m_SegNo;

        private string m_Seat;

        public string SegNo
        {
            get
            {
                return this.m_SegNo;
            }
            set
            {
                this.m_SegNo = value;
            }
        }

        public string FareBasis
        {
            get
            {
                return this.m_FareBasis;
            }
            set
            {
                this.m_FareBasis = value;
            }
        }

        public string NVA
        {
            get
            {
                return this.m_NVA;
            }
            set
            {
                this.m_NVA = value;
            }
        }

        public string NVB
        {
            get
            {
                return this.m_NVB;
            }
            set
            {
                this.m_NVB = value;
            }
        }

        public string Seat
        {
            get
            {
                return this.m_Seat;
            }
            set
            {
                this.m_Seat =value;
            }
        }
        
    }
}
