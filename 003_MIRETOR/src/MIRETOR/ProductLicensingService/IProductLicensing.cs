namespace MIRETOR.ProductLicensingService
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.ServiceContractAttribute(ConfigurationName="ProductLicensingService.IProductLicensing")]
	public interface IProductLicensing
	{
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/IsValidAgency", ReplyAction="http://tempuri.org/IProductLicensing/IsValidAgencyResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/IsValidAgencyFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		string IsValidAgency(string strAppId, string PCC);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/IsValidAgency", ReplyAction="http://tempuri.org/IProductLicensing/IsValidAgencyResponse")]
		System.Threading.Tasks.Task<string> IsValidAgencyAsync(string strAppId, string PCC);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetApplicationDetail", ReplyAction="http://tempuri.org/IProductLicensing/GetApplicationDetailResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/GetApplicationDetailFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		MIRETOR.ProductLicensingService.ApplicationDetail GetApplicationDetail(string strAppId, string PCC);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetApplicationDetail", ReplyAction="http://tempuri.org/IProductLicensing/GetApplicationDetailResponse")]
		System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.ApplicationDetail> GetApplicationDetailAsync(string strAppId, string PCC);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/LogChangeFee", ReplyAction="http://tempuri.org/IProductLicensing/LogChangeFeeResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/LogChangeFeeFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		void LogChangeFee(string pcc, string PNR, string ticketNumber, string Remarks, [System.ServiceModel.MessageParameterAttribute(Name="lstFareRule")] MIRETOR.ProductLicensingService.FareRule[] lstFareRule);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/LogChangeFee", ReplyAction="http://tempuri.org/IProductLicensing/LogChangeFeeResponse")]
		System.Threading.Tasks.Task LogChangeFeeAsync(string pcc, string PNR, string ticketNumber, string Remarks, [System.ServiceModel.MessageParameterAttribute(Name="lstFareRule")] MIRETOR.ProductLicensingService.FareRule[] lstFareRule);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/LogRefund", ReplyAction="http://tempuri.org/IProductLicensing/LogRefundResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/LogRefundFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		void LogRefund(MIRETOR.ProductLicensingService.RefundLog refundLog);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/LogRefund", ReplyAction="http://tempuri.org/IProductLicensing/LogRefundResponse")]
		System.Threading.Tasks.Task LogRefundAsync(MIRETOR.ProductLicensingService.RefundLog refundLog);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/LogReissue", ReplyAction="http://tempuri.org/IProductLicensing/LogReissueResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/LogReissueFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		void LogReissue(string pcc, string PNR, string ticketNumber, [System.ServiceModel.MessageParameterAttribute(Name="lstReIssueTax")] MIRETOR.ProductLicensingService.ReIssueTax[] lstReIssueTax, string TicketIssueDate, string firstSegmentDate, string ticketImage, string signOn, string baseFare);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/LogReissue", ReplyAction="http://tempuri.org/IProductLicensing/LogReissueResponse")]
		System.Threading.Tasks.Task LogReissueAsync(string pcc, string PNR, string ticketNumber, [System.ServiceModel.MessageParameterAttribute(Name="lstReIssueTax")] MIRETOR.ProductLicensingService.ReIssueTax[] lstReIssueTax, string TicketIssueDate, string firstSegmentDate, string ticketImage, string signOn, string baseFare);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetChangeFeeData", ReplyAction="http://tempuri.org/IProductLicensing/GetChangeFeeDataResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/GetChangeFeeDataFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		MIRETOR.ProductLicensingService.ChangeFEE[] GetChangeFeeData(string countryCode, string airlineCode);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetChangeFeeData", ReplyAction="http://tempuri.org/IProductLicensing/GetChangeFeeDataResponse")]
		System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.ChangeFEE[]> GetChangeFeeDataAsync(string countryCode, string airlineCode);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetServerDBData", ReplyAction="http://tempuri.org/IProductLicensing/GetServerDBDataResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/GetServerDBDataFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		MIRETOR.ProductLicensingService.GetCngfeeClsDescRefGST GetServerDBData(string countryCode);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetServerDBData", ReplyAction="http://tempuri.org/IProductLicensing/GetServerDBDataResponse")]
		System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.GetCngfeeClsDescRefGST> GetServerDBDataAsync(string countryCode);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetDetails", ReplyAction="http://tempuri.org/IProductLicensing/GetDetailsResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/GetDetailsFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		MIRETOR.ProductLicensingService.GetCngfeeClsDescRefGST GetDetails(string countryCode);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetDetails", ReplyAction="http://tempuri.org/IProductLicensing/GetDetailsResponse")]
		System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.GetCngfeeClsDescRefGST> GetDetailsAsync(string countryCode);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetRefundGSTDetail", ReplyAction="http://tempuri.org/IProductLicensing/GetRefundGSTDetailResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/GetRefundGSTDetailFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		MIRETOR.ProductLicensingService.RefundGST[] GetRefundGSTDetail(string countryCode, string airlineCode, string domInt);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetRefundGSTDetail", ReplyAction="http://tempuri.org/IProductLicensing/GetRefundGSTDetailResponse")]
		System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.RefundGST[]> GetRefundGSTDetailAsync(string countryCode, string airlineCode, string domInt);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/LogReissueTicket", ReplyAction="http://tempuri.org/IProductLicensing/LogReissueTicketResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/LogReissueTicketFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		void LogReissueTicket(string pcc, string PNR, string ticketNumber, [System.ServiceModel.MessageParameterAttribute(Name="lstReIssueTax")] MIRETOR.ProductLicensingService.ReIssueTax[] lstReIssueTax);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/LogReissueTicket", ReplyAction="http://tempuri.org/IProductLicensing/LogReissueTicketResponse")]
		System.Threading.Tasks.Task LogReissueTicketAsync(string pcc, string PNR, string ticketNumber, [System.ServiceModel.MessageParameterAttribute(Name="lstReIssueTax")] MIRETOR.ProductLicensingService.ReIssueTax[] lstReIssueTax);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetTicketTaxDetail", ReplyAction="http://tempuri.org/IProductLicensing/GetTicketTaxDetailResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action="http://tempuri.org/IProductLicensing/GetTicketTaxDetailFaultExFault", Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
		MIRETOR.ProductLicensingService.ReIssueTax[] GetTicketTaxDetail(string ticketNo);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductLicensing/GetTicketTaxDetail", ReplyAction="http://tempuri.org/IProductLicensing/GetTicketTaxDetailResponse")]
		System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.ReIssueTax[]> GetTicketTaxDetailAsync(string ticketNo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IProductLicensing/ValidateUser", ReplyAction = "http://tempuri.org/IProductLicensing/ValidateUserResponse")]
        MIRETOR.ProductLicensingService.AppCredential ValidateUser(MIRETOR.ProductLicensingService.AppCredential request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IProductLicensing/ValidateUser", ReplyAction = "http://tempuri.org/IProductLicensing/ValidateUserResponse")]
        System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.AppCredential> ValidateUserAsync(MIRETOR.ProductLicensingService.AppCredential request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IProductLicensing/GetAgencyInfo", ReplyAction = "http://tempuri.org/IProductLicensing/GetAgencyInfoResponse"), System.ServiceModel.FaultContractAttribute(typeof(MIRETOR.ProductLicensingService.FaultEx), Action = "http://tempuri.org/IProductLicensing/GetAgencyInfoFaultExFault", Name = "FaultEx", Namespace = "http://schemas.datacontract.org/2004/07/ProductLicensing")]
        MIRETOR.ProductLicensingService.Quotation GetAgencyInfo(string PNR);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IProductLicensing/GetAgencyInfo", ReplyAction = "http://tempuri.org/IProductLicensing/GetAgencyInfoResponse")]
        System.Threading.Tasks.Task<MIRETOR.ProductLicensingService.Quotation> GetAgencyInfoAsync(string PNR);

    }
}
