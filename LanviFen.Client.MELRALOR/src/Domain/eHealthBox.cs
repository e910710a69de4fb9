namespace LanviFen.Client.MELRALOR.Domain
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SingleInsurabilityResponse", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class SingleInsurabilityResponseType {
        
        private ExtCareReceiverDetailType careReceiverDetailField;
        
        private CareReceiverIdType careReceiverIdField;
        
        private InsurabilityResponseDetailType insurabilityResponseDetailField;
        
        private MessageFaultType messageFaultField;
        
        private InsurabilityRequestDetailType insurabilityRequestDetailField;
        
        private MessageNameType messageNameField;
        
        private string versionField;
        
        private bool duplicateField;
        
        private bool testFlagField;
        
        private string senderReferenceField;
        
        private string receiverReferenceField;
        
        private bool synchronousField;
        
        /// <remarks/>
        public ExtCareReceiverDetailType CareReceiverDetail {
            get {
                return this.careReceiverDetailField;
            }
            set {
                this.careReceiverDetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CareReceiverDetailSpecified {
            get {
                return (this.careReceiverDetailField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        public CareReceiverIdType CareReceiverId {
            get {
                return this.careReceiverIdField;
            }
            set {
                this.careReceiverIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CareReceiverIdSpecified {
            get {
                return (this.careReceiverIdField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        public InsurabilityResponseDetailType InsurabilityResponseDetail {
            get {
                return this.insurabilityResponseDetailField;
            }
            set {
                this.insurabilityResponseDetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsurabilityResponseDetailSpecified {
            get {
                return (this.insurabilityResponseDetailField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        public MessageFaultType MessageFault {
            get {
                return this.messageFaultField;
            }
            set {
                this.messageFaultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MessageFaultSpecified {
            get {
                return (this.messageFaultField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        public InsurabilityRequestDetailType InsurabilityRequestDetail {
            get {
                return this.insurabilityRequestDetailField;
            }
            set {
                this.insurabilityRequestDetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsurabilityRequestDetailSpecified {
            get {
                return (this.insurabilityRequestDetailField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessageNameType MessageName {
            get {
                return this.messageNameField;
            }
            set {
                this.messageNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Duplicate {
            get {
                return this.duplicateField;
            }
            set {
                this.duplicateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool TestFlag {
            get {
                return this.testFlagField;
            }
            set {
                this.testFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SenderReference {
            get {
                return this.senderReferenceField;
            }
            set {
                this.senderReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReceiverReference {
            get {
                return this.receiverReferenceField;
            }
            set {
                this.receiverReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Synchronous {
            get {
                return this.synchronousField;
            }
            set {
                this.synchronousField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("InsurabilityResponseDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class InsurabilityResponseDetailType {
        
        private GeneralSituationType generalSituationField;
        
        private PaymentType paymentField;
        
        private HospitalizedType hospitalizedField;
        
        private MedicalHouseType medicalHouseField;
        
        private InsurabilityListType insurabilityListField;
        
        /// <remarks/>
        public GeneralSituationType GeneralSituation {
            get {
                return this.generalSituationField;
            }
            set {
                this.generalSituationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeneralSituationSpecified {
            get {
                return (this.generalSituationField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        public PaymentType Payment {
            get {
                return this.paymentField;
            }
            set {
                this.paymentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentSpecified {
            get {
                return (this.paymentField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        public HospitalizedType Hospitalized {
            get {
                return this.hospitalizedField;
            }
            set {
                this.hospitalizedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HospitalizedSpecified {
            get {
                return (this.hospitalizedField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        public MedicalHouseType MedicalHouse {
            get {
                return this.medicalHouseField;
            }
            set {
                this.medicalHouseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MedicalHouseSpecified {
            get {
                return (this.medicalHouseField != null);
            }
            set {
            }
        }
        
        /// <remarks/>
        public InsurabilityListType InsurabilityList {
            get {
                return this.insurabilityListField;
            }
            set {
                this.insurabilityListField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("GeneralSituation", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class GeneralSituationType {
        
        private TransferType[] transferField;
        
        private EventType eventField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Transfer")]
        public TransferType[] Transfer {
            get {
                return this.transferField;
            }
            set {
                this.transferField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EventType Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("Transfer", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class TransferType {
        
        private InsuranceOrgType insuranceOrgField;
        
        private bool insuranceOrgFieldSpecified;
        
        private System.DateTime transferDateField;
        
        private TransferDirectionType directionField;
        
        /// <remarks/>
        public InsuranceOrgType InsuranceOrg {
            get {
                return this.insuranceOrgField;
            }
            set {
                this.insuranceOrgField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsuranceOrgSpecified {
            get {
                return this.insuranceOrgFieldSpecified;
            }
            set {
                this.insuranceOrgFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime TransferDate {
            get {
                return this.transferDateField;
            }
            set {
                this.transferDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TransferDirectionType Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("Payment", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class PaymentType {
        
        private bool paymentByIoField;
        
        private string[] maxInvoicedField;
        
        private bool specialSocialCategoryField;
        
        private bool specialSocialCategoryFieldSpecified;
        
        /// <remarks/>
        public bool PaymentByIo {
            get {
                return this.paymentByIoField;
            }
            set {
                this.paymentByIoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MaxInvoiced", DataType="gYear")]
        public string[] MaxInvoiced {
            get {
                return this.maxInvoicedField;
            }
            set {
                this.maxInvoicedField = value;
            }
        }
        
        /// <remarks/>
        public bool SpecialSocialCategory {
            get {
                return this.specialSocialCategoryField;
            }
            set {
                this.specialSocialCategoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpecialSocialCategorySpecified {
            get {
                return this.specialSocialCategoryFieldSpecified;
            }
            set {
                this.specialSocialCategoryFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("Hospitalized", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class HospitalizedType {
        
        private string hospitalField;
        
        private System.DateTime admissionDateField;
        
        private bool admissionDateFieldSpecified;
        
        private string admissionServiceField;
        
        /// <remarks/>
        public string Hospital {
            get {
                return this.hospitalField;
            }
            set {
                this.hospitalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime AdmissionDate {
            get {
                return this.admissionDateField;
            }
            set {
                this.admissionDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdmissionDateSpecified {
            get {
                return this.admissionDateFieldSpecified;
            }
            set {
                this.admissionDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string AdmissionService {
            get {
                return this.admissionServiceField;
            }
            set {
                this.admissionServiceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("InsurabilityList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class InsurabilityListType {
        
        private InsurabilityItemType[] insurabilityItemField;
        
        private bool truncatedField;
        
        private bool truncatedFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InsurabilityItem")]
        public InsurabilityItemType[] InsurabilityItem {
            get {
                return this.insurabilityItemField;
            }
            set {
                this.insurabilityItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Truncated {
            get {
                return this.truncatedField;
            }
            set {
                this.truncatedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TruncatedSpecified {
            get {
                return this.truncatedFieldSpecified;
            }
            set {
                this.truncatedFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("InsurabilityItem", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class InsurabilityItemType {
        
        private string regNrWithMutField;
        
        private string mutualityField;
        
        private PeriodType periodField;
        
        private string cT1Field;
        
        private string cT2Field;
        
        private string paymentApprovalField;
        
        private System.DateTime insurabilityDateField;
        
        /// <remarks/>
        public string RegNrWithMut {
            get {
                return this.regNrWithMutField;
            }
            set {
                this.regNrWithMutField = value;
            }
        }
        
        /// <remarks/>
        public string Mutuality {
            get {
                return this.mutualityField;
            }
            set {
                this.mutualityField = value;
            }
        }
        
        /// <remarks/>
        public PeriodType Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
            }
        }
        
        /// <remarks/>
        public string CT1 {
            get {
                return this.cT1Field;
            }
            set {
                this.cT1Field = value;
            }
        }
        
        /// <remarks/>
        public string CT2 {
            get {
                return this.cT2Field;
            }
            set {
                this.cT2Field = value;
            }
        }
        
        /// <remarks/>
        public string PaymentApproval {
            get {
                return this.paymentApprovalField;
            }
            set {
                this.paymentApprovalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime InsurabilityDate {
            get {
                return this.insurabilityDateField;
            }
            set {
                this.insurabilityDateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("NurseContractualCareRequestList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class NurseContractualCareRequestListType {
        
        private SingleNurseContractualCareRequestType[] singleNurseContractualCareRequestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SingleNurseContractualCareRequest")]
        public SingleNurseContractualCareRequestType[] SingleNurseContractualCareRequest {
            get {
                return this.singleNurseContractualCareRequestField;
            }
            set {
                this.singleNurseContractualCareRequestField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SingleNurseContractualCareRequest", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class SingleNurseContractualCareRequestType {
        
        private ExtCareReceiverStrictIdType careReceiverIdField;
        
        private NurseContractualCareRequestDetailType nurseContractualCareRequestDetailField;
        
        private MessageNameType messageNameField;
        
        private string versionField;
        
        private bool duplicateField;
        
        private bool testFlagField;
        
        private string senderReferenceField;
        
        private string receiverReferenceField;
        
        private bool synchronousField;
        
        /// <remarks/>
        public ExtCareReceiverStrictIdType CareReceiverId {
            get {
                return this.careReceiverIdField;
            }
            set {
                this.careReceiverIdField = value;
            }
        }
        
        /// <remarks/>
        public NurseContractualCareRequestDetailType NurseContractualCareRequestDetail {
            get {
                return this.nurseContractualCareRequestDetailField;
            }
            set {
                this.nurseContractualCareRequestDetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessageNameType MessageName {
            get {
                return this.messageNameField;
            }
            set {
                this.messageNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Duplicate {
            get {
                return this.duplicateField;
            }
            set {
                this.duplicateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool TestFlag {
            get {
                return this.testFlagField;
            }
            set {
                this.testFlagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SenderReference {
            get {
                return this.senderReferenceField;
            }
            set {
                this.senderReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReceiverReference {
            get {
                return this.receiverReferenceField;
            }
            set {
                this.receiverReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Synchronous {
            get {
                return this.synchronousField;
            }
            set {
                this.synchronousField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("NurseContractualCareRequestDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class NurseContractualCareRequestDetailType {
        
        private string nurseReferenceField;
        
        private string requesterField;
        
        private NurseContractualCareDetailType contractualCareDetailField;
        
        private RequestTypeType typeField;
        
        /// <remarks/>
        public string NurseReference {
            get {
                return this.nurseReferenceField;
            }
            set {
                this.nurseReferenceField = value;
            }
        }
        
        /// <remarks/>
        public string Requester {
            get {
                return this.requesterField;
            }
            set {
                this.requesterField = value;
            }
        }
        
        /// <remarks/>
        public NurseContractualCareDetailType ContractualCareDetail {
            get {
                return this.contractualCareDetailField;
            }
            set {
                this.contractualCareDetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RequestTypeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
