using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Http;
using System.ServiceModel;
using System.Xml.Serialization;

[MessageContract(WrapperName = "describeSObjectResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSObjectResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement(IsNullable = true)]
    public DescribeSObjectResult result;

    public describeSObjectResponse()
    {
    }

    public describeSObjectResponse(LimitInfo[] LimitInfoHeader, DescribeSObjectResult result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeSObjects", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSObjectsRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public LocaleOptions LocaleOptions;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement("sObjectType")]
    public string[] sObjectType;

    public describeSObjectsRequest()
    {
    }

    public describeSObjectsRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions, string[] sObjectType)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.LocaleOptions = LocaleOptions;
        this.sObjectType = sObjectType;
    }
}

[MessageContract(WrapperName = "describeSObjectsResponse", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSObjectsResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement("result", IsNullable = true)]
    public DescribeSObjectResult[] result;

    public describeSObjectsResponse()
    {
    }

    public describeSObjectsResponse(LimitInfo[] LimitInfoHeader, DescribeSObjectResult[] result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeGlobal", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeGlobalRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    public describeGlobalRequest()
    {
    }

    public describeGlobalRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
    }
}

[MessageContract(WrapperName = "describeGlobalResponse", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeGlobalResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    public DescribeGlobalResult result;

    public describeGlobalResponse()
    {
    }

    public describeGlobalResponse(LimitInfo[] LimitInfoHeader, DescribeGlobalResult result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeDataCategoryGroups", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeDataCategoryGroupsRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public LocaleOptions LocaleOptions;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement("sObjectType")]
    public string[] sObjectType;

    public describeDataCategoryGroupsRequest()
    {
    }

    public describeDataCategoryGroupsRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions, string[] sObjectType)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.LocaleOptions = LocaleOptions;
        this.sObjectType = sObjectType;
    }
}

[MessageContract(WrapperName = "describeDataCategoryGroupsResponse",
    WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeDataCategoryGroupsResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement("result")]
    public DescribeDataCategoryGroupResult[] result;

    public describeDataCategoryGroupsResponse()
    {
    }

    public describeDataCategoryGroupsResponse(LimitInfo[] LimitInfoHeader, DescribeDataCategoryGroupResult[] result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeDataCategoryGroupStructures",
    WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeDataCategoryGroupStructuresRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public LocaleOptions LocaleOptions;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement("pairs")]
    public DataCategoryGroupSobjectTypePair[] pairs;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 1)]
    public bool topCategoriesOnly;

    public describeDataCategoryGroupStructuresRequest()
    {
    }

    public describeDataCategoryGroupStructuresRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions, DataCategoryGroupSobjectTypePair[] pairs,
        bool topCategoriesOnly)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.LocaleOptions = LocaleOptions;
        this.pairs = pairs;
        this.topCategoriesOnly = topCategoriesOnly;
    }
}

[MessageContract(WrapperName = "describeDataCategoryGroupStructuresResponse",
    WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeDataCategoryGroupStructuresResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement("result")]
    public DescribeDataCategoryGroupStructureResult[] result;

    public describeDataCategoryGroupStructuresResponse()
    {
    }

    public describeDataCategoryGroupStructuresResponse(LimitInfo[] LimitInfoHeader,
        DescribeDataCategoryGroupStructureResult[] result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeDataCategoryMappings", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeDataCategoryMappingsRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public LocaleOptions LocaleOptions;

    public describeDataCategoryMappingsRequest()
    {
    }

    public describeDataCategoryMappingsRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.LocaleOptions = LocaleOptions;
    }
}

[MessageContract(WrapperName = "describeDataCategoryMappingsResponse",
    WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeDataCategoryMappingsResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement("result")]
    public DescribeDataCategoryMappingResult[] result;

    public describeDataCategoryMappingsResponse()
    {
    }

    public describeDataCategoryMappingsResponse(LimitInfo[] LimitInfoHeader,
        DescribeDataCategoryMappingResult[] result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeKnowledgeSettings", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeKnowledgeSettingsRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public LocaleOptions LocaleOptions;

    public describeKnowledgeSettingsRequest()
    {
    }

    public describeKnowledgeSettingsRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader, LocaleOptions LocaleOptions)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.LocaleOptions = LocaleOptions;
    }
}

