namespace LanviFen.Client.MELRALOR.DomainOLD {
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SingleNurseContractualCareRequest", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
        
        public ExtCareReceiverStrictIdType CareReceiverId {
            get {
                return this.careReceiverIdField;
            }
            set {
                this.careReceiverIdField = value;
            }
        }
        
        public NurseContractualCareRequestDetailType NurseContractualCareRequestDetail {
            get {
                return this.nurseContractualCareRequestDetailField;
            }
            set {
                this.nurseContractualCareRequestDetailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessageNameType MessageName {
            get {
                return this.messageNameField;
            }
            set {
                this.messageNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Duplicate {
            get {
                return this.duplicateField;
            }
            set {
                this.duplicateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool TestFlag {
            get {
                return this.testFlagField;
            }
            set {
                this.testFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SenderReference {
            get {
                return this.senderReferenceField;
            }
            set {
                this.senderReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReceiverReference {
            get {
                return this.receiverReferenceField;
            }
            set {
                this.receiverReferenceField = value;
            }
        }
        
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
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtCareReceiverStrictIdType))]
    public class CareReceiverStrictIdType {
        
        private string inssField;
        
        private string regNrWithMutField;
        
        private string mutualityField;
        
        public string Inss {
            get {
                return this.inssField;
            }
            set {
                this.inssField = value;
            }
        }
        
        public string RegNrWithMut {
            get {
                return this.regNrWithMutField;
            }
            set {
                this.regNrWithMutField = value;
            }
        }
        
        public string Mutuality {
            get {
                return this.mutualityField;
            }
            set {
                this.mutualityField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ExtCareReceiverStrictIdType : CareReceiverStrictIdType {
        
        private SexType sexField;
        
        public SexType Sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("NurseContractualCareRequestDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class NurseContractualCareRequestDetailType {
        
        private string nurseReferenceField;
        
        private string requesterField;
        
        private NurseContractualCareDetailType contractualCareDetailField;
        
        private RequestTypeType typeField;
        
        public string NurseReference {
            get {
                return this.nurseReferenceField;
            }
            set {
                this.nurseReferenceField = value;
            }
        }
        
        public string Requester {
            get {
                return this.requesterField;
            }
            set {
                this.requesterField = value;
            }
        }
        
        public NurseContractualCareDetailType ContractualCareDetail {
            get {
                return this.contractualCareDetailField;
            }
            set {
                this.contractualCareDetailField = value;
            }
        }
        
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
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NurseContractualCareDetailType {
        
        private string decisionReferenceField;
        
        private bool referenceProviderModificationField;
        
        private ContractualTypeType contractualTypeField;
        
        private PeriodLengthType treatmentPeriodField;
        
        private string careDaysByWeekField;
        
        private string visitByDayField;
        
        private ToiletsType toiletsField;
        
        private KatzType katzField;
        
        private CarePlaceType carePlaceField;

        public NurseContractualCareDetailType() {
            this.referenceProviderModificationField = false;
        }
        
        public string DecisionReference {
            get {
                return this.decisionReferenceField;
            }
            set {
                this.decisionReferenceField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReferenceProviderModification {
            get {
                return this.referenceProviderModificationField;
            }
            set {
                this.referenceProviderModificationField = value;
            }
        }
        
        public ContractualTypeType ContractualType {
            get {
                return this.contractualTypeField;
            }
            set {
                this.contractualTypeField = value;
            }
        }
        
        public PeriodLengthType TreatmentPeriod {
            get {
                return this.treatmentPeriodField;
            }
            set {
                this.treatmentPeriodField = value;
            }
        }
        
        public string CareDaysByWeek {
            get {
                return this.careDaysByWeekField;
            }
            set {
                this.careDaysByWeekField = value;
            }
        }
        
        public string VisitByDay {
            get {
                return this.visitByDayField;
            }
            set {
                this.visitByDayField = value;
            }
        }
        
        public ToiletsType Toilets {
            get {
                return this.toiletsField;
            }
            set {
                this.toiletsField = value;
            }
        }
        
        public KatzType Katz {
            get {
                return this.katzField;
            }
            set {
                this.katzField = value;
            }
        }
        
        public CarePlaceType CarePlace {
            get {
                return this.carePlaceField;
            }
            set {
                this.carePlaceField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PeriodLengthType {
        
        private System.DateTime periodStartField;
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PeriodStart {
            get {
                return this.periodStartField;
            }
            set {
                this.periodStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PeriodEnd", typeof(System.DateTime), DataType="date")]
        [System.Xml.Serialization.XmlElementAttribute("PeriodLength", typeof(PeriodLengthTypePeriodLength))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PeriodLengthTypePeriodLength {
        
        private PeriodLengthTypeType typeField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PeriodLengthTypeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ToiletsType {
        
        private ToiletsFrequencyType frequencyField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ToiletsFrequencyType Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class KatzType {
        
        private string katzScoreField;
        
        private bool continenceDetailsField;
        
        private DementiaType dementiaField;
        
        private string prescripterField;

        public KatzType() {
            this.continenceDetailsField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string KatzScore {
            get {
                return this.katzScoreField;
            }
            set {
                this.katzScoreField = value;
            }
        }
        
        public bool ContinenceDetails {
            get {
                return this.continenceDetailsField;
            }
            set {
                this.continenceDetailsField = value;
            }
        }
        
        public DementiaType Dementia {
            get {
                return this.dementiaField;
            }
            set {
                this.dementiaField = value;
            }
        }
        
        public string Prescripter {
            get {
                return this.prescripterField;
            }
            set {
                this.prescripterField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DementiaType {
        
        private string doctorField;
        
        private DementiaTypeType typeField;
        
        public string Doctor {
            get {
                return this.doctorField;
            }
            set {
                this.doctorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DementiaTypeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CarePlaceType {
        
        private string carePlaceNameField;
        
        private string carePlaceAdressField;
        
        private string carePlacePostalCodeField;
        
        public string CarePlaceName {
            get {
                return this.carePlaceNameField;
            }
            set {
                this.carePlaceNameField = value;
            }
        }
        
        public string CarePlaceAdress {
            get {
                return this.carePlaceAdressField;
            }
            set {
                this.carePlaceAdressField = value;
            }
        }
        
        public string CarePlacePostalCode {
            get {
                return this.carePlacePostalCodeField;
            }
            set {
                this.carePlacePostalCodeField = value;
            }
        }
    }
}
