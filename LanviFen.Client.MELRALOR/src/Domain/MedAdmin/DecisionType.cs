using System.Xml.Serialization;
using LanviFen.Client.MELRALOR.Domain;

namespace LanviFen.Client.MELRALOR.Domain.MedAdmin {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public partial class DecisionType {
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
