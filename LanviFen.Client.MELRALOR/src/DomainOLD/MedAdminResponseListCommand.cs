namespace LanviFen.Client.MELRALOR.DomainOLD {
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("MedAdminResponseList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MedAdminResponseListType {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("SingleNurseContractualCareResponse", typeof(SingleNurseContractualCareResponseType))]
        [System.Xml.Serialization.XmlElementAttribute("SingleNurseContractualCareUpdate", typeof(SingleNurseContractualCareUpdateType))]
        [System.Xml.Serialization.XmlElementAttribute("SinglePalliativeCareResponse", typeof(SinglePalliativeCareResponseType))]
        [System.Xml.Serialization.XmlElementAttribute("SingleSpecificTechnicalCareResponse", typeof(SingleSpecificTechnicalCareResponseType))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SingleNurseContractualCareResponse", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SingleNurseContractualCareResponseType {
        
        private object[] itemsField;
        
        private NurseContractualCareRequestDetailType nurseContractualCareRequestDetailField;
        
        private MessageNameType messageNameField;
        
        private string versionField;
        
        private bool duplicateField;
        
        private bool testFlagField;
        
        private string senderReferenceField;
        
        private string receiverReferenceField;
        
        private bool synchronousField;
        
        [System.Xml.Serialization.XmlElementAttribute("CareReceiverDetail", typeof(ExtCareReceiverDetailType))]
        [System.Xml.Serialization.XmlElementAttribute("CareReceiverId", typeof(ExtCareReceiverStrictIdType))]
        [System.Xml.Serialization.XmlElementAttribute("MessageFault", typeof(MessageFaultType))]
        [System.Xml.Serialization.XmlElementAttribute("NurseContractualCareResponseDetail", typeof(NurseContractualCareResponseDetailType))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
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
    [System.Xml.Serialization.XmlRootAttribute("NurseContractualCareResponseDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NurseContractualCareResponseDetailType {
        
        private string consultantDoctorField;
        
        private DecisionType decisionField;
        
        private PeriodType treatmentPeriodField;
        
        private bool paliatifPatientField;
        
        private bool paliatifPatientFieldSpecified;
        
        public string ConsultantDoctor {
            get {
                return this.consultantDoctorField;
            }
            set {
                this.consultantDoctorField = value;
            }
        }
        
        public DecisionType Decision {
            get {
                return this.decisionField;
            }
            set {
                this.decisionField = value;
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
        
        public bool PaliatifPatient {
            get {
                return this.paliatifPatientField;
            }
            set {
                this.paliatifPatientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaliatifPatientSpecified {
            get {
                return this.paliatifPatientFieldSpecified;
            }
            set {
                this.paliatifPatientFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DecisionType {
        
        private string referenceField;
        
        private string reasonField;
        
        private string justificationField;
        
        private DecisionResultType resultField;
        
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        public string Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        public string Justification {
            get {
                return this.justificationField;
            }
            set {
                this.justificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DecisionResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
