/*
 * Holds the enumerations and two interfaces that the domain model types share. No enum member here
 * has an explicit value, so each member's integer is its position counting from zero. The first
 * member is therefore what an unassigned field of that type holds. The two interfaces extend
 * IModelObject with the same identity and audit properties (ID, created and modified dates,
 * modifying user name) plus content metadata. EngineServiceSettings takes its log and audit
 * verbosity defaults from two of these enums.
 */
namespace Garvovex.Printing.Sense.Domain.Model
{
    using System;
    using Common;

    /// <summary>
    /// NotApplicable is 0, so a field of this type that was never set reads as NotApplicable, not
    /// Available.
    /// </summary>
    public enum AppAvailabilityStatus
    {
        NotApplicable,
        Available,
        NoActiveRoute,
        NoConfiguredRoute,
        NotSynced,
        NotMigrated
    }

    public enum ArchitectureEnum
    {
        Undefined,
        x86,
        x64
    }

    /// <summary>
    /// EngineServiceSettings uses this for its two audit verbosity settings and sets both to Basic
    /// (4) in its constructor; inserting a member before Basic would shift that integer.
    /// </summary>
    public enum AuditActivityLogVerbosityEnum
    {
        Off,
        Fatal,
        Error,
        Warning,
        Basic,
        Extended
    }

    public enum CachePolicyEnum
    {
        Normal,
        MustRevalidate,
        PrivateNormal,
        PrivateMustRevalidate,
        NoStore
    }

    public enum ChangeType
    {
        Undefined,
        Add,
        Update,
        Delete
    }

    public enum CreationTypeEnum
    {
        Installed,
        Added
    }

    public enum DefinitionEnum
    {
        SchedulerMaster,
        LicenceMaintenance,
        UserSync,
        NodeRegistration,
        AppManagement
    }

    public enum FileTypeEnum
    {
        Unknown,
        Log,
        StaticContent,
        AppObject,
        AppDataSegment,
        App,
        AppInternal
    }

    /// <summary>
    /// Besides the shared identity and audit properties, a component must expose an App reference,
    /// an engine object id, a content hash and a size.
    /// </summary>
    public interface IAppComponent : IModelObject
    {
        Guid   ID              { get; set; }
        DateTime   CreatedDate       { get; set; }
        DateTime   ModifiedDate      { get; set; }
        string     ModifiedByUserName{ get; set; }
        string     Name              { get; set; }
        string     EngineObjectId    { get; set; }
        App        App               { get; set; }
        string     ContentHash       { get; set; }
        long       Size              { get; set; }
    }

    public interface IStaticContentReferenceBase : IModelObject
    {
        Guid ID { get; set; }

        DateTime CreatedDate { get; set; }
        DateTime ModifiedDate { get; set; }
        string ModifiedByUserName { get; set; }
        
        string DataLocation { get; set; }
        Guid BlobId { get; set; }
        long Size { get; set; }

        string FileName { get; set; }
        StaticContentDataTypeEnum StaticContentDataType { get; set; }
        string LogicalPath { get; set; }
        string ExternalPath { get; set; }

        CachePolicyEnum CachePolicy { get; set; }

        long ServeOptions { get; set; }
    }

    public enum LogOnEnum
    {
        LOG_ON_SERVICE_USER,
        LOG_ON_CURRENT_USER
    }

    /// <summary>
    /// Off through Warning (0 to 3) match AuditActivityLogVerbosityEnum, but then this enum has
    /// Info and Debug where that one has Basic and Extended. An integer cast between the two
    /// therefore turns Basic into Info.
    /// </summary>
    public enum LogVerbosityAuditActivityEnum
    {
        Off,
        Fatal,
        Error,
        Warning,
        Info,
        Debug
    }

    public enum NodePurposeEnum
    {
        Production,
        Development,
        ProductionAndDevelopment
    }

    public enum PersistenceModeEnum
    {
        LegacyPersistence,
        SingleQvf,
        SplitQvf
    }

    public enum PersistenceTypeEnum
    {
        SynchronizedPersistence,
        SharedPersistence
    }

    public enum RuleContextEnum
    {
        BothSelneTroAndQMC,
        SelneTroOnly,
        QMCOnly
    }

    public enum ServiceStateEnum
    {
        Initializing,
        CertificatesNotInstalled,
        Running,
        NoCommunication,
        Disabled,
        Unknown
    }

    public enum ServiceTypeEnum
    {
        Repository,
        Proxy,
        Scheduler,
        Engine,
        AppMigration,
        Printing
    }

    public enum StaticContentDataTypeEnum
    {
        File,
        Directory,
        Zip,
        ClientRoute
    }

    public enum StaticContentSecurityTypeEnum
    {
        Open,
        Normal,
        Closed
    }

    public enum StatusTypeEnum
    {
        Migration,
        Import
    }

    public enum SyncAppStatusEnum
    {
        NeverSynced,
        Ongoing,
        Success,
        Fail
    }

    public enum SyncDirectionEnum
    {
        CentralToRim,
        RimToCentral,
        BiDirectional
    }

    public enum SyncStatusEnum
    {
        Idle,
        ExternalFetch,
        DBStore
    }

    /// <summary>
    /// Queued sits at 1, which moves Ongoing, Success and Fail one place above their values in
    /// SyncAppStatusEnum. Ongoing is 2 here but 1 there, so the two enums cannot be converted by
    /// integer value.
    /// </summary>
    public enum SyncStreamStatusEnum
    {
        NeverSynced,
        Queued,
        Ongoing,
        Success,
        Fail
    }

    public enum UserDirectorySettingTypeEnum
    {
        String,
        Int,
        Bool,
        LargeString
    }
}
