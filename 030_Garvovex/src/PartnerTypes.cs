// Data and header types of the partner API that the messages and Soap name, in the form of the
// generated types beside them; members only where the connector reads or sends them.
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class SessionHeader
{
    public string sessionId;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class LoginResult
{
    public string serverUrl;
    public string sessionId;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class QueryResult
{
    [XmlElement(IsNullable = true)] public string queryLocator;
    [XmlElement("records")] public sObject[] records;
    public int size;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:sobject.partner.soap.sforce.com")]
public partial class sObject
{
    public string type;
    [XmlAnyElement] public XmlElement[] Any;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeGlobalResult
{
    [XmlElement("sobjects")] public DescribeGlobalSObjectResult[] sobjects;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeGlobalSObjectResult
{
    public string name;
    public bool queryable;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeSObjectResult
{
    [XmlElement("childRelationships")] public ChildRelationship[] childRelationships;
    [XmlElement("fields")] public Field[] fields;
    public string name;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class ChildRelationship
{
    public string childSObject;
    [XmlElement(IsNullable = true)] public string relationshipName;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class Field
{
    public string name;
    [XmlElement("referenceTo", IsNullable = true)] public string[] referenceTo;
    [XmlElement(IsNullable = true)] public string relationshipName;
    public soapType soapType;
    public fieldType type;
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public enum fieldType
{
    @string, picklist, multipicklist, combobox, reference, base64, boolean, currency, textarea, @int, @double, percent, phone, id, date, datetime, time, url, email, encryptedstring, datacategorygroupreference, location, address, anyType,
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public enum soapType
{
    [XmlEnum("tns:ID")] tnsID,
    [XmlEnum("xsd:base64Binary")] xsdbase64Binary,
    [XmlEnum("xsd:boolean")] xsdboolean,
    [XmlEnum("xsd:double")] xsddouble,
    [XmlEnum("xsd:int")] xsdint,
    [XmlEnum("xsd:string")] xsdstring,
    [XmlEnum("xsd:date")] xsddate,
    [XmlEnum("xsd:dateTime")] xsddateTime,
    [XmlEnum("xsd:time")] xsdtime,
    [XmlEnum("tns:location")] tnslocation,
    [XmlEnum("tns:address")] tnsaddress,
    [XmlEnum("xsd:anyType")] xsdanyType,
}

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
public partial class ApiFault { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class ChangeEventHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class NameObjectValuePair { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class SearchLayoutFieldsDisplayed { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class SearchLayoutButtonsDisplayed { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class location { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class LimitInfo { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class CallOptions { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class PackageVersion { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class LocaleOptions { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DuplicateRuleHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class QuickActionTemplateResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeQuickActionResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class StreamingEnabledHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class SendEmailResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class FindDuplicatesResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class EmailHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DisableFeedTrackingHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DebuggingHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class AllowFieldTruncationHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class AllOrNoneHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class PerformQuickActionResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeNounResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeAvailableQuickActionResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class UserTerritoryDeleteHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class RenderStoredEmailTemplateResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class RenderStoredEmailTemplateRequest { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class RenderEmailTemplateResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class RenderEmailTemplateRequest { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class PerformQuickActionRequest { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class OwnerChangeOption { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class MruHeader { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class KnowledgeSettings { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class GetUserInfoResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class Email { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeVisualForceResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeThemeItem { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeLayoutResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeGlobalTheme { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeDataCategoryMappingResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeDataCategoryGroupStructureResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeDataCategoryGroupResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DescribeAppMenuItem { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DeleteByExampleResult { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DebuggingInfo { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class DataCategoryGroupSobjectTypePair { }

[GeneratedCode("svcutil", "4.8.3928.0")]
[XmlType(Namespace = "urn:partner.soap.sforce.com")]
public partial class AssignmentRuleHeader { }
