// The faults that Soap's operations declare, in the form of the generated types beside them.
namespace fault.partner.soap.sforce.com
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class LoginFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class UnexpectedErrorFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class InvalidIdFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class InvalidSObjectFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class InvalidFieldFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class InvalidNewPasswordFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class InvalidOldPasswordFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class InvalidQueryLocatorFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class MalformedQueryFault : ApiFault { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "urn:fault.partner.soap.sforce.com")]
    public partial class MalformedSearchFault : ApiFault { }

}
