using System.Xml.Serialization;
using System;
using LanviFen.Client.MELRALOR.Domain.MedAdmin;

namespace LanviFen.Client.MELRALOR.Domain {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Xml.Serialization.XmlRootAttribute("PalliativeCareResponseDetail", Namespace="urn:be:cin:lanvifen:1.0:carenet:types", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public partial class PalliativeCareResponseDetailType {
        private string consultantDoctorField;
        private DecisionType decisionField;
        private System.DateTime invoiceStartDateField;
        private bool invoiceStartDateFieldSpecified;
        
        public string ConsultantDoctor {
            get {
                return this.consultantDoctorField;
            }
            set {
                this.consultantDoctorField = value;
            }
        }
        
        public DecisionType Decision {
            get {
                return this.decisionField;
            }
            set {
                this.decisionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime InvoiceStartDate {
            get {
                return this.invoiceStartDateField;
            }
            set {
                this.invoiceStartDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InvoiceStartDateSpecified {
            get {
                return this.invoiceStartDateFieldSpecified;
            }
            set {
                this.invoiceStartDateFieldSpecified = value;
            }
        }
    }
}
