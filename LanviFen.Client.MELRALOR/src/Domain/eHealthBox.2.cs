namespace LanviFen.Client.MELRALOR.Domain
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("NurseContractualCareResponseList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class NurseContractualCareResponseListType {
        
        private NurseContractualCareResponseType[] singleNurseContractualCareResponseField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SingleNurseContractualCareResponse")]
        public NurseContractualCareResponseType[] SingleNurseContractualCareResponse {
            get {
                return this.singleNurseContractualCareResponseField;
            }
            set {
                this.singleNurseContractualCareResponseField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SingleNurseContractualCareResponse", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class NurseContractualCareResponseType {
        
        private object[] itemsField;
        
        private NurseContractualCareRequestDetailType nurseContractualCareRequestDetailField;

        private MessageNameType messageNameField;
        
        private string versionField;
        
        private bool duplicateField;
        
        private bool testFlagField;
        
        private string senderReferenceField;
        
        private string receiverReferenceField;
        
        private bool synchronousField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CareReceiverId", typeof(ExtCareReceiverStrictIdType))]
        [System.Xml.Serialization.XmlElementAttribute("MessageFault", typeof(MessageFaultType))]
        [System.Xml.Serialization.XmlElementAttribute("NurseContractualCareResponseDetail", typeof(NurseContractualCareResponseDetailType))]
        [System.Xml.Serialization.XmlElementAttribute("CareReceiverDetail", typeof(ExtCareReceiverDetailType))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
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
    [System.Xml.Serialization.XmlRootAttribute("NurseContractualCareResponseDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class NurseContractualCareResponseDetailType {
        
        private string consultantDoctorField;
        
        private DecisionType decisionField;
        
        private PeriodType treatmentPeriodField;
        
        private bool paliatifPatientField;
        
        private bool paliatifPatientFieldSpecified;
        
        /// <remarks/>
        public string ConsultantDoctor {
            get {
                return this.consultantDoctorField;
            }
            set {
                this.consultantDoctorField = value;
            }
        }
        
        /// <remarks/>
        public DecisionType Decision {
            get {
                return this.decisionField;
            }
            set {
                this.decisionField = value;
            }
        }
        
        /// <remarks/>
        public PeriodType TreatmentPeriod {
            get {
                return this.treatmentPeriodField;
            }
            set {
                this.treatmentPeriodField = value;
            }
        }
        
        /// <remarks/>
        public bool PaliatifPatient {
            get {
                return this.paliatifPatientField;
            }
            set {
                this.paliatifPatientField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("NurseContractualCareUpdateList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class NurseContractualCareUpdateListType {
        
        private SingleNurseContractualCareUpdateType[] singleNurseContractualCareUpdateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SingleNurseContractualCareUpdate")]
        public SingleNurseContractualCareUpdateType[] SingleNurseContractualCareUpdate {
            get {
                return this.singleNurseContractualCareUpdateField;
            }
            set {
                this.singleNurseContractualCareUpdateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SingleNurseContractualCareUpdate", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class SingleNurseContractualCareUpdateType {
        
        private ExtCareReceiverDetailType careReceiverDetailField;
        
        private NurseContractualCareUpdateDetailType nurseContractualCareUpdateDetailField;
        
        private NurseContractualCareDetailType nurseContractualCarePreviousDetailField;
        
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
        public NurseContractualCareUpdateDetailType NurseContractualCareUpdateDetail {
            get {
                return this.nurseContractualCareUpdateDetailField;
            }
            set {
                this.nurseContractualCareUpdateDetailField = value;
            }
        }
        
        /// <remarks/>
        public NurseContractualCareDetailType NurseContractualCarePreviousDetail {
            get {
                return this.nurseContractualCarePreviousDetailField;
            }
            set {
                this.nurseContractualCarePreviousDetailField = value;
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
    [System.Xml.Serialization.XmlRootAttribute("NurseContractualCareUpdateDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class NurseContractualCareUpdateDetailType {
        
        private string consultantDoctorField;
        
        private System.DateTime visitDateField;
        
        private bool visitDateFieldSpecified;
        
        private NurseContractualCareDetailType newValueField;
        
        private bool paliatifPatientField;
        
        private bool paliatifPatientFieldSpecified;
        
        private MessageNatureType typeField;
        
        /// <remarks/>
        public string ConsultantDoctor {
            get {
                return this.consultantDoctorField;
            }
            set {
                this.consultantDoctorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime VisitDate {
            get {
                return this.visitDateField;
            }
            set {
                this.visitDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VisitDateSpecified {
            get {
                return this.visitDateFieldSpecified;
            }
            set {
                this.visitDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public NurseContractualCareDetailType newValue {
            get {
                return this.newValueField;
            }
            set {
                this.newValueField = value;
            }
        }
        
        /// <remarks/>
        public bool PaliatifPatient {
            get {
                return this.paliatifPatientField;
            }
            set {
                this.paliatifPatientField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaliatifPatientSpecified {
            get {
                return this.paliatifPatientFieldSpecified;
            }
            set {
                this.paliatifPatientFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessageNatureType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("PalliativeCareRequestList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    public class PalliativeCareRequestListType {
        
        private SinglePalliativeCareRequestType[] singlePalliativeCareRequestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SinglePalliativeCareRequest")]
        public SinglePalliativeCareRequestType[] SinglePalliativeCareRequest {
            get {
                return this.singlePalliativeCareRequestField;
            }
            set {
                this.singlePalliativeCareRequestField = value;
            }
        }
    }
}
