using System.Xml.Serialization;

namespace LanviFen.Client.MELRALOR.Domain {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:be:cin:lanvifen:1.0:carenet:types")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public enum MessageNameType {
        
        [System.Xml.Serialization.XmlEnumAttribute("801000")]
        M801000,
    }
}
