using System.Xml.Serialization;
using LanviFen.Client.MELRALOR.Domain;

namespace LanviFen.Client.MELRALOR.Domain.MedAdmin {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("MedAdminRequestList", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public partial class MedAdminRequestListType {
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("SingleNurseContractualCareRequest", typeof(SingleNurseContractualCareRequestType))]
        [System.Xml.Serialization.XmlElementAttribute("SinglePalliativeCareRequest", typeof(SinglePalliativeCareRequestType))]
        [System.Xml.Serialization.XmlElementAttribute("SingleSpecificTechnicalCareRequest", typeof(SingleSpecificTechnicalCareRequestType))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
