using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
namespace SalesforceSdk {
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum FeedLayoutFilterType {

        AllUpdates,

        FeedItemType,

        Custom
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum Gender {

        Neuter,

        Masculine,

        Feminine,

        AnimateMasculine,

        ClassI,

        ClassIII,

        ClassV,

        ClassVII,

        ClassIX,

        ClassXI,

        ClassXIV,

        ClassXV,

        ClassXVI,

        ClassXVII,

        ClassXVIII
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum GrammaticalNumber {

        Singular,

        Plural,

        Dual
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum LogCategory {

        Db,

        Workflow,

        Validation,

        Callout,

        Apex_code,

        Apex_profiling,

        Visualforce,

        System,

        All
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum LogCategoryLevel {

        None,

        Finest,

        Finer,

        Fine,

        Debug,

        Info,

        Warn,

        Error
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum OwnerChangeOptionType {

        EnforceNewOwnerHasReadAccess,

        TransferOpenActivities,

        TransferNotesAndAttachments,

        TransferOthersOpenOpportunities,

        TransferOwnedOpenOpportunities,

        TransferOwnedClosedOpportunities,

        TransferOwnedOpenCases,

        TransferAllOwnedCases,

        TransferContracts,

        TransferOrders,

        TransferContacts,

        TransferArticleOwnedPublishedVersion,

        TransferArticleOwnedArchivedVersions,

        TransferArticleAllVersions,

        KeepAccountTeam,

        KeepSalesTeam,

        KeepSalesTeamGrantCurrentOwnerReadWriteAccess
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum Possessive {

        None,

        First,

        Second
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum ReportChartSize {
        SMALL = 0,
        MEDIUM = 1,
        LARGE = 2,
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum SendEmailOptOutPolicy {
        SEND = 0,
        FILTER = 1,
        REJECT = 2,
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable]
    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public enum ShareAccessLevel {

        Read,

        Edit,

        All
    }

}
