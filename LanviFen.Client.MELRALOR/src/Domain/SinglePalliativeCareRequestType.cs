using System.Xml.Serialization;
using LanviFen.Client.MELRALOR.Domain.MedAdmin;

namespace LanviFen.Client.MELRALOR.Domain {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SinglePalliativeCareRequest", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public partial class SinglePalliativeCareRequestType {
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
}
