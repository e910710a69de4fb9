using System.Xml.Serialization;
using System;
using LanviFen.Client.MELRALOR.Domain;

namespace LanviFen.Client.MELRALOR.Domain.MedAdmin {

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtCareReceiverDetailType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public partial class CareReceiverDetailType {
        private string inssField;
        private string firstNameField;
        private string lastNameField;
        private System.DateTime birthdayField;
        private bool birthdayFieldSpecified;
        private System.DateTime deceasedField;
        private bool deceasedFieldSpecified;
        private SexType sexField;
        private bool sexFieldSpecified;
        
        public string Inss {
            get {
                return this.inssField;
            }
            set {
                this.inssField = value;
            }
        }
        
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Birthday {
            get {
                return this.birthdayField;
            }
            set {
                this.birthdayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BirthdaySpecified {
            get {
                return this.birthdayFieldSpecified;
            }
            set {
                this.birthdayFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Deceased {
            get {
                return this.deceasedField;
            }
            set {
                this.deceasedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeceasedSpecified {
            get {
                return this.deceasedFieldSpecified;
            }
            set {
                this.deceasedFieldSpecified = value;
            }
        }
        
        public SexType Sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SexSpecified {
            get {
                return this.sexFieldSpecified;
            }
            set {
                this.sexFieldSpecified = value;
            }
        }
    }
}
