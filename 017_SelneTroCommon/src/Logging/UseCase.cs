/*
 * Names each kind of operation a log entry can be tagged with, and gives each one a readable label
 * through a System.ComponentModel DescriptionAttribute. No member sets an explicit value, so the
 * numbers follow declaration order: Undefined is 0 and NodeToNodeCommunication is 159, for 160
 * members in all. Anything that stores or compares the numeric value depends on that order, so
 * inserting a member anywhere but the end shifts every later value. The label text is kept apart
 * from the member name and can differ from it.
 */
namespace SelneTro.Common.Logging
{
    using System.ComponentModel;

    public enum UseCase
    {
        /// <summary>
        /// Undefined is 0 and therefore default(UseCase), so an unset field reads as this member,
        /// and so does the default argument of IHardwareInfo.LogHardwareInformation.
        /// </summary>
        [Description("Undefined")]
        Undefined,

        /// <summary>
        /// StartProxy, StopProxy and RestartProxy hold 1, 2 and 3, while ConfigureProxy sits at 6
        /// after the two repository members, so the proxy members do not form one contiguous range
        /// of values.
        /// </summary>
        [Description("Start proxy")]
        StartProxy,

        [Description("Stop proxy")]
        StopProxy,

        [Description("Restart proxy")]
        RestartProxy,

        [Description("Start repository")]
        StartRepository,

        [Description("Stop repository")]
        StopRepository,

        [Description("Configure proxy")]
        ConfigureProxy,

        [Description("Add item")]
        AddItem,

        [Description("Check service status")]
        CheckServiceStatus,

        [Description("Loadbalance request")]
        LoadbalanceRequest,

        [Description("Register generic callback event")]
        RegisterGenericCallbackEvent,

        /// <summary>
        /// GetSession through ExecuteSession take 11 to 14, but StartSession and StopSession come
        /// later at 19 and 20, so a single numeric range check does not cover every session member.
        /// </summary>
        [Description("Get session")]
        GetSession,

        [Description("Add session")]
        AddSession,

        [Description("Delete session")]
        DeleteSession,

        [Description("Execute session")]
        ExecuteSession,

        [Description("Open connection")]
        OpenConnection,

        [Description("Close connection")]
        CloseConnection,

        [Description("Create ticket")]
        CreateTicket,

        [Description("Get ticket")]
        GetTicket,

        [Description("Start session")]
        StartSession,

        [Description("Stop session")]
        StopSession,

        /// <summary>
        /// The five engine connection members run contiguously from 21 to 25.
        /// </summary>
        [Description("Get all engine data connections")]
        GetAllEngineDataConnections,

        [Description("Get engine connection")]
        GetEngineConnection,

        [Description("Create engine connection")]
        CreateEngineConnection,

        [Description("Delete engine connection")]
        DeleteEngineConnection,

        [Description("Update engine connection")]
        UpdateEngineConnection,

        [Description("Logout")]
        Logout,

        [Description("Login")]
        Login,

        /// <summary>
        /// InstallCertificate is 28, and the export, distribute and redistribute members follow at
        /// 29 to 31; ExportCertificates stands apart at 112.
        /// </summary>
        [Description("Install certificate")]
        InstallCertificate,

        /// <summary>
        /// The member name ends in Path but the label does not, and ExportCertificates at 112
        /// carries the same label text, so the label alone cannot tell 29 from 112. Mapping back to
        /// a member has to go by name or value rather than by description.
        /// </summary>
        [Description("Export certificates")]
        ExportCertificatesPath,

        [Description("Distribute certificate")]
        DistributeCertificate,

        [Description("Redistribute certificate")]
        RedistributeCertificate,

        [Description("Authenticate request")]
        AuthenticateRequest,

        [Description("Parse request")]
        ParseRequest,

        [Description("Start internal service")]
        StartInternalService,

        [Description("Stop internal service")]
        StopInternalService,

        [Description("Authenticate session")]
        AuthenticateSession,

        [Description("Get user")]
        GetUser,

        [Description("Delete user")]
        DeleteUser,

        [Description("Update user")]
        UpdateUser,

        /// <summary>
        /// App members from OpenApp (40) through GetAppState (47) come first, while ExportApp
        /// through ReplaceApp follow much later at 68 to 73, and MigrateApp is at 138.
        /// </summary>
        [Description("Open app")]
        OpenApp,

        [Description("Create app")]
        CreateApp,

        [Description("Add app")]
        AddApp,

        [Description("Duplicate app")]
        DuplicateApp,

        [Description("Delete app")]
        DeleteApp,

        [Description("Publish app")]
        PublishApp,

        [Description("Unpublish app")]
        UnpublishApp,

        [Description("Get app state")]
        GetAppState,

        [Description("Add app object")]
        AddAppObject,

