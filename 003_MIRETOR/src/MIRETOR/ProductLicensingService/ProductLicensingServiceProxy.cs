namespace MIRETOR.ProductLicensingService
{
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading.Tasks;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AppCredential", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AppCredential
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string securityToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string id;
        
        public AppCredential()
        {
        }
        
        public AppCredential(string securityToken, string id)
        {
            this.securityToken = securityToken;
            this.id = id;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProductLicensingClient : System.ServiceModel.ClientBase<IProductLicensing>, IProductLicensing
    {
        
        public ProductLicensingClient()
        {
        }
        
        public ProductLicensingClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public ProductLicensingClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ProductLicensingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ProductLicensingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public string IsValidAgency(string strAppId, string PCC)
        {
            return base.Channel.IsValidAgency(strAppId, PCC);
        }
        
        public System.Threading.Tasks.Task<string> IsValidAgencyAsync(string strAppId, string PCC)
        {
            return base.Channel.IsValidAgencyAsync(strAppId, PCC);
        }
        
        public ApplicationDetail GetApplicationDetail(string strAppId, string PCC)
        {
            return base.Channel.GetApplicationDetail(strAppId, PCC);
        }
        
        public System.Threading.Tasks.Task<ApplicationDetail> GetApplicationDetailAsync(string strAppId, string PCC)
        {
            return base.Channel.GetApplicationDetailAsync(strAppId, PCC);
        }
        
        public void LogChangeFee(string pcc, string PNR, string ticketNumber, string Remarks, FareRule[] lstFareRule)
        {
            base.Channel.LogChangeFee(pcc, PNR, ticketNumber, Remarks, lstFareRule);
        }
        
        public System.Threading.Tasks.Task LogChangeFeeAsync(string pcc, string PNR, string ticketNumber, string Remarks, FareRule[] lstFareRule)
        {
            return base.Channel.LogChangeFeeAsync(pcc, PNR, ticketNumber, Remarks, lstFareRule);
        }
        
        public void LogRefund(RefundLog refundLog)
        {
            base.Channel.LogRefund(refundLog);
        }
        
        public System.Threading.Tasks.Task LogRefundAsync(RefundLog refundLog)
        {
            return base.Channel.LogRefundAsync(refundLog);
        }
        
        public void LogReissue(string pcc, string PNR, string ticketNumber, ReIssueTax[] lstReIssueTax, string TicketIssueDate, string firstSegmentDate, string ticketImage, string signOn, string baseFare)
        {
            base.Channel.LogReissue(pcc, PNR, ticketNumber, lstReIssueTax, TicketIssueDate, firstSegmentDate, ticketImage, signOn, baseFare);
        }
        
        public System.Threading.Tasks.Task LogReissueAsync(string pcc, string PNR, string ticketNumber, ReIssueTax[] lstReIssueTax, string TicketIssueDate, string firstSegmentDate, string ticketImage, string signOn, string baseFare)
        {
            return base.Channel.LogReissueAsync(pcc, PNR, ticketNumber, lstReIssueTax, TicketIssueDate, firstSegmentDate, ticketImage, signOn, baseFare);
        }
        
        public ChangeFEE[] GetChangeFeeData(string countryCode, string airlineCode)
        {
            return base.Channel.GetChangeFeeData(countryCode, airlineCode);
        }
        
        public System.Threading.Tasks.Task<ChangeFEE[]> GetChangeFeeDataAsync(string countryCode, string airlineCode)
        {
            return base.Channel.GetChangeFeeDataAsync(countryCode, airlineCode);
        }
        
        public GetCngfeeClsDescRefGST GetServerDBData(string countryCode)
        {
            return base.Channel.GetServerDBData(countryCode);
        }
        
        public System.Threading.Tasks.Task<GetCngfeeClsDescRefGST> GetServerDBDataAsync(string countryCode)
        {
            return base.Channel.GetServerDBDataAsync(countryCode);
        }
        
        public GetCngfeeClsDescRefGST GetDetails(string countryCode)
        {
            return base.Channel.GetDetails(countryCode);
        }
        
        public System.Threading.Tasks.Task<GetCngfeeClsDescRefGST> GetDetailsAsync(string countryCode)
        {
            return base.Channel.GetDetailsAsync(countryCode);
        }
        
        public RefundGST[] GetRefundGSTDetail(string countryCode, string airlineCode, string domInt)
        {
            return base.Channel.GetRefundGSTDetail(countryCode, airlineCode, domInt);
        }
        
        public System.Threading.Tasks.Task<RefundGST[]> GetRefundGSTDetailAsync(string countryCode, string airlineCode, string domInt)
        {
            return base.Channel.GetRefundGSTDetailAsync(countryCode, airlineCode, domInt);
        }
        
        public void LogReissueTicket(string pcc, string PNR, string ticketNumber, ReIssueTax[] lstReIssueTax)
        {
            base.Channel.LogReissueTicket(pcc, PNR, ticketNumber, lstReIssueTax);
        }
        
        public System.Threading.Tasks.Task LogReissueTicketAsync(string pcc, string PNR, string ticketNumber, ReIssueTax[] lstReIssueTax)
        {
            return base.Channel.LogReissueTicketAsync(pcc, PNR, ticketNumber, lstReIssueTax);
        }
        
        public ReIssueTax[] GetTicketTaxDetail(string ticketNo)
        {
            return base.Channel.GetTicketTaxDetail(ticketNo);
        }
        
        public System.Threading.Tasks.Task<ReIssueTax[]> GetTicketTaxDetailAsync(string ticketNo)
        {
            return base.Channel.GetTicketTaxDetailAsync(ticketNo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MIRETOR.ProductLicensingService.AppCredential MIRETOR.ProductLicensingService.IProductLicensing.ValidateUser(MIRETOR.ProductLicensingService.AppCredential request)
        {
            return base.Channel.ValidateUser(request);
        }
        
        public void ValidateUser(ref string securityToken, ref string id)
        {
            MIRETOR.ProductLicensingService.AppCredential inValue = new MIRETOR.ProductLicensingService.AppCredential();
            inValue.securityToken = securityToken;
            inValue.id = id;
            MIRETOR.ProductLicensingService.AppCredential retVal = ((MIRETOR.ProductLicensingService.IProductLicensing)(this)).ValidateUser(inValue);
            securityToken = retVal.securityToken;
            id = retVal.id;
        }
        
        public System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.AppCredential> ValidateUserAsync(MIRETOR.ProductLicensingService.AppCredential request)
        {
            return base.Channel.ValidateUserAsync(request);
        }
        
        public Quotation GetAgencyInfo(string PNR)
        {
            return base.Channel.GetAgencyInfo(PNR);
        }
        
        public System.Threading.Tasks.Task<Quotation> GetAgencyInfoAsync(string PNR)
        {
            return base.Channel.GetAgencyInfoAsync(PNR);
        }
    }
}
