using System.Xml.Serialization;
using LanviFen.Client.MELRALOR.Domain.MedAdmin;

namespace LanviFen.Client.MELRALOR.Domain {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SpecificTechnicalCareRequestList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public partial class SpecificTechnicalCareRequestListType {
        private SingleSpecificTechnicalCareRequestType[] singleSpecificTechnicalCareRequestField;
        
        [System.Xml.Serialization.XmlElementAttribute("SingleSpecificTechnicalCareRequest")]
        public SingleSpecificTechnicalCareRequestType[] SingleSpecificTechnicalCareRequest {
            get {
                return this.singleSpecificTechnicalCareRequestField;
            }
            set {
                this.singleSpecificTechnicalCareRequestField = value;
            }
        }
}
}
