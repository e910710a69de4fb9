using System.Xml.Serialization;
using LanviFen.Client.MELRALOR.Domain.MedAdmin;

namespace LanviFen.Client.MELRALOR.Domain {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("SpecificTechnicalCareDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public partial class SpecificTechnicalCareDetailType {
        private string nurseReferenceField;
        private string requesterField;
        private string decisionReferenceField;
        private PeriodType treatmentPeriodField;
        private SpecificTechnicalCareTreatmentType treatmentField;
        private string prescriberField;
        private RequestTypeType typeField;
        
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
        
        public string DecisionReference {
            get {
                return this.decisionReferenceField;
            }
            set {
                this.decisionReferenceField = value;
            }
        }
        
        public PeriodType TreatmentPeriod {
            get {
                return this.treatmentPeriodField;
            }
            set {
                this.treatmentPeriodField = value;
            }
        }
        
        public SpecificTechnicalCareTreatmentType Treatment {
            get {
                return this.treatmentField;
            }
            set {
                this.treatmentField = value;
            }
        }
        
        public string Prescriber {
            get {
                return this.prescriberField;
            }
            set {
                this.prescriberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RequestTypeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
}
}
