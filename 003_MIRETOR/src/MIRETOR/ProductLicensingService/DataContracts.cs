/*
 * Declares the data contracts that DataContractSerializer maps to and from the ProductLicensing
 * service's messages, all under one contract namespace. GetCngfeeClsDescRefGST carries three lists
 * in one reply: change fees, cabin class descriptions and refund GST rows. Quotation holds contact
 * details and a reason-code lookup.
 */
namespace MIRETOR.ProductLicensingService {
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Name="GetCngfeeClsDescRefGST", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    public partial class GetCngfeeClsDescRefGST {
        /// <summary>
        /// The members are optional, so an array that the service leaves out stays null rather than
        /// empty.
        /// </summary>
        [DataMember] public ChangeFEE[] ChangeFEE { get; set; }
        [DataMember] public ClassDescription[] ClassDescription { get; set; }
        [DataMember] public RefundGST[] RefundGST { get; set; }
    }

    [DataContract(Name="ClassDescription", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    public partial class ClassDescription {
        [DataMember] public string CabinClass { get; set; }
        [DataMember] public string Description { get; set; }
    }

    [DataContract(Name="RefundGST", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    public partial class RefundGST {
        [DataMember] public string AirlineCode { get; set; }
        [DataMember] public string Airlinename { get; set; }
        [DataMember] public string DomInt { get; set; }
        [DataMember] public string CountryCode { get; set; }
        /// <summary>
        /// Rates and amounts arrive as double, so callers receive them as binary floating-point
        /// values.
        /// </summary>
        [DataMember] public double EconomySCGSTRate { get; set; }
        [DataMember] public double OtherSCGSTRate { get; set; }
        [DataMember] public double RAF { get; set; }
        [DataMember] public double RAFRate { get; set; }
    }

    [DataContract(Name="Quotation", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    public partial class Quotation {
        [DataMember] public string CorporateEmail { get; set; }
        [DataMember] public string CorporateLandline { get; set; }
        [DataMember] public string TCName { get; set; }
        [DataMember] public string TravelDesk { get; set; }
        [DataMember] public string TravelDeskEmail { get; set; }
        [DataMember] public string TravelDeskTelephone { get; set; }
        /// <summary>
        /// DataContractSerializer writes a dictionary as a list of key/value entries, so a repeated
        /// key in a reply fails to deserialize.
        /// </summary>
        [DataMember] public Dictionary<string, string> ReasonCode { get; set; }
    }
}
