using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Web.Services3;
using System.Web.Services;
namespace LanviFen.Client.MELRALOR.Proxy.Async
{

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CareProviderAsyncPortBinding", Namespace="urn:be:cin:lanvifen:1.0:async")]
    public class LanviFenCareProviderAsyncService : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        /// <remarks/>
        public LanviFenCareProviderAsyncService() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:be:cin:lanvifen:1.0:async:echo", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("EchoResponse", Namespace="urn:be:cin:lanvifen:1.0:async:types")]
        public string Echo([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:be:cin:lanvifen:1.0:async:types")] string EchoRequest) {
            object[] results = this.Invoke("Echo", new object[] {
                        EchoRequest});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:be:cin:lanvifen:1.0:async:postFile", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("PostFileResponse", Namespace="urn:be:cin:lanvifen:1.0:async:types")]
        public PostFileResultType PostFile([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:be:cin:lanvifen:1.0:async:types")] PostFileRequestType PostFileRequest) {
            object[] results = this.Invoke("PostFile", new object[] {
                        PostFileRequest});
            return ((PostFileResultType)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:be:cin:lanvifen:1.0:async:queryDownloadable", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlArrayAttribute("QueryDownloadableResponse", Namespace="urn:be:cin:lanvifen:1.0:async:types")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("Audit", IsNullable=false)]
        public AuditType[] QueryDownloadable([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:be:cin:lanvifen:1.0:async:types")] QueryDownloadableRequestType QueryDownloadableRequest) {
            object[] results = this.Invoke("QueryDownloadable", new object[] {
                        QueryDownloadableRequest});
            return ((AuditType[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:be:cin:lanvifen:1.0:async:getStatus", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetStatusResponse", Namespace="urn:be:cin:lanvifen:1.0:async:types")]
        public GetStatusResultType GetStatus([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:be:cin:lanvifen:1.0:async:types")] GetStatusRequestType GetStatusRequest) {
            object[] results = this.Invoke("GetStatus", new object[] {
                        GetStatusRequest});
            return ((GetStatusResultType)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:be:cin:lanvifen:1.0:async:download", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DownloadResponse", Namespace="urn:be:cin:lanvifen:1.0:async:types")]
        public DownloadResultType Download([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:be:cin:lanvifen:1.0:async:types")] DownloadRequestType DownloadRequest) {
            object[] results = this.Invoke("Download", new object[] {
                        DownloadRequest});
            return ((DownloadResultType)(results[0]));
        }
    }

    /// <remarks/>
    [XmlInclude(typeof(Inline))]
    [XmlInclude(typeof(Wrapped))]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class DetailFileType {
        
        private string valueField;
        
        private System.Xml.XmlElement anyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }

    /// <remarks/>
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    public class Inline : DetailFileType {
    }

    /// <remarks/>
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class Wrapped : DetailFileType {
        
        private string contentTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/2005/05/xmlmime")]
        public string contentType {
            get {
                return this.contentTypeField;
            }
            set {
                this.contentTypeField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class CareProviderDocumentType {
        
        private MsgTypeType msgTypeField;
        
        private string msgTypeVersionField;
        
        private DetailFileTypeType detailFileTypeField;
        
        private SenderType senderField;
        
        private string receiverField;
        
        private string preferredLanguageField;
        
        private System.DateTime messageCreationDateTimeField;
        
        private bool testFlagField;
        
        private int detailRecordCountField;
        
        private bool detailRecordCountSpecifiedField;
        
        private SignatureType signatureField;
        
        private DetailFileType detailFileField;
        
        /// <remarks/>
        public MsgTypeType MsgType {
            get {
                return this.msgTypeField;
            }
            set {
                this.msgTypeField = value;
            }
        }
        
        /// <remarks/>
        public string MsgTypeVersion {
            get {
                return this.msgTypeVersionField;
            }
            set {
                this.msgTypeVersionField = value;
            }
        }
        
        /// <remarks/>
        public DetailFileTypeType DetailFileType {
            get {
                return this.detailFileTypeField;
            }
            set {
                this.detailFileTypeField = value;
            }
        }
        
        /// <remarks/>
        public SenderType Sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        /// <remarks/>
        public string Receiver {
            get {
                return this.receiverField;
            }
            set {
                this.receiverField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="language")]
        public string PreferredLanguage {
            get {
                return this.preferredLanguageField;
            }
            set {
                this.preferredLanguageField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime MessageCreationDateTime {
            get {
                return this.messageCreationDateTimeField;
            }
            set {
                this.messageCreationDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public bool TestFlag {
            get {
                return this.testFlagField;
            }
            set {
                this.testFlagField = value;
            }
        }
        
        /// <remarks/>
        public int DetailRecordCount {
            get {
                return this.detailRecordCountField;
            }
            set {
                this.detailRecordCountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailRecordCountSpecified {
            get {
                return this.detailRecordCountSpecifiedField;
            }
            set {
                this.detailRecordCountSpecifiedField = value;
            }
        }
        
        /// <remarks/>
        public SignatureType Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
        
        /// <remarks/>
        public DetailFileType DetailFile {
            get {
                return this.detailFileField;
            }
            set {
                this.detailFileField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [Serializable()]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    public enum MsgTypeType {
        
        /// <remarks/>
        INS_REQ,
        
        /// <remarks/>
        INS_RES,
        
        /// <remarks/>
        M4A_REQ,
        
        /// <remarks/>
        M4A_RES,
        
        /// <remarks/>
        FAC_REQ,
        
        /// <remarks/>
        FAC_RES,
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [Serializable()]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    public enum DetailFileTypeType {
        
        /// <remarks/>
        XML_SINGLE,
        
        /// <remarks/>
        XML_MULTIPLE,
        
        /// <remarks/>
        FLAT_SINGLE,
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class SenderType {
        
        private string nihiiField;
        
        private IdentifierType organisationField;
        
        private IdentifierType mandateField;
        
        /// <remarks/>
        public string Nihii {
            get {
                return this.nihiiField;
            }
            set {
                this.nihiiField = value;
            }
        }
        
        /// <remarks/>
        public IdentifierType Organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
        
        /// <remarks/>
        public IdentifierType Mandate {
            get {
                return this.mandateField;
            }
            set {
                this.mandateField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class IdentifierType {
        
        private string idField;
        
        private TypeType typeField;
        
        private string subtypeField;
        
        /// <remarks/>
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public TypeType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string Subtype {
            get {
                return this.subtypeField;
            }
            set {
                this.subtypeField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [Serializable()]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    public enum TypeType {
        
        /// <remarks/>
        NIHII,
        
        /// <remarks/>
        SSIN,
        
        /// <remarks/>
        CBE,
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class SignatureType {
        
        private byte[] signatureValueField;
        
        private KeyInfoType keyInfoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] SignatureValue {
            get {
                return this.signatureValueField;
            }
            set {
                this.signatureValueField = value;
            }
        }
        
        /// <remarks/>
        public KeyInfoType KeyInfo {
            get {
                return this.keyInfoField;
            }
            set {
                this.keyInfoField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class KeyInfoType {
        
        private X509DataType x509DataField;
        
        /// <remarks/>
        public X509DataType X509Data {
            get {
                return this.x509DataField;
            }
            set {
                this.x509DataField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class X509DataType {
        
        private byte[] x509CertificateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] X509Certificate {
            get {
                return this.x509CertificateField;
            }
            set {
                this.x509CertificateField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class StringLangType {
        
        private string langField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class PostFileRequestType {
        
        private CareProviderDocumentType careProviderDocumentField;
        
        /// <remarks/>
        public CareProviderDocumentType CareProviderDocument {
            get {
                return this.careProviderDocumentField;
            }
            set {
                this.careProviderDocumentField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class PostFileResultType {
        
        private string auditNumberField;
        
        /// <remarks/>
        public string AuditNumber {
            get {
                return this.auditNumberField;
            }
            set {
                this.auditNumberField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class QueryDownloadableRequestType {
        
        private SenderType senderField;
        
        private FlowTypeType flowTypeField;
        
        private bool flowTypeSpecifiedField;
        
        /// <remarks/>
        public SenderType Sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        /// <remarks/>
        public FlowTypeType FlowType {
            get {
                return this.flowTypeField;
            }
            set {
                this.flowTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowTypeSpecified {
            get {
                return this.flowTypeSpecifiedField;
            }
            set {
                this.flowTypeSpecifiedField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [Serializable()]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    public enum FlowTypeType {
        
        /// <remarks/>
        ALL,
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class AuditType {
        
        private string auditNumberField;
        
        private FileType[] fileInfoField;
        
        /// <remarks/>
        public string AuditNumber {
            get {
                return this.auditNumberField;
            }
            set {
                this.auditNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FileInfo")]
        public FileType[] FileInfo {
            get {
                return this.fileInfoField;
            }
            set {
                this.fileInfoField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class FileType {
        
        private string fileNameField;
        
        private MsgTypeType msgTypeField;
        
        /// <remarks/>
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public MsgTypeType MsgType {
            get {
                return this.msgTypeField;
            }
            set {
                this.msgTypeField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class GetStatusRequestType {
        
        private SenderType senderField;
        
        private string auditNumberField;
        
        /// <remarks/>
        public SenderType Sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        /// <remarks/>
        public string AuditNumber {
            get {
                return this.auditNumberField;
            }
            set {
                this.auditNumberField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class GetStatusResultType {
        
        private PostStatusType postStatusField;
        
        private StringLangType detailsField;
        
        /// <remarks/>
        public PostStatusType PostStatus {
            get {
                return this.postStatusField;
            }
            set {
                this.postStatusField = value;
            }
        }
        
        /// <remarks/>
        public StringLangType Details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [Serializable()]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    public enum PostStatusType {
        
        /// <remarks/>
        PROCESSING,
        
        /// <remarks/>
        DOWNLOADABLE,
        
        /// <remarks/>
        RESULT,
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class DownloadRequestType {
        
        private SenderType senderField;
        
        private string auditNumberField;
        
        /// <remarks/>
        public SenderType Sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        /// <remarks/>
        public string AuditNumber {
            get {
                return this.auditNumberField;
            }
            set {
                this.auditNumberField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:async:types")]
    [Serializable()]
    public class DownloadResultType {
        
        private CareProviderDocumentType careProviderDocumentField;
        
        /// <remarks/>
        public CareProviderDocumentType CareProviderDocument {
            get {
                return this.careProviderDocumentField;
            }
            set {
                this.careProviderDocumentField = value;
            }
        }
    }
}
