using System.Xml.Serialization;

namespace LanviFen.Client.MELRALOR.Domain.MedAdmin {

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtCareReceiverStrictIdType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public partial class CareReceiverStrictIdType {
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
}
