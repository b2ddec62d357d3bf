using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:partner.soap.sforce.com")]
[System.SerializableAttribute()]
public enum AppMenuType {
    
    /// <remarks/>
    AppSwitcher,
    
    /// <remarks/>
    Salesforce1,
    
    /// <remarks/>
    NetworkTabs,
}
