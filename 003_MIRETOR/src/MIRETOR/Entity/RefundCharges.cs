/*
 * Carries the figures of a refund (a cancellation fee with its currency, service fee values, RAF,
 * a remark and an error text) as plain settable properties.
 */
namespace MIRETOR.Entity
{
    class RefundCharges
    {
        /// <summary>
        /// Starts as an empty string, so ErrorDescription reads empty rather than null until it is
        /// set.
        /// </summary>
        private string m_ErrorDescription = string.Empty;
        public double CancellationFeeAmount
        {
            get;
            set;
        }

        public string CancellationFeeCurrency
        {
            get;
            set;

        }

        public string Remark
        {
            get;
            set;

        }

        public double ServiceFee
        {
            get;
            set;
        }
        public double ServiceFeePercentage
        {
            get;
            set;
        }
        public double RAF
        {
            get;
            set;
        }
        public string ErrorDescription
        {
            get
            {
                return m_ErrorDescription;
            }
            set
            {
                m_ErrorDescription = value;
            }
        }
    }
}