        [Description("Update app object")]
        UpdateAppObject,

        [Description("Delete app object")]
        DeleteAppObject,

        [Description("Publish app object")]
        PublishAppObject,

        /// <summary>
        /// Enum.Parse with its default case sensitivity needs the exact casing UnPublishAppObject
        /// (52), unlike UnpublishApp (46), even though both labels use a lowercase "publish".
        /// </summary>
        [Description("Unpublish app object")]
        UnPublishAppObject,

        /// <summary>
        /// CreateExtension to DeleteExtensionContent run from 53 to 57, the content library members
        /// from 58 to 61, and the app and shared content members from 62 to 67.
        /// </summary>
        [Description("Create extension")]
        CreateExtension,

        [Description("Add extension")]
        AddExtension,

        [Description("Upload extension")]
        UploadExtension,

        [Description("Delete extension")]
        DeleteExtension,

        [Description("Delete extension content")]
        DeleteExtensionContent,

        [Description("Add content library")]
        AddContentLibrary,

        [Description("Delete content library")]
        DeleteContentLibrary,

        [Description("Upload content library content")]
        UploadContentLibraryContent,

        [Description("Delete content library content")]
        DeleteContentLibraryContent,

        [Description("Upload app content")]
        UploadAppContent,

        [Description("Delete app content")]
        DeleteAppContent,

        [Description("Add shared content")]
        AddSharedContent,

        [Description("Delete shared content")]
        DeleteSharedContent,

        [Description("Upload shared content file")]
        UploadSharedContentFile,

        [Description("Delete shared content file")]
        DeleteSharedContentFile,

        [Description("Export app")]
        ExportApp,

        [Description("Import app")]
        ImportApp,

        [Description("Reload app")]
        ReloadApp,

        [Description("Republish app")]
        RepublishApp,

        /// <summary>
        /// The label spells out the combined name as "Import and republish app"; the value is 72.
        /// </summary>
        [Description("Import and republish app")]
        ImportRepublishApp,

        [Description("Replace app")]
        ReplaceApp,

        /// <summary>
        /// Access members run from AddUserAccess (74) through LicenseMaintenance (107), but
        /// AddUserAccessFromLicense and DeleteUserAccess sit after them at 108 and 109, so the user
        /// access family is split across the enum.
        /// </summary>
        [Description("Add user access")]
        AddUserAccess,

        [Description("Update user access")]
        UpdateUserAccess,

        [Description("License user access")]
        LicenseUserAccess,

        [Description("License user access request")]
        LicenseUserAccessRequest,

        /// <summary>
        /// Login access uses its own order, Add, Update, Delete, License and License request, at 78
        /// to 82. The user access members before it run Add, Update, License and License request at
        /// 74 to 77.
        /// </summary>
        [Description("Add login access")]
        AddLoginAccess,

        [Description("Update login access")]
        UpdateLoginAccess,

        [Description("Delete login access")]
        DeleteLoginAccess,

        [Description("License login access")]
        LicenseLoginAccess,

        [Description("License login access request")]
        LicenseLoginAccessRequest,

        /// <summary>
        /// The application, analyzer, professional and analyzer time families each hold six members
        /// in the same order: License, Add, Update, License request, Delete, Add from license. They
        /// sit at 83 to 88, 89 to 94, 95 to 100 and 101 to 106, so a step's position in its family
        /// is its value minus the family start; for example, DeleteAnalyzerAccess is 89 + 4 = 93.
        /// </summary>
        [Description("License application access")]
        LicenseApplicationAccess,

        [Description("Add application access")]
        AddApplicationAccess,

        [Description("Update application access")]
        UpdateApplicationAccess,

        [Description("License application access request")]
        LicenseApplicationAccessRequest,

        [Description("Delete application access")]
        DeleteApplicationAccess,

        [Description("Add application access from license")]
        AddApplicationAccessFromLicense,

        [Description("License analyzer access")]
        LicenseAnalyzerAccess,

        [Description("Add analyzer access")]
        AddAnalyzerAccess,

        [Description("Update analyzer access")]
        UpdateAnalyzerAccess,

        [Description("License analyzer access request")]
        LicenseAnalyzerAccessRequest,

        [Description("Delete analyzer access")]
        DeleteAnalyzerAccess,

        [Description("Add analyzer access from license")]
        AddAnalyzerAccessFromLicense,

        [Description("License professional access")]
        LicenseProfessionalAccess,

        [Description("Add professional access")]
        AddProfessionalAccess,

        [Description("Update professional access")]
        UpdateProfessionalAccess,

        [Description("License professional access request")]
        LicenseProfessionalAccessRequest,

        [Description("Delete professional access")]
        DeleteProfessionalAccess,

        [Description("Add professional access from license")]
        AddProfessionalAccessFromLicense,

