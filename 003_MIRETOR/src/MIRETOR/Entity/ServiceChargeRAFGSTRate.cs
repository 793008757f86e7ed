namespace MIRETOR.Entity
{
    /// <summary>
    /// One row of rates for an airline, keyed by AirlineCode with CountryCode and DomInt alongside.
    /// </summary>
    class ServiceChargeRAFGSTRate
    {
        /// <summary>
        /// Represents ServiceChargeRate for an Airline
        /// </summary>
        public double ServiceChargeRate
        {
            get;
            set;
        }

        /// <summary>
        /// Represents GST on RAF for an Airline
        /// </summary>
        public double GstOnRAF
        {
            get;
            set;
        }

        /// <summary>
        /// Represents RAF for an Airline
        /// </summary>
        public double RAF
        {
            get;
            set;
        }

        /// <summary>
        /// Represents OtherSCGSTRate for an Airline
        /// </summary>
        public double OtherSCGSTRate
        {
            get;
            set;
        }

        /// <summary>
        /// Represents EconomySCGSTRate for an Airline
        /// </summary>
        public double EconomySCGSTRate
        {
            get;
            set;
        }

        /// <summary>
        /// Represents Airline Code
        /// </summary>
        public string AirlineCode
        {
            get;
            set;
        }

        /// <summary>
        /// Represents Airline Name
        /// </summary>
        public string Airlinename
        {
            get;
            set;
        }

        /// <summary>
        /// Represents Country Code
        /// </summary>
        public string CountryCode
        {
            get;
            set;
        }

        /// <summary>
        /// Represents a D or I for an Airline
        /// </summary>
        public string DomInt
        {
            get;
            set;
        }
    }
}
