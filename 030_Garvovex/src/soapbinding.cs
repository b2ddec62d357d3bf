using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.ServiceModel;
 
 
/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="retrieveQuickActionTemplates", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class retrieveQuickActionTemplatesRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public SessionHeader SessionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public CallOptions CallOptions;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
    public PackageVersion[] PackageVersionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public LocaleOptions LocaleOptions;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("quickActionNames")]
    public string[] quickActionNames;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=1)]
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string contextId;
    
    public retrieveQuickActionTemplatesRequest() {
    }
    
    public retrieveQuickActionTemplatesRequest(SessionHeader SessionHeader, CallOptions CallOptions, PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions, string[] quickActionNames, string contextId) {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.LocaleOptions = LocaleOptions;
        this.quickActionNames = quickActionNames;
        this.contextId = contextId;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="retrieveQuickActionTemplatesResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class retrieveQuickActionTemplatesResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
    public LimitInfo[] LimitInfoHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("result")]
    public QuickActionTemplateResult[] result;
    
    public retrieveQuickActionTemplatesResponse() {
    }
    
    public retrieveQuickActionTemplatesResponse(LimitInfo[] LimitInfoHeader, QuickActionTemplateResult[] result) {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="retrieveMassQuickActionTemplates", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class retrieveMassQuickActionTemplatesRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public SessionHeader SessionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public CallOptions CallOptions;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
    public PackageVersion[] PackageVersionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public LocaleOptions LocaleOptions;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    public string quickActionName;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=1)]
    [System.Xml.Serialization.XmlElementAttribute("contextIds")]
    public string[] contextIds;
    
    public retrieveMassQuickActionTemplatesRequest() {
    }
    
    public retrieveMassQuickActionTemplatesRequest(SessionHeader SessionHeader, CallOptions CallOptions, PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions, string quickActionName, string[] contextIds) {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.LocaleOptions = LocaleOptions;
        this.quickActionName = quickActionName;
        this.contextIds = contextIds;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="retrieveMassQuickActionTemplatesResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class retrieveMassQuickActionTemplatesResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
    public LimitInfo[] LimitInfoHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("result")]
    public QuickActionTemplateResult[] result;
    
    public retrieveMassQuickActionTemplatesResponse() {
    }
    
    public retrieveMassQuickActionTemplatesResponse(LimitInfo[] LimitInfoHeader, QuickActionTemplateResult[] result) {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="describeVisualForce", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class describeVisualForceRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public SessionHeader SessionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public CallOptions CallOptions;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
    public PackageVersion[] PackageVersionHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    public bool includeAllDetails;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=1)]
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string namespacePrefix;
    
    public describeVisualForceRequest() {
    }
    
    public describeVisualForceRequest(SessionHeader SessionHeader, CallOptions CallOptions, PackageVersion[] PackageVersionHeader, bool includeAllDetails, string namespacePrefix) {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.includeAllDetails = includeAllDetails;
        this.namespacePrefix = namespacePrefix;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="describeVisualForceResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class describeVisualForceResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
    public LimitInfo[] LimitInfoHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    public DescribeVisualForceResult result;
    
    public describeVisualForceResponse() {
    }
    
    public describeVisualForceResponse(LimitInfo[] LimitInfoHeader, DescribeVisualForceResult result) {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="findDuplicates", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class findDuplicatesRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public SessionHeader SessionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public CallOptions CallOptions;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
    public PackageVersion[] PackageVersionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public DuplicateRuleHeader DuplicateRuleHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("sObjects")]
    public sObject[] sObjects;
    
    public findDuplicatesRequest() {
    }
    
    public findDuplicatesRequest(SessionHeader SessionHeader, CallOptions CallOptions, PackageVersion[] PackageVersionHeader, DuplicateRuleHeader DuplicateRuleHeader, sObject[] sObjects) {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.DuplicateRuleHeader = DuplicateRuleHeader;
        this.sObjects = sObjects;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="findDuplicatesResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class findDuplicatesResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
    public LimitInfo[] LimitInfoHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("result")]
    public FindDuplicatesResult[] result;
    
    public findDuplicatesResponse() {
    }
    
    public findDuplicatesResponse(LimitInfo[] LimitInfoHeader, FindDuplicatesResult[] result) {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="findDuplicatesByIds", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class findDuplicatesByIdsRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public SessionHeader SessionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public CallOptions CallOptions;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
    public PackageVersion[] PackageVersionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public DuplicateRuleHeader DuplicateRuleHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("ids")]
    public string[] ids;
    
    public findDuplicatesByIdsRequest() {
    }
    
    public findDuplicatesByIdsRequest(SessionHeader SessionHeader, CallOptions CallOptions, PackageVersion[] PackageVersionHeader, DuplicateRuleHeader DuplicateRuleHeader, string[] ids) {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.DuplicateRuleHeader = DuplicateRuleHeader;
        this.ids = ids;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="findDuplicatesByIdsResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class findDuplicatesByIdsResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
    public LimitInfo[] LimitInfoHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("result")]
    public FindDuplicatesResult[] result;
    
    public findDuplicatesByIdsResponse() {
    }
    
    public findDuplicatesByIdsResponse(LimitInfo[] LimitInfoHeader, FindDuplicatesResult[] result) {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="describeNouns", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class describeNounsRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public SessionHeader SessionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public CallOptions CallOptions;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("packageVersions", IsNullable=false)]
    public PackageVersion[] PackageVersionHeader;
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    public LocaleOptions LocaleOptions;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("nouns")]
    public string[] nouns;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=1)]
    public bool onlyRenamed;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=2)]
    public bool includeFields;
    
    public describeNounsRequest() {
    }
    
    public describeNounsRequest(SessionHeader SessionHeader, CallOptions CallOptions, PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions, string[] nouns, bool onlyRenamed, bool includeFields) {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.LocaleOptions = LocaleOptions;
        this.nouns = nouns;
        this.onlyRenamed = onlyRenamed;
        this.includeFields = includeFields;
    }
}

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="describeNounsResponse", WrapperNamespace="urn:partner.soap.sforce.com", IsWrapped=true)]
public class describeNounsResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlArrayItemAttribute("limitInfo", IsNullable=false)]
    public LimitInfo[] LimitInfoHeader;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:partner.soap.sforce.com", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("result", IsNullable=true)]
    public DescribeNounResult[] result;
    
    public describeNounsResponse() {
    }
    
    public describeNounsResponse(LimitInfo[] LimitInfoHeader, DescribeNounResult[] result) {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}