        [Description("License analyzer time access")]
        LicenseAnalyzerTimeAccess,

        [Description("Add analyzer time access")]
        AddAnalyzerTimeAccess,

        [Description("Update analyzer time access")]
        UpdateAnalyzerTimeAccess,

        [Description("License analyzer time access request")]
        LicenseAnalyzerTimeAccessRequest,

        [Description("Delete analyzer time access")]
        DeleteAnalyzerTimeAccess,

        [Description("Add analyzer time access from license")]
        AddAnalyzerTimeAccessFromLicense,

        [Description("License maintenance")]
        LicenseMaintenance,

        [Description("Add user access from license")]
        AddUserAccessFromLicense,

        [Description("Delete user access")]
        DeleteUserAccess,

        [Description("Get app privileges")]
        GetAppPrivileges,

        [Description("Add app privileges")]
        AddAppPrivileges,

        /// <summary>
        /// Its value is 112, and its label text is the same as that of ExportCertificatesPath at
        /// 29.
        /// </summary>
        [Description("Export certificates")]
        ExportCertificates,

        [Description("Download license")]
        DownloadLicense,

        [Description("Add license")]
        AddLicense,

        [Description("Update license")]
        UpdateLicense,

        [Description("Delete license")]
        DeleteLicense,

        [Description("Add rule")]
        AddRule,

        [Description("Update rule")]
        UpdateRule,

        [Description("Delete rule")]
        DeleteRule,

        [Description("Add stream")]
        AddStream,

        [Description("Delete stream")]
        DeleteStream,

        [Description("Server node registration")]
        ServerNodeRegistration,

        [Description("Server node configuration")]
        ServerNodeConfiguration,

        [Description("Sync user directory")]
        SyncUserDirectory,

        [Description("Section access")]
        SectionAccess,

        [Description("Selection")]
        Selection,

        /// <summary>
        /// The six audit members run contiguously from AuditRules at 127 to AuditLicenseUserAction
        /// at 132.
        /// </summary>
        [Description("Audit rules")]
        AuditRules,

        [Description("Audit security")]
        AuditSecurity,

        [Description("Audit license")]
        AuditLicense,

        [Description("Audit license rule")]
        AuditLicenseRule,

        [Description("Audit license usage")]
        AuditLicenseUsage,

        [Description("Audit license user action")]
        AuditLicenseUserAction,

        /// <summary>
        /// Label casing is not uniform: UpdateTask (134) reads "Update Task", while CreateTask
        /// (133) and DeleteTask (135) use a lowercase "task". Text matching against labels
        /// therefore has to take casing into account.
        /// </summary>
        [Description("Create task")]
        CreateTask,

        [Description("Update Task")]
        UpdateTask,

        [Description("Delete task")]
        DeleteTask,

        [Description("Commit draft")]
        CommitDraft,

        [Description("Link draft")]
        LinkDraft,

        [Description("Migrate app")]
        MigrateApp,

        /// <summary>
        /// StartScheduler (139) and StopScheduler (140) come just before the task execution members
        /// at 141 to 144, and SchedulerSettingsUpdate follows at 145.
        /// </summary>
        [Description("Start scheduler")]
        StartScheduler,

        [Description("Stop scheduler")]
        StopScheduler,

        [Description("Start task")]
        StartTask,

        [Description("Task execution")]
        TaskExecution,

        [Description("Stop task")]
        StopTask,

        [Description("Finished task")]
        FinishedTask,

        [Description("Scheduler settings update")]
        SchedulerSettingsUpdate,

        [Description("Load plugin")]
        LoadPlugin,

        [Description("Start printing")]
        StartPrinting,

        [Description("Stop printing")]
        StopPrinting,

        /// <summary>
        /// Each export label names an object kind and a format, such as ExportChartPdf at 149 with
        /// the label "Export chart to Pdf". The export members run from 149 to 154, and
        /// StoreExportedObject is at 155.
        /// </summary>
        [Description("Export chart to Pdf")]
        ExportChartPdf,

        [Description("Export chart to Png")]
        ExportChartPng,

        [Description("Export chart to Jpg")]
        ExportChartJpg,

        [Description("Export sheet to Pdf")]
        ExportSheetPdf,

        [Description("Export story to Pptx")]
        ExportStoryPptx,

        [Description("Export story to Pdf")]
        ExportStoryPdf,

        [Description("Store exported object")]
        StoreExportedObject,

        [Description("Rules evaluation request")]
        RulesEvaluationRequest,

        [Description("Approve app object")]
        ApproveAppObject,

        [Description("Unapprove app object")]
        UnapproveAppObject,

        /// <summary>
        /// This is the last member, at 159; a member appended after it takes 160 and leaves every
        /// existing value unchanged.
        /// </summary>
        [Description("Node to node communication")]
        NodeToNodeCommunication
    }
}
