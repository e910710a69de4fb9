using System.Xml.Serialization;
using LanviFen.Client.MELRALOR.Domain;

namespace LanviFen.Client.MELRALOR.Domain.MedAdmin {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public partial class ExtCareReceiverStrictIdType : CareReceiverStrictIdType {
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
}
