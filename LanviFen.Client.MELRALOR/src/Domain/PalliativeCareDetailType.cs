using System.Xml.Serialization;
using System;
using LanviFen.Client.MELRALOR.Domain.MedAdmin;

namespace LanviFen.Client.MELRALOR.Domain {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("PalliativeCareDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public partial class PalliativeCareDetailType {
        private string nurseReferenceField;
        private string requesterField;
        private System.DateTime periodStartField;
        private PalliativeCareGroupType groupField;
        private string usualDoctorField;
        private PalliativeCareCareProviderType careProviderField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PeriodStart {
            get {
                return this.periodStartField;
            }
            set {
                this.periodStartField = value;
            }
        }
        
        public PalliativeCareGroupType Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        public string UsualDoctor {
            get {
                return this.usualDoctorField;
            }
            set {
                this.usualDoctorField = value;
            }
        }
        
        public PalliativeCareCareProviderType CareProvider {
            get {
                return this.careProviderField;
            }
            set {
                this.careProviderField = value;
            }
        }
    }
}