[MessageContract(WrapperName = "describeKnowledgeSettingsResponse",
    WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeKnowledgeSettingsResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    public KnowledgeSettings result;

    public describeKnowledgeSettingsResponse()
    {
    }

    public describeKnowledgeSettingsResponse(LimitInfo[] LimitInfoHeader, KnowledgeSettings result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeAppMenu", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeAppMenuRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    public AppMenuType appMenuType;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 1)]
    [XmlElement(IsNullable = true)]
    public string networkId;

    public describeAppMenuRequest()
    {
    }

    public describeAppMenuRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader, AppMenuType appMenuType, string networkId)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.appMenuType = appMenuType;
        this.networkId = networkId;
    }
}

[MessageContract(WrapperName = "describeAppMenuResponse", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeAppMenuResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlArray(IsNullable = true)]
    [XmlArrayItem("appMenuItems", IsNullable = false)]
    public DescribeAppMenuItem[] result;

    public describeAppMenuResponse()
    {
    }

    public describeAppMenuResponse(LimitInfo[] LimitInfoHeader, DescribeAppMenuItem[] result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeGlobalTheme", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeGlobalThemeRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    public describeGlobalThemeRequest()
    {
    }

    public describeGlobalThemeRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
    }
}

[MessageContract(WrapperName = "describeGlobalThemeResponse", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeGlobalThemeResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    public DescribeGlobalTheme result;

    public describeGlobalThemeResponse()
    {
    }

    public describeGlobalThemeResponse(LimitInfo[] LimitInfoHeader, DescribeGlobalTheme result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeTheme", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeThemeRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement("sobjectType")]
    public string[] sobjectType;

    public describeThemeRequest()
    {
    }

    public describeThemeRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader, string[] sobjectType)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.sobjectType = sobjectType;
    }
}

[MessageContract(WrapperName = "describeThemeResponse", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeThemeResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlArrayItem("themeItems", IsNullable = false)]
    public DescribeThemeItem[] result;

    public describeThemeResponse()
    {
    }

    public describeThemeResponse(LimitInfo[] LimitInfoHeader, DescribeThemeItem[] result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeLayout", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeLayoutRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    public string sObjectType;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 1)]
    [XmlElement(IsNullable = true)]
    public string layoutName;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 2)]
    [XmlElement("recordTypeIds")]
    public string[] recordTypeIds;

    public describeLayoutRequest()
    {
    }

    public describeLayoutRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader, string sObjectType, string layoutName, string[] recordTypeIds)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
        this.sObjectType = sObjectType;
        this.layoutName = layoutName;
        this.recordTypeIds = recordTypeIds;
    }
}

[MessageContract(WrapperName = "describeLayoutResponse", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeLayoutResponse
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("limitInfo", IsNullable = false)]
    public LimitInfo[] LimitInfoHeader;

    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)]
    [XmlElement(IsNullable = true)]
    public DescribeLayoutResult result;

    public describeLayoutResponse()
    {
    }

    public describeLayoutResponse(LimitInfo[] LimitInfoHeader, DescribeLayoutResult result)
    {
        this.LimitInfoHeader = LimitInfoHeader;
        this.result = result;
    }
}

[MessageContract(WrapperName = "describeSoftphoneLayout", WrapperNamespace = "urn:partner.soap.sforce.com",
    IsWrapped = true)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSoftphoneLayoutRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public CallOptions CallOptions;

    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")]
    [XmlArrayItem("packageVersions", IsNullable = false)]
    public PackageVersion[] PackageVersionHeader;

    public describeSoftphoneLayoutRequest()
    {
    }

    public describeSoftphoneLayoutRequest(SessionHeader SessionHeader, CallOptions CallOptions,
        PackageVersion[] PackageVersionHeader)
    {
        this.SessionHeader = SessionHeader;
        this.CallOptions = CallOptions;
        this.PackageVersionHeader = PackageVersionHeader;
    }
}
