using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Diagnostics;
using LanviFen.Client.MELRALOR.Properties;
using Microsoft.Web.Services3;
using System.Web.Services;
namespace LanviFen.Client.MELRALOR.Proxy.Sync
{

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CareProviderSyncPortBinding", Namespace="urn:be:cin:lanvifen:1.0:sync")]
    [XmlInclude(typeof(FaultType))]
    public class LanviFenCareProviderSyncService : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private System.Threading.SendOrPostCallback EchoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProcessXmlDocumentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProcessCareProviderDocumentOperationCompleted;
        
        /// <remarks/>
        public LanviFenCareProviderSyncService() {
            this.Url = Settings.Default.Sync;
        }
        
        /// <remarks/>
        public event EchoCompletedEventHandler EchoCompleted;
        
        /// <remarks/>
        public event ProcessXmlDocumentCompletedEventHandler ProcessXmlDocumentCompleted;
        
        /// <remarks/>
        public event ProcessCareProviderDocumentCompletedEventHandler ProcessCareProviderDocumentCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:be:cin:lanvifen:1.0:sync:echo", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("EchoResponse", Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
        public XmlDocumentWrapperType Echo([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:be:cin:lanvifen:1.0:sync:types")] XmlDocumentWrapperType EchoRequest) {
            object[] results = this.Invoke("Echo", new object[] {
                        EchoRequest});
            return ((XmlDocumentWrapperType)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginEcho(XmlDocumentWrapperType EchoRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Echo", new object[] {
                        EchoRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public XmlDocumentWrapperType EndEcho(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((XmlDocumentWrapperType)(results[0]));
        }
        
        /// <remarks/>
        public void EchoAsync(XmlDocumentWrapperType EchoRequest) {
            this.EchoAsync(EchoRequest, null);
        }
        
        /// <remarks/>
        public void EchoAsync(XmlDocumentWrapperType EchoRequest, object userState) {
            if ((this.EchoOperationCompleted == null)) {
                this.EchoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEchoOperationCompleted);
            }
            this.InvokeAsync("Echo", new object[] {
                        EchoRequest}, this.EchoOperationCompleted, userState);
        }
        
        private void OnEchoOperationCompleted(object arg) {
            if ((this.EchoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EchoCompleted(this, new EchoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:be:cin:lanvifen:1.0:sync:processXmlDocument", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ProcessXmlDocumentResponse", Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
        public XmlDocumentWrapperType ProcessXmlDocument([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:be:cin:lanvifen:1.0:sync:types")] XmlDocumentWrapperType ProcessXmlDocumentRequest) {
            object[] results = this.Invoke("ProcessXmlDocument", new object[] {
                        ProcessXmlDocumentRequest});
            return ((XmlDocumentWrapperType)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginProcessXmlDocument(XmlDocumentWrapperType ProcessXmlDocumentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ProcessXmlDocument", new object[] {
                        ProcessXmlDocumentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public XmlDocumentWrapperType EndProcessXmlDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((XmlDocumentWrapperType)(results[0]));
        }
        
        /// <remarks/>
        public void ProcessXmlDocumentAsync(XmlDocumentWrapperType ProcessXmlDocumentRequest) {
            this.ProcessXmlDocumentAsync(ProcessXmlDocumentRequest, null);
        }
        
        /// <remarks/>
        public void ProcessXmlDocumentAsync(XmlDocumentWrapperType ProcessXmlDocumentRequest, object userState) {
            if ((this.ProcessXmlDocumentOperationCompleted == null)) {
                this.ProcessXmlDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProcessXmlDocumentOperationCompleted);
            }
            this.InvokeAsync("ProcessXmlDocument", new object[] {
                        ProcessXmlDocumentRequest}, this.ProcessXmlDocumentOperationCompleted, userState);
        }
        
        private void OnProcessXmlDocumentOperationCompleted(object arg) {
            if ((this.ProcessXmlDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProcessXmlDocumentCompleted(this, new ProcessXmlDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:be:cin:lanvifen:1.0:sync:processCareProviderDocument", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ProcessCareProviderDocumentResponse", Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
        public CareProviderDocumentWrapperType ProcessCareProviderDocument([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:be:cin:lanvifen:1.0:sync:types")] CareProviderDocumentWrapperType ProcessCareProviderDocumentRequest) {
            object[] results = this.Invoke("ProcessCareProviderDocument", new object[] {
                        ProcessCareProviderDocumentRequest});
            return ((CareProviderDocumentWrapperType)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginProcessCareProviderDocument(CareProviderDocumentWrapperType ProcessCareProviderDocumentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ProcessCareProviderDocument", new object[] {
                        ProcessCareProviderDocumentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public CareProviderDocumentWrapperType EndProcessCareProviderDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CareProviderDocumentWrapperType)(results[0]));
        }
        
        /// <remarks/>
        public void ProcessCareProviderDocumentAsync(CareProviderDocumentWrapperType ProcessCareProviderDocumentRequest) {
            this.ProcessCareProviderDocumentAsync(ProcessCareProviderDocumentRequest, null);
        }
        
        /// <remarks/>
        public void ProcessCareProviderDocumentAsync(CareProviderDocumentWrapperType ProcessCareProviderDocumentRequest, object userState) {
            if ((this.ProcessCareProviderDocumentOperationCompleted == null)) {
                this.ProcessCareProviderDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProcessCareProviderDocumentOperationCompleted);
            }
            this.InvokeAsync("ProcessCareProviderDocument", new object[] {
                        ProcessCareProviderDocumentRequest}, this.ProcessCareProviderDocumentOperationCompleted, userState);
        }
        
        private void OnProcessCareProviderDocumentOperationCompleted(object arg) {
            if ((this.ProcessCareProviderDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProcessCareProviderDocumentCompleted(this, new ProcessCareProviderDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }

    /// <remarks/>
    [XmlInclude(typeof(Inline))]
    [XmlInclude(typeof(Wrapped))]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
    public class Inline : DetailFileType {
    }

    /// <remarks/>
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
    [Serializable()]
    public class XmlDocumentWrapperType {
        
        private System.Xml.XmlElement anyField;
        
        private string langField;
        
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
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
    [Serializable()]
    public class FaultType {
        
        private FaultCodeType faultCodeField;
        
        private string faultSourceField;
        
        private StringLangType messageField;
        
        private DetailType[] detailsField;
        
        /// <remarks/>
        public FaultCodeType FaultCode {
            get {
                return this.faultCodeField;
            }
            set {
                this.faultCodeField = value;
            }
        }
        
        /// <remarks/>
        public string FaultSource {
            get {
                return this.faultSourceField;
            }
            set {
                this.faultSourceField = value;
            }
        }
        
        /// <remarks/>
        public StringLangType Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Detail", IsNullable=false)]
        public DetailType[] Details {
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
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
    [Serializable()]
    public class DetailType {
        
        private string detailCodeField;
        
        private string locationField;
        
        private StringLangType messageField;
        
        /// <remarks/>
        public string DetailCode {
            get {
                return this.detailCodeField;
            }
            set {
                this.detailCodeField = value;
            }
        }
        
        /// <remarks/>
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public StringLangType Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
    [Serializable()]
    public class CareProviderDocumentWrapperType {
        
        private CareProviderDocumentType careProviderDocumentField;
        
        private string langField;
        
        /// <remarks/>
        public CareProviderDocumentType CareProviderDocument {
            get {
                return this.careProviderDocumentField;
            }
            set {
                this.careProviderDocumentField = value;
            }
        }
        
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
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
        
        private bool detailRecordCountFieldSpecified;
        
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
                return this.detailRecordCountFieldSpecified;
            }
            set {
                this.detailRecordCountFieldSpecified = value;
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
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
    public enum MsgTypeType {
        
        /// <remarks/>
        INS_REQ,
        
        /// <remarks/>
        INS_RES,
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [Serializable()]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [Serializable()]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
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
    [Serializable()]
    [XmlType(Namespace="urn:be:cin:lanvifen:1.0:sync:types")]
    public enum FaultCodeType {
        
        /// <remarks/>
        CLIENT,
        
        /// <remarks/>
        SERVER,
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void EchoCompletedEventHandler(object sender, EchoCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public partial class EchoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal EchoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public XmlDocumentWrapperType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((XmlDocumentWrapperType)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void ProcessXmlDocumentCompletedEventHandler(object sender, ProcessXmlDocumentCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public partial class ProcessXmlDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ProcessXmlDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public XmlDocumentWrapperType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((XmlDocumentWrapperType)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void ProcessCareProviderDocumentCompletedEventHandler(object sender, ProcessCareProviderDocumentCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public partial class ProcessCareProviderDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ProcessCareProviderDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public CareProviderDocumentWrapperType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CareProviderDocumentWrapperType)(this.results[0]));
            }
        }
    }
}
