using System.Xml.Serialization;

namespace LanviFen.Client.MELRALOR.Domain {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("InsurabilityRequestList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public partial class InsurabilityRequestListType {
        private SingleInsurabilityRequestType[] singleInsurabilityRequestField;
        
        [System.Xml.Serialization.XmlElementAttribute("SingleInsurabilityRequest")]
        public SingleInsurabilityRequestType[] SingleInsurabilityRequest {
            get {
                return this.singleInsurabilityRequestField;
            }
            set {
                this.singleInsurabilityRequestField = value;
            }
        }
    }
}
