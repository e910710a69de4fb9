using System.Xml.Serialization;

namespace LanviFen.Client.MELRALOR.Domain {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public partial class InsurabilityRequestDetailType {
        private PeriodType periodField;
        private InsurabilityContactTypeType insurabilityContactTypeField;
        private InsurabilityRequestTypeType insurabilityRequestTypeField;
        private string insurabilityReferenceField;
        
        public PeriodType Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
            }
        }
        
        public InsurabilityContactTypeType InsurabilityContactType {
            get {
                return this.insurabilityContactTypeField;
            }
            set {
                this.insurabilityContactTypeField = value;
            }
        }
        
        public InsurabilityRequestTypeType InsurabilityRequestType {
            get {
                return this.insurabilityRequestTypeField;
            }
            set {
                this.insurabilityRequestTypeField = value;
            }
        }
        
        public string InsurabilityReference {
            get {
                return this.insurabilityReferenceField;
            }
            set {
                this.insurabilityReferenceField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public enum InsurabilityContactTypeType {
        
        [System.Xml.Serialization.XmlEnumAttribute("hospitalized_for_day")]
        hospitalized_for_day,
        
        [System.Xml.Serialization.XmlEnumAttribute("ambulatory_care")]
        ambulatory_care,
        
        [System.Xml.Serialization.XmlEnumAttribute("hospitalized_elsewhere")]
        hospitalized_elsewhere,
        
        other,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public enum InsurabilityRequestTypeType {
        
        invoicing,
        
        information,
    }
}
