namespace LanviFen.Client.MELRALOR.DomainOLD {
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SinglePalliativeCareRequest", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SinglePalliativeCareRequestType {
        
        private ExtCareReceiverStrictIdType careReceiverIdField;
        
        private PalliativeCareDetailType palliativeCareDetailField;
        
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
        
        public PalliativeCareDetailType PalliativeCareDetail {
            get {
                return this.palliativeCareDetailField;
            }
            set {
                this.palliativeCareDetailField = value;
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
    [System.Xml.Serialization.XmlRootAttribute("PalliativeCareDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PalliativeCareDetailType {
        
        private string nurseReferenceField;
        
        private string requesterField;
        
        private System.DateTime periodStartField;
        
        private PalliativeCareGroupType groupField;
        
        private string usualDoctorField;
        
        private PalliativeCareCareProviderType careProviderField;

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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PeriodStart {
            get {
                return this.periodStartField;
            }
            set {
                this.periodStartField = value;
            }
        }
        
        public PalliativeCareGroupType Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        public string UsualDoctor {
            get {
                return this.usualDoctorField;
            }
            set {
                this.usualDoctorField = value;
            }
        }
        
        public PalliativeCareCareProviderType CareProvider {
            get {
                return this.careProviderField;
            }
            set {
                this.careProviderField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PalliativeCareGroupType {
        
        private string responsibleField;
        
        private string thirdPartyPayerField;
        
        public string Responsible {
            get {
                return this.responsibleField;
            }
            set {
                this.responsibleField = value;
            }
        }
        
        public string ThirdPartyPayer {
            get {
                return this.thirdPartyPayerField;
            }
            set {
                this.thirdPartyPayerField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PalliativeCareCareProviderType {
        
        private string nurseField;
        
        private string multidisciplinaryTeamField;
        
        public string Nurse {
            get {
                return this.nurseField;
            }
            set {
                this.nurseField = value;
            }
        }
        
        public string MultidisciplinaryTeam {
            get {
                return this.multidisciplinaryTeamField;
            }
            set {
                this.multidisciplinaryTeamField = value;
            }
        }
    }
}
