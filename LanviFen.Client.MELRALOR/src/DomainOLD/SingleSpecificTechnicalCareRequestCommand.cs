namespace LanviFen.Client.MELRALOR.DomainOLD {
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SingleSpecificTechnicalCareRequest", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SingleSpecificTechnicalCareRequestType {
        
        private ExtCareReceiverStrictIdType careReceiverIdField;
        
        private SpecificTechnicalCareDetailType specificTechnicalCareDetailField;
        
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
        
        public SpecificTechnicalCareDetailType SpecificTechnicalCareDetail {
            get {
                return this.specificTechnicalCareDetailField;
            }
            set {
                this.specificTechnicalCareDetailField = value;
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
    [System.Xml.Serialization.XmlRootAttribute("SpecificTechnicalCareDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SpecificTechnicalCareDetailType {
        
        private string nurseReferenceField;
        
        private string requesterField;
        
        private string decisionReferenceField;
        
        private PeriodType treatmentPeriodField;
        
        private SpecificTechnicalCareTreatmentType treatmentField;
        
        private string prescriberField;
        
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
        
        public string DecisionReference {
            get {
                return this.decisionReferenceField;
            }
            set {
                this.decisionReferenceField = value;
            }
        }
        
        public PeriodType TreatmentPeriod {
            get {
                return this.treatmentPeriodField;
            }
            set {
                this.treatmentPeriodField = value;
            }
        }
        
        public SpecificTechnicalCareTreatmentType Treatment {
            get {
                return this.treatmentField;
            }
            set {
                this.treatmentField = value;
            }
        }
        
        public string Prescriber {
            get {
                return this.prescriberField;
            }
            set {
                this.prescriberField = value;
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
    public class SpecificTechnicalCareTreatmentType {
        
        private string reasonField;
        
        private string frequencyField;
        
        private string productField;
        
        private SpecificTechnicalCareTypeType typeField;
        
        public string Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        public string Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        public string Product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SpecificTechnicalCareTypeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
