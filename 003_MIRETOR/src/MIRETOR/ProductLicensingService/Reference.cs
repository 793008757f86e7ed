namespace MIRETOR.ProductLicensingService {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultEx", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    [System.SerializableAttribute()]
    public partial class FaultEx : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InnerExceptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SourceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StackTraceField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InnerException {
            get {
                return this.InnerExceptionField;
            }
            set {
                if ((object.ReferenceEquals(this.InnerExceptionField, value) != true)) {
                    this.InnerExceptionField = value;
                    this.RaisePropertyChanged("InnerException");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StackTrace {
            get {
                return this.StackTraceField;
            }
            set {
                if ((object.ReferenceEquals(this.StackTraceField, value) != true)) {
                    this.StackTraceField = value;
                    this.RaisePropertyChanged("StackTrace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationDetail", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    [System.SerializableAttribute()]
    public partial class ApplicationDetail : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppCurrrentVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AuthorizationRemarkField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DBUpdateOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LatestURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UAPIBranchCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UAPIPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UAPIUseridField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool allowARPTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool allowReissueField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AppCurrrentVersion {
            get {
                return this.AppCurrrentVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.AppCurrrentVersionField, value) != true)) {
                    this.AppCurrrentVersionField = value;
                    this.RaisePropertyChanged("AppCurrrentVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AuthorizationRemark {
            get {
                return this.AuthorizationRemarkField;
            }
            set {
                if ((object.ReferenceEquals(this.AuthorizationRemarkField, value) != true)) {
                    this.AuthorizationRemarkField = value;
                    this.RaisePropertyChanged("AuthorizationRemark");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DBUpdateOn {
            get {
                return this.DBUpdateOnField;
            }
            set {
                if ((this.DBUpdateOnField.Equals(value) != true)) {
                    this.DBUpdateOnField = value;
                    this.RaisePropertyChanged("DBUpdateOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LatestURL {
            get {
                return this.LatestURLField;
            }
            set {
                if ((object.ReferenceEquals(this.LatestURLField, value) != true)) {
                    this.LatestURLField = value;
                    this.RaisePropertyChanged("LatestURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UAPIBranchCode {
            get {
                return this.UAPIBranchCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.UAPIBranchCodeField, value) != true)) {
                    this.UAPIBranchCodeField = value;
                    this.RaisePropertyChanged("UAPIBranchCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UAPIPassword {
            get {
                return this.UAPIPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.UAPIPasswordField, value) != true)) {
                    this.UAPIPasswordField = value;
                    this.RaisePropertyChanged("UAPIPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UAPIUserid {
            get {
                return this.UAPIUseridField;
            }
            set {
                if ((object.ReferenceEquals(this.UAPIUseridField, value) != true)) {
                    this.UAPIUseridField = value;
                    this.RaisePropertyChanged("UAPIUserid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool allowARPT {
            get {
                return this.allowARPTField;
            }
            set {
                if ((this.allowARPTField.Equals(value) != true)) {
                    this.allowARPTField = value;
                    this.RaisePropertyChanged("allowARPT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool allowReissue {
            get {
                return this.allowReissueField;
            }
            set {
                if ((this.allowReissueField.Equals(value) != true)) {
                    this.allowReissueField = value;
                    this.RaisePropertyChanged("allowReissue");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FareRule", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    [System.SerializableAttribute()]
    public partial class FareRule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CAT16ResultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GDCommandField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SummaryResultField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CAT16Result {
            get {
                return this.CAT16ResultField;
            }
            set {
                if ((object.ReferenceEquals(this.CAT16ResultField, value) != true)) {
                    this.CAT16ResultField = value;
                    this.RaisePropertyChanged("CAT16Result");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GDCommand {
            get {
                return this.GDCommandField;
            }
            set {
                if ((object.ReferenceEquals(this.GDCommandField, value) != true)) {
                    this.GDCommandField = value;
                    this.RaisePropertyChanged("GDCommand");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SummaryResult {
            get {
                return this.SummaryResultField;
            }
            set {
                if ((object.ReferenceEquals(this.SummaryResultField, value) != true)) {
                    this.SummaryResultField = value;
                    this.RaisePropertyChanged("SummaryResult");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RefundLog", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    [System.SerializableAttribute()]
    public partial class RefundLog : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CCPaidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CCUsedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CashPaidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CashUsedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ChangeCancellationFeeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ChangeGSTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ChangeRAFField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double OriginalCancellationFeeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double OriginalGSTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double OriginalRAFField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PNRField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RefundPCCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RefundResponseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RemarksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SignOnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TicketingPCCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TktIssueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TktNOField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AppVersion {
            get {
                return this.AppVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.AppVersionField, value) != true)) {
                    this.AppVersionField = value;
                    this.RaisePropertyChanged("AppVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CCPaid {
            get {
                return this.CCPaidField;
            }
            set {
                if ((object.ReferenceEquals(this.CCPaidField, value) != true)) {
                    this.CCPaidField = value;
                    this.RaisePropertyChanged("CCPaid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CCUsed {
            get {
                return this.CCUsedField;
            }
            set {
                if ((object.ReferenceEquals(this.CCUsedField, value) != true)) {
                    this.CCUsedField = value;
                    this.RaisePropertyChanged("CCUsed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CashPaid {
            get {
                return this.CashPaidField;
            }
            set {
                if ((object.ReferenceEquals(this.CashPaidField, value) != true)) {
                    this.CashPaidField = value;
                    this.RaisePropertyChanged("CashPaid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CashUsed {
            get {
                return this.CashUsedField;
            }
            set {
                if ((object.ReferenceEquals(this.CashUsedField, value) != true)) {
                    this.CashUsedField = value;
                    this.RaisePropertyChanged("CashUsed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ChangeCancellationFee {
            get {
                return this.ChangeCancellationFeeField;
            }
            set {
                if ((this.ChangeCancellationFeeField.Equals(value) != true)) {
                    this.ChangeCancellationFeeField = value;
                    this.RaisePropertyChanged("ChangeCancellationFee");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ChangeGST {
            get {
                return this.ChangeGSTField;
            }
            set {
                if ((this.ChangeGSTField.Equals(value) != true)) {
                    this.ChangeGSTField = value;
                    this.RaisePropertyChanged("ChangeGST");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ChangeRAF {
            get {
                return this.ChangeRAFField;
            }
            set {
                if ((this.ChangeRAFField.Equals(value) != true)) {
                    this.ChangeRAFField = value;
                    this.RaisePropertyChanged("ChangeRAF");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double OriginalCancellationFee {
            get {
                return this.OriginalCancellationFeeField;
            }
            set {
                if ((this.OriginalCancellationFeeField.Equals(value) != true)) {
                    this.OriginalCancellationFeeField = value;
                    this.RaisePropertyChanged("OriginalCancellationFee");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double OriginalGST {
            get {
                return this.OriginalGSTField;
            }
            set {
                if ((this.OriginalGSTField.Equals(value) != true)) {
                    this.OriginalGSTField = value;
                    this.RaisePropertyChanged("OriginalGST");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double OriginalRAF {
            get {
                return this.OriginalRAFField;
            }
            set {
                if ((this.OriginalRAFField.Equals(value) != true)) {
                    this.OriginalRAFField = value;
                    this.RaisePropertyChanged("OriginalRAF");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PNR {
            get {
                return this.PNRField;
            }
            set {
                if ((object.ReferenceEquals(this.PNRField, value) != true)) {
                    this.PNRField = value;
                    this.RaisePropertyChanged("PNR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RefundPCC {
            get {
                return this.RefundPCCField;
            }
            set {
                if ((object.ReferenceEquals(this.RefundPCCField, value) != true)) {
                    this.RefundPCCField = value;
                    this.RaisePropertyChanged("RefundPCC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RefundResponse {
            get {
                return this.RefundResponseField;
            }
            set {
                if ((object.ReferenceEquals(this.RefundResponseField, value) != true)) {
                    this.RefundResponseField = value;
                    this.RaisePropertyChanged("RefundResponse");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Remarks {
            get {
                return this.RemarksField;
            }
            set {
                if ((object.ReferenceEquals(this.RemarksField, value) != true)) {
                    this.RemarksField = value;
                    this.RaisePropertyChanged("Remarks");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SignOn {
            get {
                return this.SignOnField;
            }
            set {
                if ((object.ReferenceEquals(this.SignOnField, value) != true)) {
                    this.SignOnField = value;
                    this.RaisePropertyChanged("SignOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Taxes {
            get {
                return this.TaxesField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxesField, value) != true)) {
                    this.TaxesField = value;
                    this.RaisePropertyChanged("Taxes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TicketingPCC {
            get {
                return this.TicketingPCCField;
            }
            set {
                if ((object.ReferenceEquals(this.TicketingPCCField, value) != true)) {
                    this.TicketingPCCField = value;
                    this.RaisePropertyChanged("TicketingPCC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TktIssueDate {
            get {
                return this.TktIssueDateField;
            }
            set {
                if ((this.TktIssueDateField.Equals(value) != true)) {
                    this.TktIssueDateField = value;
                    this.RaisePropertyChanged("TktIssueDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TktNO {
            get {
                return this.TktNOField;
            }
            set {
                if ((object.ReferenceEquals(this.TktNOField, value) != true)) {
                    this.TktNOField = value;
                    this.RaisePropertyChanged("TktNO");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReIssueTax", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    [System.SerializableAttribute()]
    public partial class ReIssueTax : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BaseFareField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DifferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HigherAmtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NewTaxAmtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OldTaxAmtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrgFirstSegDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrgTicketDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OriginalDiffField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BaseFare {
            get {
                return this.BaseFareField;
            }
            set {
                if ((object.ReferenceEquals(this.BaseFareField, value) != true)) {
                    this.BaseFareField = value;
                    this.RaisePropertyChanged("BaseFare");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Difference {
            get {
                return this.DifferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.DifferenceField, value) != true)) {
                    this.DifferenceField = value;
                    this.RaisePropertyChanged("Difference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HigherAmt {
            get {
                return this.HigherAmtField;
            }
            set {
                if ((object.ReferenceEquals(this.HigherAmtField, value) != true)) {
                    this.HigherAmtField = value;
                    this.RaisePropertyChanged("HigherAmt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewTaxAmt {
            get {
                return this.NewTaxAmtField;
            }
            set {
                if ((object.ReferenceEquals(this.NewTaxAmtField, value) != true)) {
                    this.NewTaxAmtField = value;
                    this.RaisePropertyChanged("NewTaxAmt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OldTaxAmt {
            get {
                return this.OldTaxAmtField;
            }
            set {
                if ((object.ReferenceEquals(this.OldTaxAmtField, value) != true)) {
                    this.OldTaxAmtField = value;
                    this.RaisePropertyChanged("OldTaxAmt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgFirstSegDate {
            get {
                return this.OrgFirstSegDateField;
            }
            set {
                if ((object.ReferenceEquals(this.OrgFirstSegDateField, value) != true)) {
                    this.OrgFirstSegDateField = value;
                    this.RaisePropertyChanged("OrgFirstSegDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgTicketDate {
            get {
                return this.OrgTicketDateField;
            }
            set {
                if ((object.ReferenceEquals(this.OrgTicketDateField, value) != true)) {
                    this.OrgTicketDateField = value;
                    this.RaisePropertyChanged("OrgTicketDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OriginalDiff {
            get {
                return this.OriginalDiffField;
            }
            set {
                if ((object.ReferenceEquals(this.OriginalDiffField, value) != true)) {
                    this.OriginalDiffField = value;
                    this.RaisePropertyChanged("OriginalDiff");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxAmount {
            get {
                return this.TaxAmountField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxAmountField, value) != true)) {
                    this.TaxAmountField = value;
                    this.RaisePropertyChanged("TaxAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxCode {
            get {
                return this.TaxCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxCodeField, value) != true)) {
                    this.TaxCodeField = value;
                    this.RaisePropertyChanged("TaxCode");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChangeFEE", Namespace="http://schemas.datacontract.org/2004/07/ProductLicensing")]
    [System.SerializableAttribute()]
    public partial class ChangeFEE : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AirlineCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AirlinenameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ChangeFeeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DomIntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RFICField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RFISCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string STaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string STaxCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string STaxCollectedAsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServicetaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AirlineCode {
            get {
                return this.AirlineCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.AirlineCodeField, value) != true)) {
                    this.AirlineCodeField = value;
                    this.RaisePropertyChanged("AirlineCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Airlinename {
            get {
                return this.AirlinenameField;
            }
            set {
                if ((object.ReferenceEquals(this.AirlinenameField, value) != true)) {
                    this.AirlinenameField = value;
                    this.RaisePropertyChanged("Airlinename");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChangeFeeType {
            get {
                return this.ChangeFeeTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ChangeFeeTypeField, value) != true)) {
                    this.ChangeFeeTypeField = value;
                    this.RaisePropertyChanged("ChangeFeeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CountryCode {
            get {
                return this.CountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryCodeField, value) != true)) {
                    this.CountryCodeField = value;
                    this.RaisePropertyChanged("CountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DomInt {
            get {
                return this.DomIntField;
            }
            set {
                if ((object.ReferenceEquals(this.DomIntField, value) != true)) {
                    this.DomIntField = value;
                    this.RaisePropertyChanged("DomInt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RFIC {
            get {
                return this.RFICField;
            }
            set {
                if ((object.ReferenceEquals(this.RFICField, value) != true)) {
                    this.RFICField = value;
                    this.RaisePropertyChanged("RFIC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RFISC {
            get {
                return this.RFISCField;
            }
            set {
                if ((object.ReferenceEquals(this.RFISCField, value) != true)) {
                    this.RFISCField = value;
                    this.RaisePropertyChanged("RFISC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STax {
            get {
                return this.STaxField;
            }
            set {
                if ((object.ReferenceEquals(this.STaxField, value) != true)) {
                    this.STaxField = value;
                    this.RaisePropertyChanged("STax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STaxCode {
            get {
                return this.STaxCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.STaxCodeField, value) != true)) {
                    this.STaxCodeField = value;
                    this.RaisePropertyChanged("STaxCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STaxCollectedAs {
            get {
                return this.STaxCollectedAsField;
            }
            set {
                if ((object.ReferenceEquals(this.STaxCollectedAsField, value) != true)) {
                    this.STaxCollectedAsField = value;
                    this.RaisePropertyChanged("STaxCollectedAs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Servicetax {
            get {
                return this.ServicetaxField;
            }
            set {
                if ((object.ReferenceEquals(this.ServicetaxField, value) != true)) {
                    this.ServicetaxField = value;
                    this.RaisePropertyChanged("Servicetax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaxCode {
            get {
                return this.TaxCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxCodeField, value) != true)) {
                    this.TaxCodeField = value;
                    this.RaisePropertyChanged("TaxCode");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
