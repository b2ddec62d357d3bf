/*
 * Runs a Burn bootstrapper application: it handles the engine's detect, plan, cache, execute and
 * apply callbacks, gathers what they report into ProductConfig, the feature sets and the
 * related-bundle list, and then starts an install, maintenance or message window or a silent
 * workflow. OnStartup prepares the handlers, reads the bundle data and starts detection.
 * OnDetectComplete starts an Install plan, and Run blocks until OnPlanComplete releases it, then
 * parses the command line and dispatches the pending launch action through ActionFactory. Problems
 * found during startup, detection and planning are latched in PendingError, where the first one
 * wins, and Run shows it before anything is applied; apply-time failures go into ProgressError and
 * are reported once, guarded by InstallCompletedRaised. Three ManualResetEvents order the threads:
 * upgrade conditions before the VersionBlocker, plan before Run continues, apply before Run quits.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Bundle;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Exceptions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Managers;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using MessageBox = System.Windows.Forms.MessageBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using ErrorEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs;
using StartupEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.StartupEventArgs;
using InstallMessage = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.InstallMessage;

namespace Garvovex.Burn.App.Common
{
    /// <summary>
    /// Base class for the product-specific bootstrapper applications. Subclasses supply the
    /// windows, workflow activities, workflow manager, bundle URI, temp directory and registry key
    /// names, and this class decides which of them to use. OnStartup stores this instance in
    /// Helper.BootstrapperApp so that other code can reach it.
    /// </summary>
    public abstract class BootstrapperApp : Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication, IBootstrapperApp
    {
        /// <summary>
        /// Cached name of the parent folder of BundleTempDirectory. An empty value means it has not
        /// been resolved yet, so the getter tries again on each read until it gets a non-empty
        /// name.
        /// </summary>
        private string _bundleProductGuid = "";
        private ProductConfig _productConfig;
        private ExistingSetupEntity _existingSetup;
        /// <summary>
        /// Set once an error window has been handed to the UI. After that, further error reports
        /// only log, and the QuitAll at the end of Run is skipped so the engine is not told to quit
        /// a second time.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// Version info of the running setup executable, read in OnStartup. OnPlanComplete passes
        /// its ProductVersion to the version blocker, so it must be filled before planning ends.
        /// </summary>
        private FileVersionInfo _setupFileVersionInfo;
        /// <summary>
        /// Shared by RollBack and OnApplyComplete. It ensures a rollback request and the end of
        /// apply cannot interleave, so a cancel that arrives after completion is refused.
        /// </summary>
        private readonly object _completedLockObject = new object();
        /// <summary>
        /// Backing field of PendingError; only the setter's null check decides whether a new value
        /// is stored.
        /// </summary>
        private ErrorConfiguration _pendingError;
        /// <summary>
        /// Set under _completedLockObject in OnApplyComplete. Once it is true, RollBack returns
        /// false and does not switch the UI into rollback mode.
        /// </summary>
        private bool _isCompleted;
        /// <summary>
        /// Mutex obtained in IsApplicationRunning, named after the app GUID. It is kept in a field
        /// rather than a local so it stays referenced for the rest of the session.
        /// </summary>
        private Mutex _mutex;
        /// <summary>
        /// Built on first use by GetVersionBlocker and reused for all later version checks.
        /// </summary>
        private IVersionBlocker _versionBlocker;

        /// <summary>
        /// Set by DetectedBundle when a Dependent relation is reported outside embedded mode. Run
        /// requires it, together with at least one target MSI, before a patch may proceed in a
        /// non-uninstall action.
        /// </summary>
        public bool DetectedDependent;

        /// <summary>
        /// Null until OnApplyBegin creates it, so Run waits for apply completion only in sessions
        /// where apply actually started; OnApplyComplete sets it.
        /// </summary>
        protected ManualResetEvent ApplyCompleteManualResetEvent;
        /// <summary>
        /// Run blocks on this event. It is set by OnPlanComplete, by OnDetectComplete for Layout
        /// (which plans nothing), by OnStartup when it fails before detection has started, and by
        /// RunInUnitTest.
        /// </summary>
        protected readonly ManualResetEvent PlanCompletedManualResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Set in OnStartup right after upgrade conditions are collected, and also when the bundle
        /// XML is malformed. GetVersionBlocker waits on it, so detect callbacks that arrive earlier
        /// wait for the conditions instead of seeing a null list.
        /// </summary>
        protected readonly ManualResetEvent UpgradeConditionsRetrievedManualResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Maps each registered LaunchAction to its handler. The constructor fills it, and Run
        /// looks the handler up by ProductConfig.PendingLaunchAction.
        /// </summary>
        protected readonly ActionFactory ActionFactory;
        /// <summary>
        /// Cleared by ApplyCustomErrorFilter once an MSI rollback message appears. After that,
        /// LastActionStartText stays fixed on the last action that started before the rollback.
        /// </summary>
        protected bool CanUpdateLastActionStartText = true;
        /// <summary>
        /// The last text sent as a detailed MSI message. OnExecuteMsiMessage compares against it so
        /// the general transaction text is sent only once after a detailed message, not on every
        /// action.
        /// </summary>
        protected string LastDetailedMsiMessage;
        /// <summary>
        /// Message of the most recent MSI ActionStart seen before any rollback.
        /// TrySetCustomMsiErrorMessage compares it with CustomMsiErrorActionText.
        /// </summary>
        protected string LastActionStartText = string.Empty;
        /// <summary>
        /// Message of the last ActionStart that matched an entry in
        /// DetailedMsiMessageCustomErrorFilter.
        /// </summary>
        protected string CustomMsiErrorActionText = string.Empty;
        /// <summary>
        /// The custom-error filter entry that matched most recently; it supplies the package name
        /// and the resource key for the custom error text.
        /// </summary>
        protected ActionTextEntity CurrentActionTextEntity;
        /// <summary>
        /// Set by CreateMsiError, CreateElevationError and TrySetCustomMsiErrorMessage after they
        /// raise the install-completed message themselves. OnApplyComplete reads it so that it does
        /// not raise a second completion message.
        /// </summary>
        protected bool InstallCompletedRaised;
        /// <summary>
        /// Set by DetectedBundle for downgrades and unapproved upgrades. Run then skips the launch
        /// action unless the action is Uninstall or the display is embedded.
        /// </summary>
        protected bool UnknownUpgradeFound;
        private IEngine _engine;
        private ICommand _command;
        protected ICommandValidatorFactory CommandValidatorFactory;
        /// <summary>
        /// Package ids that do not count toward MsisInstalled and are not checked by the version
        /// blocker in OnDetectRelatedMsiPackage. For bundles that are not patches, OnStartup
        /// requires every id here to exist among the bundle's packages.
        /// </summary>
        protected List<string> PrerequisitePackages { get; set; }= new() { "NetFx48Full"};
        /// <summary>
        /// Set in OnStartup when another instance already holds the application mutex and the
        /// display is not embedded. Run then quits at once, and DetectedBundle ignores the related
        /// bundles it is given.
        /// </summary>
        protected bool CloseApplication;
        /// <summary>
        /// Keeps the low 16 bits of an apply status. GetApplyCompleteErrorMessage uses it to find a
        /// Windows Installer error code wrapped in a larger status value.
        /// </summary>
        private readonly int _msiErrorCodeMask = 0xFFFF;
        protected abstract Activity InstallActivity { get; }
        protected abstract Activity MaintenanceActivity { get; }
        public Activity SetupActivity { get; protected set; }
        public abstract ImageSource ProductImage { get; }
        public abstract ProductEnum Product { get; }
        protected abstract String BundleUri { get; }
        protected abstract string UniqueAppGuid { get; }
        protected virtual string SetupFileName { get; set; }
        protected abstract Activity SilentSetupActivity { get; }
        protected abstract IWindow InstallWindow { get; }
        protected abstract IWindow MaintenanceWindow { get; }
        protected IWindow CurrentWindow { get; set; }
        protected abstract IMessageWindow MessageWindow { get; }
        public virtual IFlowTools FlowTools { get; set; }
        /// <summary>
        /// Lowest OS version accepted by ValidateOsMinimumVersion; subclasses may raise it.
        /// </summary>
        protected virtual System.Version MinimumOsVersion => new(6, 1, 0);
        protected bool SkipValidation { get; set; }
        protected virtual Dictionary<CommandEntity, Func<bool>> CommandLineParametersRequiredAtRuntime { get; set; }
        protected abstract string InstallLocationKeyName { get; }
        protected List<UpgradeCondition> UpgradeConditions { get; set; }
        protected BaseCommandLineArguments CommandLineConfiguration { get; private set; }
        public IPropertyHandler PropertyHandler { get; set; }
        public virtual IResourceHandler ResourceHandler { get; set; }
        public IFileSystemManager FileSystemManager { get; private set; }
        public ISystemDependencyManager SystemDependencyManager { get; private set; }
        public IFeatureHandler FeatureHandler { get; set; }
        public IBurnLogger Logger { get; protected set; }

        /// <summary>
        /// MSI action names compared case-insensitively with the first data field of each
        /// ActionStart message. On a match, the second data field is shown as the detailed progress
        /// text.
        /// </summary>
        protected virtual List<string> DetailedMsiMessageFilter { get; } = new()
        {
            "StartAllSenseServices", "StopAllSenseServices", "StartService", "StopService", "StopServices",
            "DeferUntilProcessIsClosedOrTimeout", "DeleteDataFiles", "DeleteCertificates"
        };

        /// <summary>
        /// Empty by default. Subclasses add entries that pair a package id with an action-text
        /// fragment; when that action starts and then fails, the resource named by the entry
        /// replaces the generic failure text.
        /// </summary>
        protected virtual List<ActionTextEntity> DetailedMsiMessageCustomErrorFilter { get; } = new()
        {
        };
        public IRimNodeTypeManager RimNodeTypeManager { get; set; }
        public bool IsRollback { get; private set; }
        protected virtual string BaseResource { get; } = "Garvovex.Burn.Localization.CommonStrings";
        /// <summary>
        /// Payload ids for which TrySetOriginalSource has already pointed the engine at the
        /// original setup file. It limits that retry to once per payload. OnStartup creates the
        /// list.
        /// </summary>
        protected virtual List<string> UsedResolveSourcePayloadList { get; set; }
        public string SetupNameWithVersion { get; protected set; }
        /// <summary>
        /// True only for Full and Passive display, set in OnStartup. Every branch choosing between
        /// a window and a silent workflow or a plain engine quit reads it.
        /// </summary>
        public bool HasUi { get; set; }

        /// <summary>
        /// Operation of the last related bundle given to DetectedBundle; its switch runs on this
        /// value.
        /// </summary>
        public RelatedOperation RelatedBundle { get; private set; }
        /// <summary>
        /// One entry per OnDetectRelatedBundle call. OnPlanRelatedBundle and GetVersion look
        /// bundles up in it by product code, and their versions are compared to find superseded
        /// ones.
        /// </summary>
        public List<RelatedBundle> RelatedBundles { get; protected set; }

        /// <summary>
        /// Package ids read from the bundle data in OnStartup; they are compared with
        /// PrerequisitePackages.
        /// </summary>
        public List<string> ExistingWixPackages { get; private set; }

        /// <summary>
        /// Exit code that Run passes to QuitAll when no error window has ended the session. OnError
        /// sets it to the recorded ProgressError code.
        /// </summary>
        public int ExitValue { get; set; }

        /// <summary>
        /// First apply-time failure. The cache, execute and error handlers only fill it while it is
        /// null, so a later failure never replaces the first cause.
        /// </summary>
        protected virtual ProgressErrorEntity ProgressError { get; set; }

        /// <summary>
        /// Latches the first non-null error. Once a value is stored, later assignments are ignored,
        /// including null ones. For example, if an OS check stores a bitness error and detection
        /// then stores a downgrade error, Run still reports the bitness error.
        /// </summary>
        protected virtual ErrorConfiguration PendingError
        {
            get => _pendingError;
            set
            {
                if (_pendingError == null)
                {
                    _pendingError = value;
                }
            }
        }

        /// <summary>
        /// Created on first read with display, resume type and app GUID taken from the command.
        /// Because of this, ProductConfig is never null, and reading it early is enough to fix
        /// those three values.
        /// </summary>
        public ProductConfig ProductConfig => _productConfig ??= new ProductConfig
        {
            Display = CommandProxy.Display,
            ResumeType = CommandProxy.Resume,
            UniqueAppGuid = UniqueAppGuid
        };

        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public ExistingSetupEntity ExistingSetup => _existingSetup ?? (_existingSetup = new ExistingSetupEntity());

        /// <summary>
        /// Hides the base Engine. Any read throws, so all engine calls go through EngineProxy,
        /// which tests can replace with an injected engine.
        /// </summary>
        protected Engine Engine
        {
            get { throw new ArgumentException("You should use EngineProxy instead"); }
        }

        /// <summary>
        /// Hides the base Command in the same way. Any read throws, so command data is read through
        /// CommandProxy.
        /// </summary>
        protected Engine Command
        {
            get { throw new ArgumentException("You should use CommandProxy instead"); }
        }

        /// <summary>
        /// Builds the blocker on first use. It may block until OnStartup has collected the upgrade
        /// conditions.
        /// </summary>
        protected IVersionBlocker VersionBlocker => GetVersionBlocker();

        /// <summary>
        /// Set by ApproveMajorUpgrade when a related bundle is older than the running setup file.
        /// DetectedBundle and OnPlanComplete read it.
        /// </summary>
        protected bool ApprovedUpgrade { get; set; }

        /// <summary>
        /// Set together with a false ApprovedUpgrade when a related bundle has exactly the running
        /// file's version. DetectedBundle then reports that this version is already installed.
        /// </summary>
        protected bool IsSameVersion { get; set; }

        /// <summary>
        /// Set in OnExecuteBegin. From then on, OnProgress stops reporting, so only execute
        /// progress reaches the progress handler.
        /// </summary>
        public bool ReportExecuteProgressOnly { get; set; }

        /// <summary>
        /// Set when a related bundle of type Patch is detected. OnPlanRelatedBundle then decides
        /// the state of every related bundle, and the flag is passed on to the progress handler.
        /// </summary>
        protected bool RelatedPatchDetected { get; set; }

        /// <summary>
        /// Stores the action the flow will run, and logs only when the value actually changes. For
        /// example, Repair changed to Install logs once, while a second Install logs nothing.
        /// </summary>
        public virtual void SetPendingLaunchAction(LaunchAction launchAction)
        {
            bool updated = ProductConfig.PendingLaunchAction != launchAction;
            ProductConfig.PendingLaunchAction = launchAction;
            if (updated)
            {
                Logger.AppendToLog("PendingLaunchAction updated. New value: " + launchAction);
            }
        }

        public int PackageCount => EngineProxy.PackageCount;

        /// <summary>
        /// Returns the injected engine if there is one. Otherwise each read wraps base.Engine in a
        /// new EngineProxy; no wrapper is cached.
        /// </summary>
        public IEngine EngineProxy => _engine ?? new EngineProxy(base.Engine);

        /// <summary>
        /// Returns the injected command if there is one. Otherwise each read builds a new
        /// CommandProxy from the base command's action, resume type, display, relation and
        /// arguments.
        /// </summary>
        public ICommand CommandProxy =>
            _command ?? new CommandProxy(
                base.Command.Action,
                base.Command.Resume,
                base.Command.Display,
                base.Command.Relation,
                base.Command.GetCommandLineArgs());

        protected IProgressHandler ProgressHandler { get; set; }

        protected IBundleManager BundleManager { get; set; }

        public Dictionary<string, IInstallCondition> InstallConditions { get; set; }

        /// <summary>
        /// Number of detected packages that are present or superseded, not counting prerequisites.
        /// A value above zero makes Install (on ARP resume), Repair and Modify open the maintenance
        /// window.
        /// </summary>
        protected int MsisInstalled { get; set; }

        /// <summary>
        /// All parameters are optional so tests can inject a logger, engine and command. Logger may
        /// still be null here until InitializeFlowTools replaces it with FlowTools.BurnLogger. Six
        /// launch actions are registered with their handlers; Run asks ActionFactory for the
        /// handler of the pending action.
        /// </summary>
        protected BootstrapperApp(IBurnLogger logger = null, IEngine engine = null, ICommand command = null)
        {
            _engine = engine;
            _command = command;
            Logger = logger;
            RelatedBundle = default;
            _closing = false;
            RelatedBundles = new List<RelatedBundle>();
            ActionFactory = new ActionFactory();
            ActionFactory.RegisterAction(LaunchAction.Install, InstallAction);
            ActionFactory.RegisterAction(LaunchAction.Uninstall, UninstallAction);
            ActionFactory.RegisterAction(LaunchAction.Modify, ModifyAction);
            ActionFactory.RegisterAction(LaunchAction.Repair, RepairAction);
            ActionFactory.RegisterAction(LaunchAction.Help, HelpAction);
            ActionFactory.RegisterAction(LaunchAction.Layout, LayoutAction);
        }

        /// <summary>
        /// Resets the launch action and the MSI collections. OnStartup calls it first, so the
        /// dictionary and list exist before detect callbacks add to them.
        /// </summary>
        protected virtual void InitProductConfig()
        {
            ProductConfig.PendingLaunchAction = CommandProxy.Action;
            ProductConfig.MsiUpgradeType = RelatedOperation.None;
            ProductConfig.MsiRelatedOperations = new Dictionary<string, RelatedOperation>();
            ProductConfig.TargetMsiEntities = new List<TargetMsiEntity>();
        }

        private CommandValidatorFactory CreateCommandValidatorFactory()
        {
            return new CommandValidatorFactory(GetCommandValidators());
        }

        /// <summary>
        /// Uses the assembly that contains SilentRequiredValidator to find every ICommandValidator
        /// implementation. Subclasses can override this to supply their own validators.
        /// </summary>
        protected virtual IList<ICommandValidator> GetCommandValidators()
        {
            return CreateInstances<ICommandValidator>(typeof(Garvovex.Burn.Common.CommandValidators.SilentRequiredValidator).Assembly).ToList();
        }

        /// <summary>
        /// Scans every type in the assembly, keeps the non-interface types assignable to T, skips
        /// BaseValidator, and creates one instance of each. Each type needs a constructor taking a
        /// single FlowTools argument, and an abstract type would make Activator throw.
        /// </summary>
        private IEnumerable<T> CreateInstances<T>(Assembly assembly) where T : class
        {
            var lookingForType = typeof(T); var createdInstances = new List<T>();
            foreach (var type in assembly.GetTypes().Where(p => lookingForType.IsAssignableFrom(p) && !p.IsInterface))
            {
                if (type == typeof(Garvovex.Burn.Common.CommandValidators.BaseValidator))
                {
                    continue;
                }
                // FlowTools is passed as the only constructor argument, so it must be set before
                // the validator factory is built.
                var typeInstance = Activator.CreateInstance(type, FlowTools) as T;
                createdInstances.Add(typeInstance);
            }
            return createdInstances;
        }

        /// <summary>
        /// Records a user-action error with code -1602 before asking for rollback, so that the
        /// apply-complete text reports a user cancellation. It returns false if apply has already
        /// completed.
        /// </summary>
        public virtual bool Cancel()
        {
            ProgressError = new ProgressErrorEntity { ErrorCode = -1602, ErrorType = BootstrapperApplicationErrorTypes.UserAction };
            return RollBack();
        }

        public void ToggleExitButton(bool enabled)
        {
            FlowTools.MessageHelper.RaiseToggleExitButton(enabled);
        }

        /// <summary>
        /// Under the completion lock, refuses once apply has completed. Otherwise it sets
        /// IsRollback, which makes OnProgress and OnExecuteProgress answer Cancel, and it switches
        /// the UI progress to rollback. Returns whether the rollback was started.
        /// </summary>
        public virtual bool RollBack()
        {
            lock (_completedLockObject)
            {
                WriteDllAndMethodNameToLog(true);
                if (_isCompleted)
                {
                    WriteDllAndMethodNameToLog(false);
                    return false;
                }

                IsRollback = true;
                FlowTools.MessageHelper.RaiseProgressType(ProgressTypeEnum.Rollback);
                WriteDllAndMethodNameToLog(false);
                return true;
            }
        }

        public Dictionary<string, IFeatureSet> GetAllFeatures()
        {
            return FeatureHandler.FeatureSets;
        }

        public string ExistingPostgreSqlBinDir { get; set; }

        /// <summary>
        /// Writes an entry/exit trace for the calling method to the log at Debug level and to
        /// Trace. The prefix is only the millisecond part of the current time (0–999), not a full
        /// timestamp.
        /// </summary>
        protected void WriteDllAndMethodNameToLog(bool started)
        {
            var stackTrace = new StackTrace();
            var logString = string.Empty;
            try
            {
                if (stackTrace.FrameCount > 0)
                {
                    // Frame 0 is this method, so frame 1 is the callback that called it.
                    logString = DateTime.Now.Millisecond + " In method: " + stackTrace.GetFrame(1).GetMethod().Name + (started ? " was started." : " ended.");
                }
            }
            catch (Exception)
            {
                Logger?.AppendToLog("Failed to retrieve dll or method name", LogLevel.Debug);
            }
            // When reading the frame failed, logString is still empty, so an empty entry follows
            // the failure message.
            Logger?.AppendToLog(logString, LogLevel.Debug);
            Trace.WriteLine(logString);
        }

        /// <summary>
        /// Sets up the tools and the validator factory, and releases the plan event in advance
        /// because no engine detection or planning happens in a test; otherwise Run would block
        /// forever.
        /// </summary>
        public void RunInUnitTest()
        {
            InitializeFlowTools();
            CommandValidatorFactory = CreateCommandValidatorFactory();
            PlanCompletedManualResetEvent.Set();
            Run();
        }

        /// <summary>
        /// Logs the OS version, then runs the bitness check and the minimum-version check. The
        /// minimum-version check is skipped when bitness already failed, so only one error is
        /// latched.
        /// </summary>
        protected virtual bool ValidateOs()
        {
            Logger.AppendToLog("OperatingSystem version: " + SystemDependencyManager.GetOsVersion());
            return ValidateOsBitness() && ValidateOsMinimumVersion();
        }

        /// <summary>
        /// Accepts only 64-bit Windows. Otherwise it latches an Environment error whose text names
        /// the product.
        /// </summary>
        protected virtual bool ValidateOsBitness()
        {
            if (SystemDependencyManager.Is64BitOperatingSystem())
            {
                return true;
            }
            var content = string.Format(ResourceHandler.GetStringResource("BUNDLE_INVALID_BITNESS"), ProductConfig.ProductName);
            PendingError = new ErrorConfiguration(content, BootstrapperApplicationErrorTypes.Environment, ExitCodes.InvalidBitness);
            return false;
        }
        /// <summary>
        /// Passes when MinimumOsVersion is at most the OS version. For example, 6.1.0 against
        /// 6.3.9600 compares to -1 and passes, while against 6.0.6002 it compares to 1 and latches
        /// OsVersionNotSupported.
        /// </summary>
        protected virtual bool ValidateOsMinimumVersion()
        {
            if (MinimumOsVersion.CompareTo(SystemDependencyManager.GetOsVersion()) <= 0)
            {
                return true;
            }
            var content = string.Format(ResourceHandler.GetStringResource("BUNDLE_OLD_OS_CONTENT"), ProductConfig.ProductName);
            PendingError = new ErrorConfiguration(content, BootstrapperApplicationErrorTypes.Environment, ExitCodes.OsVersionNotSupported);
            return false;
        }

        /// <summary>
        /// Main flow, entered after OnStartup. It exits early on a duplicate instance, waits for
        /// planning, parses the command line, reports any latched error, applies the patch and
        /// reboot checks, and then runs the launch-action handler. Every exception becomes an error
        /// window or an engine quit. If the session was not already closed, it finally waits for
        /// apply and quits with ExitValue.
        /// </summary>
        protected override void Run()
        {
            try
            {
                Logger.AppendToLog("Running...");
                Logger.AppendToLog("LaunchAction {0}", CommandProxy.Action);
                Logger.AppendToLog("ResumeType " + CommandProxy.Resume);
                Logger.AppendToLog("Display " + CommandProxy.Display);
                // A second instance detected in OnStartup exits with -10. IsApplicationRunning is
                // checked again here and decides between that code and a plain exit with 0.
                if (IsApplicationRunning() && CloseApplication)
                {
                    Logger.AppendToLog("The setup has a pending close due to another process of the same program is running.");
                    QuitAll(-10);
                    return;
                }
                if (CloseApplication)
                {
                    QuitAll(0);
                    return;
                }
                // Copies the command-line action into ProductConfig, which the rest of Run reads
                // instead of the command.
                SetPendingLaunchAction(CommandProxy.Action);
                // Install conditions are evaluated before the wait, using the conditions OnStartup
                // collected from the bundle.
                EvaluateInstallCondition();
                // Blocks until planning has finished, so that every detect and plan callback has
                // had the chance to latch its error before it is checked below.
                PlanCompletedManualResetEvent.WaitOne();
                // The command line is parsed first, then the subclass flow is initialized, then
                // the parsed configuration is handed to the feature and property handlers;
                // HandleConfiguration needs CommandLineConfiguration to be set.
                HandleCommandLine();
                InitializeFlow();
                HandleConfiguration(CommandLineConfiguration);

                // Layout and Help run before any latched error is shown, so both still work on a
                // machine that fails the other checks, and both end the session with exit code 0.
                if (ProductConfig.PendingLaunchAction == LaunchAction.Layout || ProductConfig.PendingLaunchAction == LaunchAction.Help)
                {
                    var action = ActionFactory.GetAction(ProductConfig.PendingLaunchAction);
                    if (action != null)
                    {
                        action.Invoke();
                        QuitAll(0);
                        return;
                    }
                }
                // A latched error stops the session. The only exception is an unknown-upgrade
                // error during Uninstall, which is let through so the related install can still be
                // removed.
                if (PendingError != null)
                {
                    if (PendingError.ExitCode != ExitCodes.UnknownUpgradeScenario || ProductConfig.PendingLaunchAction != LaunchAction.Uninstall)
                    {
                        CreateAndHandOverErrorMessageToUi(PendingError);
                        return;
                    }
                }

                // A patch needs a detected dependent bundle and at least one target MSI. Without
                // them, and unless the run is embedded or an uninstall, it fails with
                // PatchNeedsBaseline; the message names the BASELINEVERSION property when that is
                // a real version string.
                if (ProductConfig.IsPatch)
                {
                    if (!DetectedDependent || ProductConfig.TargetMsiEntities.Count == 0)
                    {
                        if (CommandProxy.Display != Display.Embedded)
	                    {
		                    Logger.AppendToLog("DetectedDependent: " + DetectedDependent + " TargetMsis count " + ProductConfig.TargetMsiEntities.Count);
		                    if (ProductConfig.PendingLaunchAction != LaunchAction.Uninstall)
		                    {
			                    var baselineVersion = PropertyHandler.GetStringProperty("BASELINEVERSION");
			                    var format = FileSystemManager.IsVersionStringRealVersion(baselineVersion)
				                    ? string.Format(ResourceHandler.GetStringResource("ERROR_UPDATE_RUN_BUT_NO_BASELINE_INSTALLED_KNOWN_BASELINE"), baselineVersion)
				                    : ResourceHandler.GetStringResource("ERROR_UPDATE_RUN_BUT_NO_BASELINE_INSTALLED");
			                    CreateAndHandOverErrorMessageToUi(new ErrorConfiguration(format, BootstrapperApplicationErrorTypes.Environment, ExitCodes.PatchNeedsBaseline));
			                    return;
		                    }
	                    }
                    }
                }

                // A resume after a pending reboot is refused with the REBOOT_NEEDED text and the
                // ResumeRebootRequired exit code.
                if (CommandProxy.Resume == ResumeType.RebootPending)
                {
                    Logger.AppendToLog("The following error is the equivalent to the Wix Error " + "0x8007015e – No action was taken as a system reboot is required");
                    const string information = "REBOOT_NEEDED";
                    CreateAndHandOverErrorMessageToUi(new ErrorConfiguration(ResourceHandler.GetStringResource(information), BootstrapperApplicationErrorTypes.Environment, ExitCodes.ResumeRebootRequired));
                    return;
                }
                // An unknown upgrade blocks the action unless the action is Uninstall or the run
                // is embedded, where an outer bundle drives the session.
                if (!UnknownUpgradeFound ||
                    ProductConfig.PendingLaunchAction == LaunchAction.Uninstall ||
                    CommandProxy.Display == Display.Embedded)
                {
                    // The install-directory hook runs just before the action handler, which may
                    // show the window that uses it.
                    UpdateInstalldirProperty();
                    var nextAction = ActionFactory.GetAction(ProductConfig.PendingLaunchAction);
                    if (nextAction != null)
                    {
                        nextAction.Invoke();
                    }
                }
            }
            catch (UserValidationFailedException ex)
            {
                Logger.AppendToLog("Failed to validate user {0}. Please verify the credentials.", ex.UserName);
                CreateAndHandOverErrorMessageToUi(new ErrorConfiguration(ex.Message,
                    BootstrapperApplicationErrorTypes.Fatal,
                    ExitCodes.UserValidationFailed));
            }
            catch (CommandValidationFailedException ex)
            {
                // Only the first text of the failing command is logged.
                Logger.AppendToLog("Validation of command {0} failed. {1}", ex.CommandEntity.CommandText[0], ex.Message);
                Logger.AppendToLog("Stack trace: " + ex.StackTrace);
                CreateAndHandOverErrorMessageToUi(new ErrorConfiguration(ex.Message,
                    BootstrapperApplicationErrorTypes.Fatal,
                    ExitCodes.Unknown));
            }
            catch (CommandLineException ex)
            {
                CreateAndHandOverErrorMessageToUi(new ErrorConfiguration(ex.Message,
                    BootstrapperApplicationErrorTypes.CommandLine,
                    ExitCodes.CommandLineArgumentNotFound));
            }
            catch (Exception ex)
            {
                Logger.AppendToLog("Exception. Message: " + ex.Message);
                Logger.AppendToLog("Stack trace: " + ex.StackTrace);
                CreateAndHandOverErrorMessageToUi(new ErrorConfiguration(ex.Message,
                        BootstrapperApplicationErrorTypes.Fatal,
                        ExitCodes.Unknown));
            }

            // ApplyCompleteManualResetEvent exists only if OnApplyBegin ran. Waiting here keeps
            // QuitAll from ending the engine while apply is still running.
            if (ApplyCompleteManualResetEvent != null)
            {
                Logger.AppendToLog("Verifying that apply has completed...");
                ApplyCompleteManualResetEvent.WaitOne();
                Logger.AppendToLog("Verifyed that apply has completed...");
            }
            WriteDllAndMethodNameToLog(false);

            // When an error window has already quit the engine, a second quit is skipped.
            if (!_closing)
            {
                QuitAll(ExitValue);
            }
        }

        /// <summary>
        /// Hook for subclasses to prepare their flow; Run ignores the returned value.
        /// </summary>
        protected virtual bool InitializeFlow()
        {
            return false;
        }

        /// <summary>
        /// Builds a CommandLineManager from the product config, UI mode, raw arguments, validators,
        /// parser and the bundle configuration type. Its parsed entities become
        /// CommandLineConfiguration. Parse and validation failures come out as the exceptions that
        /// Run catches.
        /// </summary>
        private void HandleCommandLine()
        {
            var commandLineParser = new CommandLineParser();
            var commandLineManager = new CommandLineManager(
                ProductConfig,
                HasUi,
                CommandProxy.CommandLineArgs.ToList(),
                CommandValidatorFactory,
                commandLineParser,
                BundleConfigurationType,
                ResourceHandler);
            var commandEntities = commandLineManager.ParseCommandLine();
            var configuration = CreateCommandLineConfiguration(commandEntities);
            CommandLineConfiguration = configuration;
        }

        /// <summary>
        /// Subclasses can return a derived argument type built from the same parsed commands.
        /// </summary>
        protected virtual BaseCommandLineArguments CreateCommandLineConfiguration(List<CommandEntity> commands)
        {
            return CommandHelper.CreateConfiguration<BaseCommandLineArguments>(commands);
        }

        /// <summary>
        /// Gives the parsed arguments to the feature and property handlers. The feature handler
        /// receives the original command action, not the pending one.
        /// </summary>
        protected virtual void HandleConfiguration(BaseCommandLineArguments configuration)
        {
            FeatureHandler.HandleBaseBundleConfiguration(configuration, CommandProxy.Action);
            PropertyHandler.HandleBaseBundleConfiguration(configuration);
        }

        /// <summary>
        /// Subclasses can return their own bundle manager; this one reads the bundle at BundleUri
        /// through the current handlers.
        /// </summary>
        protected virtual IBundleManager GetBundleManager()
        {
            return new Bootstrapper.Application.Common.BundleManager(FeatureHandler, PropertyHandler, Logger, ResourceHandler, BundleUri);
        }

        /// <summary>
        /// Throws on the first prerequisite missing from the bundle. For example, prerequisites
        /// ["NetFx48Full"] against packages ["A", "B"] throw with a message naming NetFx48Full.
        /// </summary>
        private static void ComparePrerequisitesToWixPackages(IEnumerable<string> prerequisitePackages, ICollection<string> existingWixPackages)
        {
            foreach (var prerequisitePackageName in prerequisitePackages.Where(s => !existingWixPackages.Contains(s)))
            {
                throw new ValidationException("Mismatch between prerequisites packages and wix packages. The package " + prerequisitePackageName + " does not exist");
            }
        }

        /// <summary>
        /// Returns the name of the folder that contains BundleTempDirectory. For example, a temp
        /// directory C:\Temp\abc\sub yields "abc". Failures are logged and leave the value empty,
        /// so a later read retries.
        /// </summary>
        public virtual System.String BundleProductGuid
        {
            get
            {
                if (string.IsNullOrEmpty(_bundleProductGuid))
                {
                    try
                    {
                        var directoryInfo = new DirectoryInfo(BundleTempDirectory);
                        if (directoryInfo.Parent != null)
                        {
                            _bundleProductGuid = directoryInfo.Parent.Name;
                        }
                    }
                    catch (Exception)
                    {
                        Logger.AppendToLog("Failed to retrive BundleProductGuid");
                    }
                }
                return _bundleProductGuid;
            }
        }

        /// <summary>
        /// Runs on each ActionStart message. It keeps LastActionStartText up to date and remembers
        /// the last action that matches a custom-error filter entry, so that a later failure can be
        /// tied to it.
        /// </summary>
        private void ApplyCustomErrorFilter(string packageId, string message)
        {
            // The rollback message is checked before LastActionStartText is updated, so
            // LastActionStartText still holds the action that started before rollback, and the
            // custom error is tried against that action.
            if (message.Contains(": Rollback. Rolling back action:"))
            {
                CanUpdateLastActionStartText = false;
                TrySetCustomMsiErrorMessage();
            }
            if (CanUpdateLastActionStartText)
            {
                LastActionStartText = message;
            }

            // An entry matches only when the package id is equal and the message contains ":
            // <fragment>. ". When several entries match, the last one wins.
            foreach (var actionTextEntity in DetailedMsiMessageCustomErrorFilter)
            {
                if (packageId != actionTextEntity.PackageName || !message.Contains(": " + actionTextEntity.ActionTextFragment + ". "))
                {
                    continue;
                }
                CurrentActionTextEntity = actionTextEntity;
                CustomMsiErrorActionText = message;
            }
        }

        /// <summary>
        /// Builds the text shown after apply. A zero status with a required restart adds the
        /// restart notice. ProgressError then adds a cancellation, download-failure or
        /// concurrent-install text according to its type; any other type adds nothing.
        /// </summary>
        private string GetApplyCompleteErrorMessage(int status, ApplyRestart restart)
        {
            var errorMessage = "";
            if (status == 0)
            {
                errorMessage = restart == ApplyRestart.RestartRequired ? ResourceHandler.GetStringResource("RESTART_REQUIRED_TEXT") + Environment.NewLine : string.Empty;
            }
            if (ProgressError == null)
            {
                return errorMessage;
            }
            switch (ProgressError.ErrorType)
            {
                case BootstrapperApplicationErrorTypes.UserAction:
                    errorMessage += errorMessage + ResourceHandler.GetStringResource("FAILURE_VIEW_USER_CANCELLED_TEXT") + Environment.NewLine;
                    break;
                case BootstrapperApplicationErrorTypes.DownloadFailed:
                    var containerName = string.Empty;
                    try
                    {
                        // A download failure names the feature set's display name. When the
                        // package id has no feature set, the lookup throws and the raw package id
                        // is used instead.
                        containerName = FeatureHandler.FeatureSets[ProgressError.FailingMsiName].DisplayName;
                    }
                    catch (Exception)
                    {
                        Logger.AppendToLog("Failed to retrieve the full msi name of " + ProgressError.FailingMsiName);
                    }
                    errorMessage += errorMessage + string.Format(ResourceHandler.GetStringResource("FAILURE_VIEW_DOWNLOAD_FAILED_TEXT"), string.IsNullOrEmpty(containerName) ? ProgressError.FailingMsiName : containerName) + Environment.NewLine;
                    break;
                case BootstrapperApplicationErrorTypes.Fatal:
                    // Only the low 16 bits are compared. For example, status 0x80070652 masks to
                    // 0x0652, which equals 1618, so the concurrent-install text is added.
                    if ((status & _msiErrorCodeMask) == 1618)
                    {
                        errorMessage += errorMessage + ResourceHandler.GetStringResource("FAILURE_OTHER_MSI_RUNNING");
                    }
                    break;
            }
            return errorMessage;
        }

        /// <summary>
        /// Logs the code and tells the engine to quit; QuitAll itself shows nothing to the user.
        /// </summary>
        public void QuitAll(int exitCode)
        {
            Logger?.AppendToLog("About to quit this session (with exit code " + exitCode + ").");
            EngineProxy.Quit(exitCode);
        }

        /// <summary>
        /// Logs the error. Without a UI it quits the engine with the error's exit code. With a UI
        /// it marks the session as closing, shows a window titled by error type, and then quits. A
        /// second call after closing only logs.
        /// </summary>
        public void CreateAndHandOverErrorMessageToUi(ErrorConfiguration errorConfiguration)
        {
            var errorInformation = ParseErrorMessage(errorConfiguration.ExitCode, errorConfiguration.ErrorMessage);
            Logger.AppendToLog(errorInformation);

            if (_closing)
            {
                return;
            }
            if (!HasUi)
            {
                EngineProxy.Quit((int)errorConfiguration.ExitCode);
                return;
            }

            // Set before the window is shown, so a second error raised while it is open only logs.
            _closing = true;

            string title;
            switch (errorConfiguration.ErrorType)
            {
                case BootstrapperApplicationErrorTypes.Fatal:
                    title = ResourceHandler.GetStringResource("BOOTSTRAPPER_APPLICATION_ERROR_TYPE_FATAL");
                    break;
                case BootstrapperApplicationErrorTypes.Environment:
                    title = ResourceHandler.GetStringResource("BOOTSTRAPPER_APPLICATION_ERROR_TYPE_ENVIRONMENT");
                    break;
                case BootstrapperApplicationErrorTypes.UserAction:
                    title = ResourceHandler.GetStringResource("BOOTSTRAPPER_APPLICATION_ERROR_TYPE_USER_ACTION");
                    break;
                // Only Fatal, Environment and UserAction have a title; any other type throws
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(errorConfiguration.ErrorType.ToString(),
                        "The bootstrapperapplication error type does not exist.");
            }

            var linktext = ResourceHandler.GetStringResource("FAILURE_VIEW_LINKTEXT");
            DisplayErrorMessage(SetupNameWithVersion + " - " + title, errorInformation, linktext);
            EngineProxy.Quit((int)errorConfiguration.ExitCode);
        }

        /// <summary>
        /// Wraps the message for three exit codes and returns it unchanged for all others. For
        /// example, NotImplemented with "Patch" yields "Patch is yet to be implemented."
        /// </summary>
        private static string ParseErrorMessage(ExitCodes exitCodes, string errorInformation)
        {
            switch (exitCodes)
            {
                case ExitCodes.MinorUpgrade:
                    return "Minor upgrade: " + errorInformation;
                case ExitCodes.NotImplemented:
                    return errorInformation + " is yet to be implemented.";
                case ExitCodes.CommandLineArgumentNotFound:
                    return "The command line argument " + errorInformation + " was never parsed. " +
                           "Reason: argument does not exist. " +
                           "Please find valid arguments by running the setup with the -? argument. " +
                           "Quitting...";
                default:
                    return errorInformation;
            }
        }

        /// <summary>
        /// Plans and then applies the given action. A zero window handle is passed as the parent
        /// for engine dialogs.
        /// </summary>
        public void ApplyLaunchAction(LaunchAction launchAction)
        {
            var parentHandle = new IntPtr(0);
            Logger.AppendToLog(launchAction + " about to be applied.");
            Logger.AppendToLog("PackageCount: " + EngineProxy.PackageCount.ToString(CultureInfo.InvariantCulture));
            EngineProxy.Plan(launchAction);
            EngineProxy.Apply(parentHandle);
        }

        /// <summary>
        /// UniqueAppGuid must parse as a GUID, otherwise the constructor throws.
        /// IsApplicationRunning catches that and treats the app as not running.
        /// </summary>
        protected virtual Guid GetAppGuid()
        {
            return new Guid(UniqueAppGuid);
        }

        /// <summary>
        /// Builds the blocker once from the collected upgrade conditions. Waiting on the event
        /// makes a caller on the engine thread block until OnStartup has filled UpgradeConditions.
        /// </summary>
        protected virtual IVersionBlocker GetVersionBlocker()
        {
            if (_versionBlocker != null)
            {
                return _versionBlocker;
            }
            UpgradeConditionsRetrievedManualResetEvent.WaitOne();
            _versionBlocker = new VersionBlocker(
                UpgradeConditions,
                ResourceHandler,
                Logger,
                CommandProxy.Display,
                ProductConfig.ProductName);
            return _versionBlocker;
        }

        /// <summary>
        /// Reuses the property and feature handlers already held by FlowTools or creates new ones,
        /// then writes them back so that both sides share the same instances. Logger is replaced by
        /// FlowTools.BurnLogger. ResourceHandler must already be set, because a new FeatureHandler
        /// receives it.
        /// </summary>
        public virtual void InitializeFlowTools()
        {
            FlowTools.BurnLogger.Engine = EngineProxy;
            PropertyHandler = FlowTools.PropertyHandler ?? new PropertyHandler(EngineProxy);
            FeatureHandler = FlowTools.FeatureHandler ?? new FeatureHandler(FlowTools.BurnLogger, PropertyHandler, ResourceHandler);
            FlowTools.PropertyHandler = PropertyHandler;
            FlowTools.FeatureHandler = FeatureHandler;
            FileSystemManager = FlowTools.FileSystemManager;
            SystemDependencyManager = FlowTools.SystemDependencyManager;
            Logger = FlowTools.BurnLogger;
        }

        /// <summary>
        /// Turns the operation Burn reports for a related bundle into a latched error or a flag.
        /// OnDetectRelatedBundle calls it after HandleBundleVersion has set ApprovedUpgrade and
        /// IsSameVersion. It does nothing when the session is about to close as a duplicate
        /// instance.
        /// </summary>
        protected virtual void DetectedBundle(DetectRelatedBundleEventArgs eventArgs)
        {
            if (CloseApplication)
            {
                return;
            }
            RelatedBundle = eventArgs.Operation;
            Logger.AppendToLog("RelatedOperation: " + eventArgs.Operation + " RelationType: " + eventArgs.RelationType);

            switch (RelatedBundle)
            {
                // A downgrade is refused unless the run is embedded, where the outer bundle
                // decides.
                case RelatedOperation.Downgrade:
                    if (CommandProxy.Display == Display.Embedded)
                    {
                        Logger.AppendToLog("Accepting downgrade since display level is embedded");
                        break;
                    }
                    UnknownUpgradeFound = true;
                    PendingError = new ErrorConfiguration(ResourceHandler.GetStringResource("ERROR_DOWNGRADE"),
                        BootstrapperApplicationErrorTypes.Environment,
                        ExitCodes.ProductDowngrade);
                    break;

                // Same version installed again: refused unless the version check approved the
                // upgrade; because IsSameVersion is set, equal versions are refused.
                case RelatedOperation.Install:
                    Logger.AppendToLog("Previous instance of current version detected");
                    if (!ApprovedUpgrade && IsSameVersion)
                    {
                        PendingError = new ErrorConfiguration(ResourceHandler.GetStringResource("ERROR_VERSION_ALREADY_INSTALLED"),
                            BootstrapperApplicationErrorTypes.Environment,
                            ExitCodes.Unknown);
                    }
                    break;

                // The blocker may refuse any upgrade first. Because the setter keeps an earlier
                // error, the return also happens when some other error was already pending. An
                // upgrade that ApproveMajorUpgrade did not approve is refused as unknown.
                case RelatedOperation.MajorUpgrade:
                case RelatedOperation.MinorUpdate:
                    Logger.AppendToLog("Existing version detected.");
                    PendingError = VersionBlocker.BlockIfAllUpgradesDisabled(eventArgs.Version, null);
                    if (PendingError != null)
                    {
                        return;
                    }
                    if (!ApprovedUpgrade)
                    {
                        UnknownUpgradeFound = true;
                        PendingError = new ErrorConfiguration(ResourceHandler.GetStringResource("ERROR_UNKNOWN_MAJOR_UPGRADE_SCENARIO"),
                            BootstrapperApplicationErrorTypes.Environment,
                            ExitCodes.NotImplemented);
                    }
                    break;

                // With no operation, the relation type decides: a patch is only logged, a
                // dependent sets DetectedDependent, and any other relation is accepted only for
                // patches or approved upgrades.
                case RelatedOperation.None:
                    if (CommandProxy.Display == Display.Embedded)
                    {
                        Logger.AppendToLog("This session is an embedded uninstall of another version of the main package or a related patch.");
                    }
                    else
                    {
                        switch (eventArgs.RelationType)
                        {
                            case RelationType.Patch:
                                Logger.AppendToLog("A related patch was detected.");
                                break;
                            case RelationType.Dependent:
                                Logger.AppendToLog("Dependent of the patch detected.");
                                DetectedDependent = true;
                                break;
                            default:
                                if (ProductConfig.IsPatch)
                                {
                                    break;
                                }
                                if (!ApprovedUpgrade)
                                {
                                    UnknownUpgradeFound = true;
                                    PendingError = new ErrorConfiguration(ResourceHandler.GetStringResource("ERROR_UNKNOWN_UPGRADE_SCENARIO"),
                                        BootstrapperApplicationErrorTypes.Environment,
                                        ExitCodes.UnknownUpgradeScenario);
                                }
                                else
                                {
                                    Logger.AppendToLog("This detected related non patch package passed relation verification.");
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the error in the product's message window, with a link to the Burn log taken from
        /// WixBundleLog. If the window throws InvalidOperationException, a WinForms MessageBox is
        /// used instead; any other failure only logs.
        /// </summary>
        protected virtual void DisplayErrorMessage(string title, string information, string linkText)
        {
            Logger.AppendToLog("Displaying error message. Title: " + title + " Information: " + information);
            try
            {
                var args = new MessageWindowArgs(FlowTools, SetupNameWithVersion, title, information, false, string.Empty)
                {
                    LinkPath = PropertyHandler.GetStringProperty("WixBundleLog"),
                    LinkText = linkText,
                    ProductImage = ProductImage
                };
                MessageWindow.ShowWindow(args);
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show(information, title);
            }
            catch (Exception)
            {
                Logger.AppendToLog("Failed to display error message. Writing to log instead.");
                Logger.AppendToLog("Title: " + title + " information: " + information);
            }
        }

        /// <summary>
        /// Only a fresh install (not a resume from Add/Remove Programs) checks the install
        /// conditions. A condition that evaluates to true blocks the install with its own message,
        /// and because of the latch the first such condition decides the text.
        /// </summary>
        private void EvaluateInstallCondition()
        {
            if (ProductConfig.PendingLaunchAction == LaunchAction.Install && CommandProxy.Resume != ResumeType.Arp)
            {
                foreach (var installCondition in InstallConditions)
                {
                    var condition = installCondition.Value;
                    var conditionEvaluatesToTrue = condition.Evaluate();
                    Logger.AppendToLog("Evaluated install condition " + installCondition.Key + " to " + conditionEvaluatesToTrue);
                    if (conditionEvaluatesToTrue)
                    {
                        PendingError = new ErrorConfiguration(condition.DisplayMessage,
                            BootstrapperApplicationErrorTypes.Environment,
                            ExitCodes.InstallConditionNotMet);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when another process holds the mutex named after the app GUID. Help skips
        /// the check so several help windows can open. Any exception is logged and treated as not
        /// running.
        /// </summary>
        public bool IsApplicationRunning()
        {
            var isApplicationRunning = false;
            try
            {
                if (CommandProxy.Action == LaunchAction.Help)
                {
                    return false;
                }
                // Format "N" gives 32 hex digits without hyphens or braces, which is used as the
                // mutex name.
                var uniqueAppGuid = GetAppGuid().ToString("N");
                _mutex = SystemDependencyManager.GetMutex(uniqueAppGuid);
                isApplicationRunning = SystemDependencyManager.IsApplicationRunning(_mutex);
            }
            catch (Exception ex)
            {
                Logger.AppendToLog(ex.ToString(), LogLevel.Debug);
                Logger.AppendToLog("Failed to determine if there is sibling process currently running. Continuing anyway...");
            }
            return isApplicationRunning;
        }

        /// <summary>
        /// Empty hook that Run calls just before the launch action; subclasses use it to set the
        /// install directory property.
        /// </summary>
        protected virtual void UpdateInstalldirProperty()
        {
        }

        /// <summary>
        /// Evaluates the features for the pending action, then either shows a window or runs the
        /// silent workflow.
        /// </summary>
        protected virtual void InstallAction()
        {
            Logger.AppendToLog("LaunchAction Install detected.");
            FeatureHandler.Evaluate(ProductConfig.PendingLaunchAction);

            if (HasUi)
            {
                // On an ARP resume with product packages installed, the maintenance window is
                // shown instead of the install window.
                if (CommandProxy.Resume == ResumeType.Arp && MsisInstalled > 0)
                {
                    MaintenanceWindow.ShowWindow();
                    return;
                }
                InstallWindow.ShowWindow();
            }
            else
            {
                // In silent mode, an ExitApplicationException from the workflow ends the session
                // with its own exit code.
                try
                {
                    var workflowManager = GetWorkflowManager();
                    SilentAction(workflowManager);
                }
                catch (ExitApplicationException ex)
                {
                    Logger.AppendToLog("Going to exit application. Reason: " + ex.Message);
                    Logger.AppendToLog("Exit application with " + ex.ExitCode);
                    QuitAll((int)ex.ExitCode);
                }
            }
        }

        /// <summary>
        /// Subclasses provide the manager that runs the silent activities.
        /// </summary>
        protected abstract IWorkflowManager GetWorkflowManager();

        /// <summary>
        /// By default every silent action runs the same SilentSetupActivity; subclasses can choose
        /// per action.
        /// </summary>
        protected virtual void SilentAction(IWorkflowManager workflowManager)
        {
            workflowManager.StartWorkflow(SilentSetupActivity);
        }

        /// <summary>
        /// Uninstall shows the maintenance window with a UI, or runs the silent workflow without
        /// one.
        /// </summary>
        protected virtual void UninstallAction()
        {
            Logger.AppendToLog("LaunchAction Uninstall detected.");
            if (HasUi)
            {
                MaintenanceWindow.ShowWindow();
            }
            else
            {
                var workflowManager = GetWorkflowManager();
                SilentAction(workflowManager);
            }
        }

        /// <summary>
        /// Without installed product packages there is nothing to repair, so with a UI the action
        /// is switched to Install and the install window is shown.
        /// </summary>
        protected virtual void RepairAction()
        {
            Logger.AppendToLog("LaunchAction Repair detected.");
            if (HasUi)
            {
                if (MsisInstalled > 0)
                {
                    MaintenanceWindow.ShowWindow();
                }
                else
                {
                    SetPendingLaunchAction(LaunchAction.Install);
                    InstallWindow.ShowWindow();
                }
            }
            else
            {
                var workflowManager = GetWorkflowManager();
                SilentAction(workflowManager);
            }
        }

        /// <summary>
        /// Same choice as RepairAction: with no installed product packages, Modify becomes an
        /// Install.
        /// </summary>
        protected virtual void ModifyAction()
        {
            Logger.AppendToLog("LaunchAction Modify detected.");
            if (HasUi)
            {
                if (MsisInstalled > 0)
                {
                    MaintenanceWindow.ShowWindow();
                }
                else
                {
                    SetPendingLaunchAction(LaunchAction.Install);
                    InstallWindow.ShowWindow();
                }
            }
            else
            {
                var workflowManager = GetWorkflowManager();
                SilentAction(workflowManager);
            }
        }

        /// <summary>
        /// Shows the command-line help in the message window, with a link to the help file in the
        /// bundle temp directory. Run quits with 0 afterwards.
        /// </summary>
        protected virtual void HelpAction()
        {
            Logger.AppendToLog("LaunchAction" + "." + LaunchAction.Help.ToString() + " detected, displaying command line help...");
            var args = new MessageWindowArgs(FlowTools, SetupNameWithVersion, ResourceHandler.GetStringResource("COMMANDLINE_HELP_VIEW_HEADER_TEXT").ToUpperInvariant(),
                ResourceHandler.GetStringResource("COMMANDLINE_HELP_VIEW_MESSAGE_TEXT"), true, BundleTempDirectory + FileConstants.COMMAND_LINE_HELP_FILENAME)
            {
                ProductImage = ProductImage
            };
            MessageWindow.ShowWindow(args);
        }

        /// <summary>
        /// Extracts the setup's contents by running Dark.exe from the bundle temp directory and
        /// waiting for it to finish. It always ends the session, with the tool's exit code or with
        /// -7777 when anything throws.
        /// </summary>
        protected virtual void LayoutAction()
        {
            int exitCode;
            try
            {
                Logger.AppendToLog("LaunchAction" + "." + LaunchAction.Layout + " detected, Extracting data (including msi files) from the setup.exe...");
                var setupPath = PropertyHandler.GetStringProperty("WixBundleOriginalSource");
                var darkPath = BundleTempDirectory + "\\Dark.exe";
                var extractionPath = PropertyHandler.GetStringProperty("WixBundleLayoutDirectory");

                // Without a layout directory from the engine, a new folder under the temp path is
                // used, named "<SetupNameWithVersion>_<new GUID>", so repeated runs do not
                // collide.
                if (extractionPath == "")
                {
                    var tempPath = Path.GetTempPath().TrimEnd('\\');
                    extractionPath = tempPath + "\\" + SetupNameWithVersion + "_" + Guid.NewGuid();
                    Logger.AppendToLog("Creating a temp subdir instead: " + extractionPath);
                }

                // Both paths are quoted so that spaces survive. For example, C:\a b\setup.exe and
                // C:\out give: "C:\a b\setup.exe" -x "C:\out".
                var arguments = "\"" + setupPath + "\"" + " -x " + "\"" + extractionPath + "\"";
                var darkProcess = Process.Start(new ProcessStartInfo
                {
                    FileName = darkPath,
                    Arguments = arguments,
                    CreateNoWindow = true
                });
                darkProcess.WaitForExit();
                if (darkProcess.ExitCode == 0)
                {
                    Logger.AppendToLog("Setup.exe contents successfully extracted to " + extractionPath);
                }
                else
                {
                    Logger.AppendToLog("Error extracting contents of " + setupPath + " to " + extractionPath);
                }

                exitCode = darkProcess.ExitCode;
            }
            catch (Exception)
            {
                exitCode = -7777;
            }
            QuitAll(exitCode);
        }

        protected abstract string Uninstall32BitBaseKey { get; }
        public abstract Type BundleConfigurationType { get; }
        public abstract string BundleTempDirectory { get; }

        /// <summary>
        /// Runs before Run. It resets the config, hooks source resolution, sets up the tools,
        /// checks for a duplicate instance and the OS, and starts detection; it then reads version
        /// data, upgrade and install conditions, feature sets and packages, latching any problem in
        /// PendingError. A failure anywhere latches a generic fatal error instead of throwing into
        /// the engine.
        /// </summary>
        protected override void OnStartup(StartupEventArgs args)
        {
            var detectStarted = false;
            try
            {
                // Must come first so that the detect callbacks find the MSI collections created.
                InitProductConfig();
                ResolveSource += OnResolveSource;
                UsedResolveSourcePayloadList = new List<string>();
                // ResourceHandler is used before InitializeFlowTools, so subclasses must set it
                // before startup.
                ProductConfig.ProductName = ResourceHandler.GetStringResource("PRODUCT_NAME");
                // Sets up the tools before the duplicate-instance check, which needs
                // SystemDependencyManager, and before any logging through Logger.
                InitializeFlowTools();
                if (IsApplicationRunning() && CommandProxy.Display != Display.Embedded)
                {
                    CloseApplication = true;
                }
                Logger.AppendToLog("Common Garvovex bootstrapper application started.");
                Helper.BootstrapperApp = this;
                Helper.Logger = Logger;
                InstallConditions = new Dictionary<string, IInstallCondition>();
                // The result is not used; a failed OS check acts only through the latched
                // PendingError that Run reports.
                ValidateOs();
                // Detection is started before the bundle data below is read. The detect callbacks
                // that need upgrade conditions wait on UpgradeConditionsRetrievedManualResetEvent
                // until it is set further down.
                EngineProxy.Detect();
                // From here on, planning will release the plan event, so the catch block below
                // must not release it as well.
                detectStarted = true;
                SetupFileName = Process.GetCurrentProcess().MainModule.FileName;

                // Only Full and Passive count as UI runs; every other display level is handled as
                // silent.
                HasUi = CommandProxy.Display == Display.Full
                        || CommandProxy.Display == Display.Passive;

                PropertyHandler.AddStringProperty("UNIQUEAPPGUID", UniqueAppGuid);

                // The product version of the running exe becomes ProductConfig.Version, which
                // HandleBadlyCachedSource, the window title and the version blocker use.
                _setupFileVersionInfo = Process.GetCurrentProcess().MainModule.FileVersionInfo;
                ProductConfig.Version = _setupFileVersionInfo.ProductVersion;
                ProductConfig.ProductNameWithPublicVersion = _setupFileVersionInfo.ProductName;

                // Only a resumed session can have a cached copy of the setup whose version differs
                // from the running one.
                if (CommandProxy.Resume != ResumeType.None)
                {
                    HandleBadlyCachedSource();
                }
                // The IsPatch bundle property is compared case-insensitively with "true"; any
                // other value means not a patch.
                ProductConfig.IsPatch = PropertyHandler.GetStringProperty("IsPatch").Equals("true", StringComparison.InvariantCultureIgnoreCase);
                BundleManager = GetBundleManager();
                try
                {
                    UpgradeConditions = new List<UpgradeCondition>();
                    BundleManager.CollectUpgradeConditionsFromBundle(UpgradeConditions);
                    // Released right after the upgrade conditions are read, before the install
                    // conditions, so that waiting detect callbacks can continue as early as
                    // possible.
                    UpgradeConditionsRetrievedManualResetEvent.Set();
                    BundleManager.CollectInstallConditionsFromBundle(InstallConditions);
                }
                catch (MalformedBundleXmlException ex)
                {
                    Logger.AppendToLog(ex.ToString());
                    PendingError = new ErrorConfiguration(ex.ToString(), BootstrapperApplicationErrorTypes.Fatal, ExitCodes.ExceptionGeneral);
                    // Also released on malformed XML, otherwise GetVersionBlocker would wait
                    // forever.
                    UpgradeConditionsRetrievedManualResetEvent.Set();
                }

                try
                {
                    Logger.AppendToLog("About to collect the feature sets and set their states to the default values.");
                    BundleManager.CollectFeatureSetsFromBundle(FeatureHandler.FeatureSets, BundleTempDirectory, ResourceHandler);
                }
                catch (MalformedBundleXmlException ex)
                {
                    Logger.AppendToLog(ex.ToString());
                    PendingError = new ErrorConfiguration(ex.ToString(), BootstrapperApplicationErrorTypes.Fatal, ExitCodes.ExceptionGeneral);
                }
                ExistingWixPackages = Helper.GetAllWixPackageIds(BundleTempDirectory);
                try
                {
                    // Patch bundles need not contain the prerequisite packages, so the comparison
                    // is skipped for them.
                    if (!ProductConfig.IsPatch)
                    {
                        ComparePrerequisitesToWixPackages(PrerequisitePackages, ExistingWixPackages);
                    }
                }
                catch (ValidationException ex)
                {
                    Logger.AppendToLog(ex.ToString());
                    PendingError = new ErrorConfiguration(ex.Message, BootstrapperApplicationErrorTypes.Fatal, ExitCodes.Unknown);
                }
                Logger.AppendToLog(_setupFileVersionInfo.ProductName + " started. ProductVersion: " + ProductConfig.Version);
                SetupNameWithVersion = string.Format(ResourceHandler.GetStringResource("WINDOW_TITLE"), ProductConfig.ProductName, ProductConfig.Version);
                // A factory already set, for example by RunInUnitTest or a subclass, is kept.
                CommandValidatorFactory = CommandValidatorFactory ?? CreateCommandValidatorFactory();
                WriteDllAndMethodNameToLog(false);

                base.OnStartup(args);
            }
            catch (Exception ex)
            {
                PendingError = new ErrorConfiguration(ResourceHandler.GetStringResource("ERROR_UNKNOWN_FATAL_ERROR"), BootstrapperApplicationErrorTypes.Unknown, ExitCodes.Unknown);
                Logger.AppendToLog(ex.ToString());
                // Without a detection no plan follows, so Run must not wait for one.
                if (!detectStarted)
                {
                    PlanCompletedManualResetEvent.Set();
                }
            }
        }

        /// <summary>
        /// Trace-only override; the following detect overrides that only call the base and log
        /// follow the same pattern.
        /// </summary>
        protected override void OnDetectBegin(DetectBeginEventArgs args)
        {
            WriteDllAndMethodNameToLog(false);
            base.OnDetectBegin(args);
        }

        /// <summary>
        /// Records the operation of each related MSI package. For product packages facing a major
        /// or minor upgrade, the version blocker is asked first; when it blocks, the method returns
        /// before the package is recorded and before the base handler runs.
        /// </summary>
        protected override void OnDetectRelatedMsiPackage(DetectRelatedMsiPackageEventArgs args)
        {
            Logger.AppendToLog("An MSI package related to " + args.PackageId + " already exists on the machine (version " + args.Version + ", product code " + args.ProductCode + "). This will trigger a " + args.Operation + " of that package.");

            if (!PrerequisitePackages.Contains(args.PackageId))
            {
                if (args.Operation == RelatedOperation.MajorUpgrade || args.Operation == RelatedOperation.MinorUpdate)
                {
                    if (PrerequisitePackages != null)
                    {
                        // Because the setter keeps an earlier error, the return also happens when
                        // some other error was already pending.
                        PendingError = VersionBlocker.BlockIfAllUpgradesDisabled(args.Version, args.PackageId);
                        if (PendingError != null)
                        {
                            return;
                        }
                    }
                }
            }
            // Dictionary.Add throws if the same package id is reported twice.
            ProductConfig.MsiRelatedOperations.Add(args.PackageId, args.Operation);
            WriteDllAndMethodNameToLog(false);

            base.OnDetectRelatedMsiPackage(args);
        }

        protected override void OnDetectMsiFeature(DetectMsiFeatureEventArgs args)
        {
            base.OnDetectMsiFeature(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnDetectPackageBegin(DetectPackageBeginEventArgs args)
        {
            base.OnDetectPackageBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Passes each package's detected state to the feature handler and counts the present or
        /// superseded product packages into MsisInstalled. Prerequisites are matched
        /// case-insensitively here.
        /// </summary>
        protected override void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
        {
            FeatureHandler.SetPackageState(args.PackageId, args.State);

            if (FeatureHandler.IsPresentOrSuperseeded(args.State) &&
                !PrerequisitePackages.Contains(args.PackageId, StringComparer.InvariantCultureIgnoreCase))
            {
                MsisInstalled++;
            }

            base.OnDetectPackageComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnDetectPriorBundle(DetectPriorBundleEventArgs args)
        {
            base.OnDetectPriorBundle(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Runs the version approval first, keeps the highest related version in InstalledVersion,
        /// records the bundle, and for upgrade relations runs the specific-version and
        /// minimum-version blocks. DetectedBundle runs in every case, including after an exception
        /// here.
        /// </summary>
        protected override void OnDetectRelatedBundle(DetectRelatedBundleEventArgs args)
        {
            base.OnDetectRelatedBundle(args);
            try
            {
                // Sets ApprovedUpgrade and IsSameVersion before DetectedBundle reads them.
                HandleBundleVersion(args.Version);
                // InstalledVersion keeps the maximum. For example, bundles reported at 1.2, 1.5
                // and 1.3 leave "1.5".
                if (string.IsNullOrEmpty(ProductConfig.InstalledVersion) ||
                    args.Version > new System.Version(ProductConfig.InstalledVersion))
                {
                    ProductConfig.InstalledVersion = args.Version.ToString();
                }
                RelatedBundles.Add(new RelatedBundle
                {
                    ProductCode = args.ProductCode,
                    RelatedOperation = args.Operation,
                    RelationType = args.RelationType,
                    Version = args.Version
                });
                WriteDllAndMethodNameToLog(false);
                if (args.RelationType == RelationType.Upgrade)
                {
                    Logger.AppendToLog("RelationType upgrade detected. BundleTag: " + args.BundleTag +
                                       " Operation: " + args.Operation +
                                       " PerMachine: " + args.PerMachine +
                                       " ProductCode: " + args.ProductCode +
                                       " Version: " + args.Version);
                    // The specific-version requirement is checked before the minimum-version
                    // requirement; either one stops further processing of this bundle, but
                    // DetectedBundle is skipped only on this return path.
                    PendingError = VersionBlocker.BlockOnFailingSpecificVersionRequirements(args.Version);
                    if (PendingError != null)
                    {
                        return;
                    }
                    PendingError = VersionBlocker.BlockOnFailingMinimumVersionRequirement(args.Version);
                    if (PendingError != null)
                    {
                        return;
                    }
                }
                if (args.RelationType == RelationType.Patch)
                {
                    Logger.AppendToLog("Related patch detected. BundleTag: " + args.BundleTag +
                                       " Operation: " + args.Operation +
                                       " PerMachine: " + args.PerMachine +
                                       " ProductCode: " + args.ProductCode +
                                       " Version: " + args.Version);
                    RelatedPatchDetected = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is swallowed here; ApprovedUpgrade then stays false, so
                // DetectedBundle will treat an upgrade as unapproved.
                Logger.AppendToLog("During detection of related bundle, an exception (" + ex.Message + ") was thrown. This is to be handled by DetectedBundle since the upgrade is never approved.");
            }

            DetectedBundle(args);
        }

        /// <summary>
        /// Records each patch target MSI with its detected state. It also asks Windows Installer
        /// for the installed product version of the target's product code, which Run's patch check
        /// and later steps can read.
        /// </summary>
        protected override void OnDetectTargetMsiPackage(DetectTargetMsiPackageEventArgs args)
        {
            base.OnDetectTargetMsiPackage(args);
            Logger.AppendToLog("DetectedTargetMsiPackage: " + args.PackageId);
            var targetMsiEntity = new TargetMsiEntity
            {
                PackageId = args.PackageId,
                ProductCode = args.ProductCode,
                State = args.State
            };
            var productInstallation = new ProductInstallation(args.ProductCode);
            if (productInstallation.ProductVersion != null)
            {
                Logger.AppendToLog("Existing product detected: " + args.ProductCode + " product version " + productInstallation.ProductVersion);
                targetMsiEntity.ProductVersion = productInstallation.ProductVersion.ToString();
            }
            ProductConfig.TargetMsiEntities.Add(targetMsiEntity);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnDetectForwardCompatibleBundle(DetectForwardCompatibleBundleEventArgs args)
        {
            base.OnDetectForwardCompatibleBundle(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnDetectCompatiblePackage(DetectCompatiblePackageEventArgs args)
        {
            base.OnDetectCompatiblePackage(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnDetectUpdate(DetectUpdateEventArgs args)
        {
            base.OnDetectUpdate(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnDetectUpdateBegin(DetectUpdateBeginEventArgs args)
        {
            base.OnDetectUpdateBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnDetectUpdateComplete(DetectUpdateCompleteEventArgs args)
        {
            base.OnDetectUpdateComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Starts planning right after detection for every action except Layout. The plan is always
        /// for Install; OnPlanComplete then releases Run. Layout plans nothing, so the plan event
        /// is released here directly.
        /// </summary>
        protected override void OnDetectComplete(DetectCompleteEventArgs args)
        {
            WriteDllAndMethodNameToLog(true);
            if (CommandProxy.Action != LaunchAction.Layout)
            {
                EngineProxy.Plan(LaunchAction.Install);
            }
            else
            {
                PlanCompletedManualResetEvent.Set();
            }

            base.OnDetectComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnPlanBegin(PlanBeginEventArgs args)
        {
            WriteDllAndMethodNameToLog(true);
            base.OnPlanBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// For Install, Uninstall, Modify and Repair, each package's requested state comes from its
        /// feature set. Other actions keep the engine's choice.
        /// </summary>
        protected override void OnPlanPackageBegin(PlanPackageBeginEventArgs args)
        {
            WriteDllAndMethodNameToLog(true);

            if (ProductConfig.PendingLaunchAction == LaunchAction.Install ||
                ProductConfig.PendingLaunchAction == LaunchAction.Uninstall ||
                ProductConfig.PendingLaunchAction == LaunchAction.Modify ||
                ProductConfig.PendingLaunchAction == LaunchAction.Repair)
            {
                // A package with an empty id is requested as None; the lookup below then finds no
                // feature set and does not log.
                if (args.PackageId == "")
                {
                    args.State = RequestState.None;
                }
                if (FeatureHandler.FeatureSets.TryGetValue(args.PackageId, out var feature))
                {
                    args.State = feature.RequestState;
                }
                else if (!args.PackageId.Equals(""))
                {
                    Logger.AppendToLog("Failed to find the specified feature " + args.PackageId);
                }
            }

            base.OnPlanPackageBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Copies the planned execute state into the package's feature set. While an error is
        /// pending, it returns before doing so and also skips the base handler and the trace.
        /// </summary>
        protected override void OnPlanPackageComplete(PlanPackageCompleteEventArgs args)
        {
            if (PendingError != null)
            {
                return;
            }
            if (FeatureHandler.FeatureSets.ContainsKey(args.PackageId))
            {
                FeatureHandler.FeatureSets[args.PackageId].ActionState = args.Execute;
            }

            WriteDllAndMethodNameToLog(true);
            base.OnPlanPackageComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Inside the ExtensionBundles package, the dashboard and visualization features follow the
        /// DASHBOARD and VISUALIZATION properties: "1" installs locally and any other value removes
        /// the feature. F_ExtensionBundles is always installed locally.
        /// </summary>
        protected override void OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
            WriteDllAndMethodNameToLog(true);
            if (String.Equals(args.PackageId, "ExtensionBundles"))
            {
                Logger.AppendToLog("args.PackageId: " + args.PackageId + ".");
                if (String.Equals(args.FeatureId, "F_DashboardBundle"))
                {
                    Logger.AppendToLog("args.FeatureId: " + args.FeatureId + ".");
                    if (PropertyHandler.GetStringProperty("DASHBOARD").Equals("1"))
                    {
                        args.State = FeatureState.Local;
                    }
                    else
                    {
                        args.State = FeatureState.Absent;
                    }
                    Logger.AppendToLog("args state: " + args.State + ".");
                }

                if (String.Equals(args.FeatureId, "F_VisualizationBundle"))
                {
                    Logger.AppendToLog("args.FeatureId: " + args.FeatureId + ".");
                    if (PropertyHandler.GetStringProperty("VISUALIZATION").Equals("1"))
                    {
                        args.State = FeatureState.Local;
                    }
                    else
                    {
                        args.State = FeatureState.Absent;
                    }
                    Logger.AppendToLog("args state: " + args.State + ".");

                }

                if (String.Equals(args.FeatureId, "F_ExtensionBundles"))
                {
                    Logger.AppendToLog("args.FeatureId: " + args.FeatureId + ".");
                    args.State = FeatureState.Local;
                    Logger.AppendToLog("args state: " + args.State + ".");
                }
            }
            
            base.OnPlanMsiFeature(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Decides what happens to each related bundle during planning. A patch first ignores
        /// related upgrade and dependent bundles; when a related patch was detected, the pending
        /// action then sets the state of every related bundle. The second block runs after the
        /// first and can overwrite its state.
        /// </summary>
        protected override void OnPlanRelatedBundle(PlanRelatedBundleEventArgs args)
        {
            #region Patch handling
            if (ProductConfig.IsPatch)
            {
                var relatedBundle = RelatedBundles.FirstOrDefault(x => x.ProductCode == args.BundleId);
                if (relatedBundle != null)
                {
                    switch (relatedBundle.RelationType)
                    {
                        case RelationType.Upgrade:
                            // On an ARP resume outside embedded mode, a patch whose product has a
                            // related bundle newer than this patch's version is refused as
                            // superseded.
                            if (CommandProxy.Resume == ResumeType.Arp && CommandProxy.Display != Display.Embedded)
                            {
                                var version = new System.Version(ProductConfig.Version);
                                if (RelatedBundles.Any(x => x.Version.CompareTo(version) > 0))
                                {
                                    var message = string.Format(ResourceHandler.GetStringResource("BUNDLE_PATCH_IS_SUPERSEEDED"), ProductConfig.ProductName);
                                    PendingError = new ErrorConfiguration(message, BootstrapperApplicationErrorTypes.Environment, ExitCodes.PatchIsCascadingUpdate);
                                }
                            }
                            Logger.AppendToLog("Ignoring related patch bundle {0}", relatedBundle.ProductCode);
                            // A related upgrade bundle is left untouched by a patch.
                            args.State = RequestState.None;
                            break;
                        case RelationType.Dependent:
                            Logger.AppendToLog("Ignoring related dependent bundle {0}", relatedBundle.ProductCode);
                            args.State = RequestState.None;
                            break;
                        default:
                            Logger.AppendToLog("Current related bundle {0} has RelationType {1}", relatedBundle.ProductCode, relatedBundle.RelationType);
                            break;
                    }
                }
            }
            #endregion

            // With a related patch present, Uninstall removes every related bundle and Repair
            // repairs each one; Install and Modify are decided below; any other action throws
            // NotImplementedException.
            if (RelatedPatchDetected)
            {
                var action = ProductConfig.PendingLaunchAction;
                switch (action)
                {
                    case LaunchAction.Uninstall:
                        Logger.AppendToLog("Setting existing related update " + args.BundleId + " to RequestState absent.");
                        args.State = RequestState.Absent;
                        break;
                    case LaunchAction.Install:
                    case LaunchAction.Modify:
                        // Only the newest related bundle is kept: a newest patch is removed and a
                        // newest update is kept present. An older bundle is left alone by a patch
                        // and removed otherwise. For example, with bundles at 1.0 and 1.1, the 1.0
                        // bundle is superseded and the 1.1 bundle is the newest.
                        var currentRelatedBundle = RelatedBundles.FirstOrDefault(x => x.ProductCode == args.BundleId);
                        if (currentRelatedBundle != null)
                        {
                            if (!RelatedBundles.Any(x => x.Version.CompareTo(currentRelatedBundle.Version) > 0))
                            {
                                if (currentRelatedBundle.RelationType == RelationType.Patch)
                                {
                                    Logger.AppendToLog("Setting existing related patch " + args.BundleId + " to RequestState absent.");
                                    args.State = RequestState.Absent;
                                }
                                else
                                {
                                    Logger.AppendToLog("Setting existing related update " + args.BundleId + " to RequestState present.");
                                    args.State = RequestState.Present;
                                }
                            }
                            else if (ProductConfig.IsPatch)
                            {
                                Logger.AppendToLog("Setting superseeded existing related patch " + args.BundleId + " to RequestState none.");
                                args.State = RequestState.None;
                            }
                            else
                            {
                                Logger.AppendToLog("Setting superseeded existing related update " + args.BundleId + " to RequestState absent.");
                                args.State = RequestState.Absent;
                            }
                        }
                        else
                        {
                            Logger.AppendToLog("Current related update " + args.BundleId + " could not be found.");
                        }
                        break;
                    case LaunchAction.Repair:
                        Logger.AppendToLog("Setting existing related update " + args.BundleId + " to RequestState repair.");
                        args.State = RequestState.Repair;
                        break;
                    default:
                        throw new NotImplementedException("Patching does not handle launchaction " + ProductConfig.PendingLaunchAction);
                }
            }
            base.OnPlanRelatedBundle(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnPlanTargetMsiPackage(PlanTargetMsiPackageEventArgs args)
        {
            base.OnPlanTargetMsiPackage(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// For an approved upgrade, it works out whether all related MSIs share one upgrade type
        /// and lets the blocker refuse a minor upgrade of a non-patch bundle. Then it releases Run.
        /// </summary>
        protected override void OnPlanComplete(PlanCompleteEventArgs args)
        {
            base.OnPlanComplete(args);

            if (ApprovedUpgrade)
            {
                SetMsiUpgradeType();
                PendingError = VersionBlocker.BlockIfNonPatchMinorUpgrade(_setupFileVersionInfo.ProductVersion, ProductConfig.MsiUpgradeType, ProductConfig.IsPatch);
            }

            // Released last, so Run sees every error latched during planning.
            PlanCompletedManualResetEvent.Set();
            WriteDllAndMethodNameToLog(false);
        }
        protected override void OnPlanCompatiblePackage(PlanCompatiblePackageEventArgs args)
        {
            base.OnPlanCompatiblePackage(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Tells the progress handler which package starts and whether this is a forward or a
        /// rollback step. The ProgressHandler is created in OnApplyBegin, so this needs apply to
        /// have begun.
        /// </summary>
        protected override void OnExecutePackageBegin(ExecutePackageBeginEventArgs args)
        {
            WriteDllAndMethodNameToLog(true);
            base.OnExecutePackageBegin(args);
            ProgressHandler.ReportPackageBegin(args.PackageId, 
                ProductConfig.MsiRelatedOperations, 
                ProductConfig.IsPatch, 
                ProductConfig.PendingLaunchAction, 
                args.ShouldExecute,
                DetectedDependent,
                RelatedPatchDetected);
            if (args.ShouldExecute)
            {
                Logger.AppendToLog("Starting execution of " + args.PackageId);
            }
            else
            {
                Logger.AppendToLog("Starting rollback execution of " + args.PackageId);
            }
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// A zero status needs nothing. Otherwise the first failing package is recorded as Fatal.
        /// For packages whose id the progress handler sees as a GUID, outside Uninstall, the result
        /// is set to Error so that the failure is not suppressed and apply stops.
        /// </summary>
        protected override void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
            base.OnExecutePackageComplete(args);
            if (args.Status == 0)
            {
                return;
            }
            ProgressError ??= new ProgressErrorEntity
            {
                ErrorCode = args.Status,
                ErrorType = BootstrapperApplicationErrorTypes.Fatal,
                FailingMsiName = args.PackageId
            };
            if (ProgressHandler.PackageNameIsGuid(args.PackageId) && args.Status != 0 && ProductConfig.PendingLaunchAction != LaunchAction.Uninstall)
            {
                Logger.AppendToLog("Elevating error suppressed by Burn since we cannot properly automatically verify the cause of this specific error. Referring to the logs of the related bundle.");
                args.Result = Result.Error;
            }
            Logger.AppendToLog("Detected failing msi: " + args.PackageId);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// From here on, only execute progress is reported; reporting starts at 0 percent.
        /// </summary>
        protected override void OnExecuteBegin(ExecuteBeginEventArgs args)
        {
            base.OnExecuteBegin(args);
            ReportExecuteProgressOnly = true;
            ProgressHandler.ReportProgress(0, IsRollback, CommandProxy.Display == Display.Embedded, true);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnExecuteComplete(ExecuteCompleteEventArgs args)
        {
            base.OnExecuteComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnExecuteFilesInUse(ExecuteFilesInUseEventArgs args)
        {
            base.OnExecuteFilesInUse(args);
            if (args.Files != null)
            {
                Logger.AppendToLog("FilesInUse: A file or service is used by another process. Please see the {0} msi log for more details. Exact time: {1}", args.PackageId, DateTime.Now);
                foreach (var s in args.Files.Where(x => !x.Equals(string.Empty)))
                {
                    Logger.AppendToLog("FilesInUse: {0}", s);
                }
            }
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnExecutePatchTarget(ExecutePatchTargetEventArgs args)
        {
            base.OnExecutePatchTarget(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// While a rollback is requested, every progress callback answers Cancel so the engine
        /// stops and rolls back; the percentage is still reported.
        /// </summary>
        protected override void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
            if (IsRollback)
            {
                args.Result = Result.Cancel;
            }
            ProgressHandler.ReportProgress(args.OverallPercentage, IsRollback, CommandProxy.Display == Display.Embedded, false);
            base.OnExecuteProgress(args);
        }

        /// <summary>
        /// Turns MSI ActionStart messages with at least two data fields into detailed progress
        /// text. Listed actions show their description followed by "...". Any other action shows
        /// the general text once after a detailed message was shown. Failures here only log, so the
        /// message still reaches the engine.
        /// </summary>
        protected override void OnExecuteMsiMessage(ExecuteMsiMessageEventArgs args)
        {
            try
            {
                if (args.Data.Count >= 2)
                {
                    var actionText = ResourceHandler.GetStringResource("GENERAL_TRANSACTION_MESSAGE");
                    if (args.MessageType == InstallMessage.ActionStart)
                    {
                        var actionTextWritten = false;
                        // Runs for every ActionStart before the detailed filter, so custom-error
                        // tracking sees all actions.
                        ApplyCustomErrorFilter(args.PackageId, args.Message);

                        foreach (var filter in DetailedMsiMessageFilter)
                        {
                            if (args.Data[0].Equals(filter, StringComparison.InvariantCultureIgnoreCase))
                            {
                                LastDetailedMsiMessage = args.Data[1] + "...";
                                FlowTools.MessageHelper.RaiseDetailedMsiMessage(LastDetailedMsiMessage);
                                actionTextWritten = true;
                            }
                        }

                        // Falls back to the general text only when something was shown before and
                        // it was not already the general text. For example, after "Stopping
                        // services..." the next unlisted action sends the general text once, and
                        // later unlisted actions send nothing.
                        if (!actionTextWritten && !string.IsNullOrEmpty(LastDetailedMsiMessage) && LastDetailedMsiMessage != actionText)
                        {
                            LastDetailedMsiMessage = actionText;
                            FlowTools.MessageHelper.RaiseDetailedMsiMessage(actionText);
                        }
                    }
                }
            }
            catch (Exception)
            {
                Logger.AppendToLog("Could not raise detailed MSI message information");
            }
            
            base.OnExecuteMsiMessage(args);
        }

        /// <summary>
        /// Aborts apply when the FAIL property equals "test" in any case. A new apply event and a
        /// new progress handler are created on each apply, using the installed version found during
        /// detection.
        /// </summary>
        protected override void OnApplyBegin(ApplyBeginEventArgs args)
        {
            if (FlowTools.PropertyHandler.GetStringProperty("FAIL").Equals("test", StringComparison.InvariantCultureIgnoreCase))
            {
                args.Result = Result.Abort;
            }
            base.OnApplyBegin(args);
            Logger.AppendToLog("Initializing the ApplyComplete reset event...");
            ApplyCompleteManualResetEvent = new ManualResetEvent(false);
            ProgressHandler = new ProgressHandler(FlowTools.MessageHelper, EngineProxy, Logger, FeatureHandler, ResourceHandler, ProductConfig.ProductName, ProductConfig.InstalledVersion);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnApplyPhaseCount(ApplyPhaseCountArgs args)
        {
            base.OnApplyPhaseCount(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Under the completion lock, marks apply as finished so later rollback requests are
        /// refused, then raises the completion message unless an error helper already raised it.
        /// Missing error data defaults to success. Releasing the apply event lets Run continue to
        /// its final quit.
        /// </summary>
        protected override void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            lock (_completedLockObject)
            {
                _isCompleted = true;
                WriteDllAndMethodNameToLog(true);

                base.OnApplyComplete(args);

                if (!InstallCompletedRaised)
                {
                    var restartMessage = GetApplyCompleteErrorMessage(args.Status, args.Restart);
                    ProgressError = ProgressError ?? new ProgressErrorEntity
                    {
                        ErrorCode = 0,
                        ErrorType = BootstrapperApplicationErrorTypes.Success,
                        FailingMsiName = string.Empty
                    };
                    FlowTools.MessageHelper.RaiseInstallCompleted(args.Status, IsRollback, restartMessage, ProgressError, args.Restart == ApplyRestart.RestartRequired);
                }
                else
                {
                    InstallCompletedRaised = true;
                }
                ApplyCompleteManualResetEvent?.Set();
                WriteDllAndMethodNameToLog(false);
            }
        }

        /// <summary>
        /// Only downloads switch the UI to cache progress and show the name of the package being
        /// fetched.
        /// </summary>
        protected override void OnCacheAcquireBegin(CacheAcquireBeginEventArgs args)
        {
            base.OnCacheAcquireBegin(args);
            if (args.Operation == CacheOperation.Download)
            {
                FlowTools.MessageHelper.RaiseProgressType(ProgressTypeEnum.Cache);
                var packageName = ProgressHandler.GetPackageName(args.PackageOrContainerId);
                FlowTools.MessageHelper.RaisePackageName(packageName);
            }
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
            ProgressHandler.ReportProgress(args.OverallPercentage, CommandProxy.Display == Display.Embedded, IsRollback, false);
            base.OnCacheAcquireProgress(args);
        }

        protected override void OnCacheBegin(CacheBeginEventArgs args)
        {
            base.OnCacheBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnCacheComplete(CacheCompleteEventArgs args)
        {
            base.OnCacheComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Clears the package name and ends cache progress in the UI.
        /// </summary>
        protected override void OnCacheAcquireComplete(CacheAcquireCompleteEventArgs args)
        {
            FlowTools.MessageHelper.RaiseProgressType(ProgressTypeEnum.CacheCompleted);
            FlowTools.MessageHelper.RaisePackageName(string.Empty);
            base.OnCacheAcquireComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnCachePackageBegin(CachePackageBeginEventArgs args)
        {
            base.OnCachePackageBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// The first failed package in the cache phase is recorded as a download failure, which
        /// GetApplyCompleteErrorMessage turns into a message naming the package.
        /// </summary>
        protected override void OnCachePackageComplete(CachePackageCompleteEventArgs args)
        {
            base.OnCachePackageComplete(args);
            if (args.Status != 0 && ProgressError == null)
            {
                ProgressError = new ProgressErrorEntity
                {
                    ErrorCode = args.Status,
                    ErrorType = BootstrapperApplicationErrorTypes.DownloadFailed,
                    FailingMsiName = args.PackageId
                };
            }
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnCacheVerifyBegin(CacheVerifyBeginEventArgs args)
        {
            base.OnCacheVerifyBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnCacheVerifyComplete(CacheVerifyCompleteEventArgs args)
        {
            base.OnCacheVerifyComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnRegisterBegin(RegisterBeginEventArgs args)
        {
            base.OnRegisterBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnRegisterComplete(RegisterCompleteEventArgs args)
        {
            base.OnRegisterComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnUnregisterBegin(UnregisterBeginEventArgs args)
        {
            base.OnUnregisterBegin(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnUnregisterComplete(UnregisterCompleteEventArgs args)
        {
            base.OnUnregisterComplete(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnElevate(ElevateEventArgs args)
        {
            base.OnElevate(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Records the first error as Unknown, then refines it by type: an elevation error becomes
        /// a user cancellation, Windows Installer errors 1307, 1601 and 1335 get disk or cabinet
        /// messages, and other installer errors try the custom error text. ExitValue then takes the
        /// recorded code, which may belong to an earlier error.
        /// </summary>
        protected override void OnError(ErrorEventArgs args)
        {
            WriteDllAndMethodNameToLog(true);
            base.OnError(args);

            ProgressError ??= new ProgressErrorEntity
            {
                ErrorCode = args.ErrorCode,
                ErrorType = BootstrapperApplicationErrorTypes.Unknown,
                FailingMsiName = args.PackageId
            };
            switch (args.ErrorType)
            {
                case ErrorType.Elevate:
                    CreateElevationError(args.ErrorCode, args.ErrorMessage);
                    break;
                case ErrorType.WindowsInstaller:
                    if (new[] { 1307, 1601, 1335 }.Any(x => x.Equals(args.ErrorCode)))
                    {
                        CreateMsiError(args.ErrorCode, args.ErrorMessage);
                    }
                    else
                    {
                        TrySetCustomMsiErrorMessage();
                    }
                    break;
            }
            // Run's final QuitAll uses this value when no error window ended the session.
            ExitValue = ProgressError.ErrorCode;
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnRestartRequired(RestartRequiredEventArgs args)
        {
            base.OnRestartRequired(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Removes the ResolveSource handler added in OnStartup before the engine shuts down.
        /// </summary>
        protected override void OnShutdown(ShutdownEventArgs args)
        {
            ResolveSource -= OnResolveSource;
            base.OnShutdown(args);
            WriteDllAndMethodNameToLog(false);
        }

        protected override void OnSystemShutdown(SystemShutdownEventArgs args)
        {
            base.OnSystemShutdown(args);
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Decides how the engine gets a missing payload. A missing local file with a download URL
        /// means Download. The first attempt for each payload instead retries with the original
        /// setup file. A later attempt lets the user pick a file; if a file is picked, the engine
        /// retries with it.
        /// </summary>
        protected void OnResolveSource(object sender, ResolveSourceEventArgs args)
        {
            WriteDllAndMethodNameToLog(true);
            Logger.AppendToLog("PayloadId: {0} in PackageOrContainerId: {1} need to be resolved. Result: {2}.", args.PayloadId, args.PackageOrContainerId, args.Result);

            if (!FileSystemManager.FileExists(args.LocalSource) && !string.IsNullOrEmpty(args.DownloadSource)) 
            {
                Logger.AppendToLog("File: {0} does not exist. File will be downloaded.", args.LocalSource);
                args.Result = Result.Download;
            }

            // TrySetOriginalSource returns true only the first time for a payload, even when the
            // original file is missing, so the first attempt always retries.
            if (TrySetOriginalSource(args.PackageOrContainerId, args.PayloadId))
            {
                args.Result = Result.Retry;
            }

            // For example, on the second attempt for a payload with a download URL, the result is
            // Download; the user is still asked, and only a chosen file changes the result to
            // Retry.
            if (args.Result != Result.Retry && GetLocalSource(args.PackageOrContainerId, args.PayloadId) == Result.Retry)
            {
                args.Result = Result.Retry;
            }
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Before execute begins, overall progress from cache and other phases is reported. During
        /// rollback, the engine is told to cancel.
        /// </summary>
        protected override void OnProgress(ProgressEventArgs args)
        {
            if (!ReportExecuteProgressOnly)
            {
                ProgressHandler.ReportProgress(args.OverallPercentage, CommandProxy.Display == Display.Embedded, IsRollback, false);
            }
            if (IsRollback)
            {
                args.Result = Result.Cancel;
            }
            WriteDllAndMethodNameToLog(false);
        }

        /// <summary>
        /// Compares the running executable's file version with the related bundle's version. When
        /// the file version cannot be read, nothing is approved.
        /// </summary>
        protected virtual void HandleBundleVersion(System.Version relatedVersion)
        {
            var executablePath = Process.GetCurrentProcess().MainModule.FileName;
            if (!FileSystemManager.TryParseVersion(executablePath, out var currentFileVersion))
            {
                return;
            }
            if (currentFileVersion == null)
            {
                return;
            }
            Logger.AppendToLog("Current bundle (file)version: " + currentFileVersion + " . Related bundle version retrieved from Burn: " + relatedVersion);
            ApproveMajorUpgrade(relatedVersion, currentFileVersion);
        }

        /// <summary>
        /// An older related bundle approves the upgrade. An equal version marks a reinstall and
        /// withholds approval. A newer one changes nothing, so earlier settings stay. For example,
        /// related 2.0 against file 2.1 approves; related 2.1 against 2.1 sets IsSameVersion.
        /// </summary>
        private void ApproveMajorUpgrade(System.Version relatedVersion, System.Version currentFileVersion)
        {
            if (relatedVersion.CompareTo(currentFileVersion) < 0)
            {
                ApprovedUpgrade = true;
                return;
            }
            if (relatedVersion.CompareTo(currentFileVersion) == 0)
            {
                ApprovedUpgrade = false;
                IsSameVersion = true;
            }
        }


        /// <summary>
        /// Marks the recorded error Fatal and picks the text: 1335 gets the corrupt-cabinet text
        /// and CabinetExtractionFailed, and 1307 and 1601 get the disk-space text and
        /// InsufficientSpace. Without a UI it only logs. ProgressError must already be set, as
        /// OnError ensures.
        /// </summary>
        private void CreateMsiError(int errorCode, string errorMessage)
        {
            ProgressError.ErrorType = BootstrapperApplicationErrorTypes.Fatal;
            var information = errorCode == 1335 ? "FAILURE_VIEW_CORRUPT_CAB" : "FAILURE_VIEW_DISKSPACE_ERROR";
            information = ResourceHandler.GetStringResource(information);
            Logger.AppendToLog(information);
            Logger.AppendToLog("Error {0}: {1}", errorCode, errorMessage);

            if (!HasUi)
            {
                return;
            }

            var exitCode = errorCode == 1335 ? ExitCodes.CabinetExtractionFailed : ExitCodes.InsufficientSpace;
            // Set before raising so that OnApplyComplete does not raise a second completion
            // message.
            InstallCompletedRaised = true;
            FlowTools.MessageHelper.RaiseInstallCompleted((int)exitCode, IsRollback, information, ProgressError, false);
        }

        /// <summary>
        /// Treats an elevation failure as a user cancellation and, with a UI, raises completion
        /// with -1602 and the elevation text. Without a UI it only logs.
        /// </summary>
        private void CreateElevationError(int errorCode, string errorMessage)
        {
            Logger.AppendToLog("Elevation error " + errorCode + " " + errorMessage);
            ProgressError.ErrorType = BootstrapperApplicationErrorTypes.UserAction;
            if (HasUi)
            {
                InstallCompletedRaised = true;
                FlowTools.MessageHelper.RaiseInstallCompleted(-1602, IsRollback, ResourceHandler.GetStringResource("FAILURE_VIEW_ELEVATION_USER_CANCEL"), ProgressError, false);
            }
            else
            {
                Logger.AppendToLog("Elevation failure.");
            }            
        }

        /// <summary>
        /// Raises a custom failure message, code -14, only if the action that was running when the
        /// failure came is the one a custom-error filter matched, no user rollback is in progress,
        /// and a filter entry exists. Otherwise the generic completion text is used later.
        /// </summary>
        private void TrySetCustomMsiErrorMessage()
        {
            if (!LastActionStartText.Equals(CustomMsiErrorActionText))
            {
                return;
            }
            if (IsRollback)
            {
                return;
            }
            if (CurrentActionTextEntity == null)
            {
                return;
            }
            InstallCompletedRaised = true;
            var information = ResourceHandler.GetStringResource(CurrentActionTextEntity.ResourceName);
            Logger.AppendToLog(information);
            var bootstrappterErrorEntity = new ProgressErrorEntity
            {
                ErrorCode = -14,
                FailingMsiName = CurrentActionTextEntity.PackageName ?? string.Empty,
                ErrorType = BootstrapperApplicationErrorTypes.Fatal
            };
            FlowTools.MessageHelper.RaiseInstallCompleted(-14, IsRollback, information, bootstrappterErrorEntity, false);
        }

        /// <summary>
        /// The upgrade type is MinorUpdate or MajorUpgrade only when all related MSI operations
        /// agree; a mix is reported as an inconsistent upgrade. With no related MSIs both checks
        /// pass and MajorUpgrade wins, because it is checked last. For example, {A: MinorUpdate, B:
        /// MajorUpgrade} gives None and an error.
        /// </summary>
        private void SetMsiUpgradeType()
        {
            var upgradeType = RelatedOperation.None;
            if (ProductConfig.MsiRelatedOperations.Values.All(operation => operation.Equals(RelatedOperation.MinorUpdate)))
            {
                upgradeType = RelatedOperation.MinorUpdate;
            }
            if (ProductConfig.MsiRelatedOperations.Values.All(operation => operation.Equals(RelatedOperation.MajorUpgrade)))
            {
                upgradeType = RelatedOperation.MajorUpgrade;
            }
            if (upgradeType == RelatedOperation.None)
            {
                CreateAndHandOverErrorMessageToUi(new ErrorConfiguration(ResourceHandler.GetStringResource("ERROR_INCONSISTENT_UPGRADE"),
                    BootstrapperApplicationErrorTypes.Environment, ExitCodes.MixedBundleUpgradeTypes));
            }
            ProductConfig.MsiUpgradeType = upgradeType;
        }

        /// <summary>
        /// Asks the user for a replacement setup file and points the engine at it. It returns Retry
        /// when a file was chosen and None when the dialog was cancelled.
        /// </summary>
        private Result GetLocalSource(string packageOrContainerId, string payloadId)
        {
            WriteDllAndMethodNameToLog(true);
            Logger.AppendToLog("The file can't be found in the searched locations. Opening a file browser window.");
            var userSelectedSource = string.Empty;
            // The payload id is looked up among the related bundles' product codes; when none
            // matches, the title uses the product's own version.
            var versionString = GetVersion(payloadId);
            string title;
            if (ProductConfig != null)
            {
                title = string.Format(ResourceHandler.GetStringResource("BOOTSTRAPPER_APP_GET_LOCAL_SOURCE_DIALOG_TITLE"), ProductConfig.ProductName, string.IsNullOrEmpty(versionString) ? ProductConfig.Version : versionString);
            }
            else
            {
                title = string.Format(ResourceHandler.GetStringResource("BOOTSTRAPPER_APP_GET_LOCAL_SOURCE_DIALOG_TITLE"), "Garvovex Sense Desktop", string.IsNullOrEmpty(versionString) ? "Unknown version" : versionString);
            }

            // The dialog must run on the UI thread, so it is invoked on CurrentWindow's dispatcher
            // and waited for. CurrentWindow must be set at this point.
            CurrentWindow.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { userSelectedSource = BrowseFile(title, CurrentWindow.This); }));

            if (string.IsNullOrEmpty(userSelectedSource))
            {
                Logger.AppendToLog("User did not select a valid file source.");
                return Result.None;
            }
            Logger.AppendToLog("User selected source file: {0}. Trying to set as local source to be used for the Bootstrapper App.", userSelectedSource);
            EngineProxy.SetLocalSource(packageOrContainerId, payloadId, userSelectedSource);
            Logger.AppendToLog("Tried to set user selected source as local source.");
            Logger.AppendToLog("Retrying....");
            WriteDllAndMethodNameToLog(false);
            return Result.Retry;
        }

        /// <summary>
        /// Returns the version of the related bundle whose product code equals the id, or an empty
        /// string when none matches.
        /// </summary>
        private string GetVersion(string id)
        {
            return RelatedBundles.FirstOrDefault(x => x.ProductCode.Equals(id))?.Version.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Lets the user pick a single existing .exe file. Cancelling, or any exception, returns an
        /// empty string.
        /// </summary>
        private static string BrowseFile(string title, Window owner)
        {
            try
            {
                var ofd = new OpenFileDialog
                {
                    Title = title,
                    Filter = "Exe files (.exe)|*.exe",
                    Multiselect = false,
                    ValidateNames = true,
                    CheckFileExists = true
                };
                var response = ofd.ShowDialog(owner);
                return response == true ? ofd.FileName : string.Empty;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Points the engine at the original setup file for the payload once, and records the
        /// payload so that a repeated request returns false. It returns true after the first
        /// attempt even when the original file does not exist, so the engine retries regardless.
        /// </summary>
        protected virtual bool TrySetOriginalSource(string packageOrContainerId, string payloadId)
        {
            WriteDllAndMethodNameToLog(true);
            Logger.AppendToLog("Could not find the file in the searched locations. Trying to use the original file location instead.");
            if (UsedResolveSourcePayloadList.Contains(payloadId))
            {
                Logger.AppendToLog("Has already tried resolving source with PayloadId: {0} using WixBundleOriginalSource. Skipping...",
                    payloadId);
                return false;
            }
            Logger.AppendToLog("Trying to resolve original source of version: {0} using WixBundleOriginalSource...", ProductConfig.Version);
            var originalSourcePath = PropertyHandler.GetStringProperty("WixBundleOriginalSource");
            if (FileSystemManager.FileExists(originalSourcePath))
            {
                Logger.AppendToLog("Original source file: {0} exist. Trying to set as local source to be used for the Bootstrapper App.", originalSourcePath);
                EngineProxy.SetLocalSource(packageOrContainerId, payloadId, originalSourcePath);
                Logger.AppendToLog("Tried to set original source as local source.");
            }
            else
            {
                Logger.AppendToLog("Failure resolving original source using WixBundleOriginalSource. File does not exist in: {0}.", originalSourcePath);
            }
            Logger.AppendToLog("Adding PayloadId: {0} to UsedResolveSourcePayloadList.", payloadId);
            UsedResolveSourcePayloadList.Add(payloadId);
            WriteDllAndMethodNameToLog(false);
            return true;
        }

        /// <summary>
        /// On a resume, compares the version of the setup file in the original source folder with
        /// the running version. When they differ, the attached container is pointed at the original
        /// source. An unreadable version or an equal one changes nothing.
        /// </summary>
        protected virtual void HandleBadlyCachedSource()
        {
            WriteDllAndMethodNameToLog(true);
            // The file path is WixBundleOriginalSourceFolder followed by OriginalFileName plus
            // ".exe"; the folder value is expected to end with a separator.
            var fullFileName = PropertyHandler.GetStringProperty("OriginalFileName") + ".exe";
            var filePath = PropertyHandler.GetStringProperty("WixBundleOriginalSourceFolder") + fullFileName;
            if (!FileSystemManager.TryParseVersion(filePath, out var cachedSetupVersion))
            {
                return;
            }
            if (ProductConfig.Version.Equals(cachedSetupVersion.ToString()))
            {
                return;
            }

            Logger.AppendToLog("Bad cached source file version, {0}. Will try set original source.", cachedSetupVersion);
            // The payload id is empty, so the engine gets the container id "WixAttachedContainer"
            // with an empty payload, and the empty id is added to UsedResolveSourcePayloadList
            // like any other.
            TrySetOriginalSource("WixAttachedContainer", string.Empty);
            WriteDllAndMethodNameToLog(false);
        }

    }
}
