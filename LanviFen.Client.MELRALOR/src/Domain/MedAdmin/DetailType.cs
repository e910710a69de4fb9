using System.Xml.Serialization;

namespace LanviFen.Client.MELRALOR.Domain.MedAdmin {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public partial class DetailType {
        private string detailCodeField;
        private string locationField;
        private MessageType messageField;
        
        public string DetailCode {
            get {
                return this.detailCodeField;
            }
            set {
                this.detailCodeField = value;
            }
        }
        
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public MessageType Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
}
