using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using Garvovex.Burn.Common.Config.Bundle;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Managers;
using Garvovex.Burn.Common.Messaging;
using Garvovex.Burn.Common.Prerequisite;
using Garvovex.Burn.Flow.Common;

namespace Garvovex.Burn.App.Sense.Desktop.Tests
{
    /// <summary>
    /// Gives each resource its own name, so a message shows which text the code chose.
    /// </summary>
    public class KeyResources : IResourceHandler
    {
        /// <summary>
        /// Returning the key itself lets assertions compare messages with resource names.
        /// </summary>
        public string GetStringResource(string resource) => resource;
        /// <summary>
        /// No resource has a stream, so callers get null.
        /// </summary>
        public Stream GetStreamResource(string resource) => null;
        public string GetBinaryResourceText(string resource, string dataFormat) => string.Empty;
    }

    /// <summary>
    /// The engine's variables as a dictionary.
    /// </summary>
    public class Variables : IPropertyHandler
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        public void AddStringProperty(string name, string value) => Values[name] = value;
        /// <summary>
        /// Bools are kept as "1" and "0", so GetNumericProperty can read them back.
        /// </summary>
        public void AddBoolProperty(string name, bool value) => Values[name] = value ? "1" : "0";
        /// <summary>
        /// The password is never kept. The fixed marker only shows that the property was set.
        /// </summary>
        public void AddSecureStringProperty(string name, SecureString password) => Values[name] = "secure";
        /// <summary>
        /// An unset name reads as an empty string rather than throwing.
        /// </summary>
        public string GetStringProperty(string property) => Values.TryGetValue(property, out var value) ? value : string.Empty;
        /// <summary>
        /// An unset or non-numeric property throws FormatException here.
        /// </summary>
        public long GetNumericProperty(string property) => long.Parse(GetStringProperty(property));
        public void DeleteStringProperty(string name) => Values.Remove(name);
        public void HandleBaseBundleConfiguration(BaseCommandLineArguments configuration) { }
        /// <summary>
        /// No expansion happens; the variable comes back unchanged.
        /// </summary>
        public string ExpandProgramFilesVariable(string variable) => variable;
        /// <summary>
        /// Each entry goes to the action through a list copy of the dictionary, in its enumeration
        /// order.
        /// </summary>
        public void SetProperties<T>(Dictionary<string, T> properties, System.Action<string, T> addPropertyAction) => properties.ToList().ForEach(x => addPropertyAction(x.Key, x.Value));
    }

    /// <summary>
    /// The helpers the installer's flows reach through IFlowTools, without a window or an engine.
    /// </summary>
    public class TestFlowTools : IFlowTools
    {
        /// <summary>
        /// Only the helpers the flows use without a window or an engine are filled.
        /// BootstrapperApp, FeatureHandler, DataCollector and the rest stay null until a test sets
        /// them.
        /// </summary>
        public TestFlowTools()
        {
            ResourceHandler = new KeyResources();
            BurnLogger = new BurnLogger();
            PropertyHandler = new Variables();
            FileSystemManager = new FileSystemManager();
            SystemDependencyManager = new SystemDependencyManager();
            // These constructors read ResourceHandler, BurnLogger, FileSystemManager and
            // SystemDependencyManager, so those must be assigned first. Moved later, the helpers
            // would get null.
            ValidationManager = new ValidationManager(ResourceHandler, BurnLogger);
            SecurityPermissionsEvaluator = new Garvovex.Burn.Common.Helpers.SecurityPermissionsEvaluator(FileSystemManager, ResourceHandler);
            PrerequisiteValidator = new PrerequisiteValidator(SystemDependencyManager, FileSystemManager);
            MsiPropertyRetriever = new MsiPropertyRetriever();
            FileDataAccess = new FileDataAccess();
            MessageHelper = new MessageHelper();
            FlowManager = new FlowManager();
        }

        public IResourceHandler ResourceHandler { get; set; }
        public IWorkflowManager WorkflowManager { get; set; }
        public INavigationHandler NavigationHandler { get; set; }
        public INavigationManager NavigationManager { get; set; }
        public IBootstrapperApp BootstrapperApp { get; set; }
        public IBurnLogger BurnLogger { get; set; }
        public IFeatureHandler FeatureHandler { get; set; }
        public IPropertyHandler PropertyHandler { get; set; }
        public IFileSystemManager FileSystemManager { get; set; }
        public ISystemDependencyManager SystemDependencyManager { get; set; }
        public IIsolatedStorageManager IsolatedStorageManager { get; set; }
        public IHostHelper HostHelper { get; set; }
        public IFileDataAccess FileDataAccess { get; set; }
        public IEncryptionDetector EncryptionDetector { get; set; }
        public IHostNameHelper HostNameHelper { get; set; }
        public IUserNameExpansionHelper UserNameExpansionHelper { get; set; }
        public IUserCompareHelper UserCompareHelper { get; set; }
        public IValidationManager ValidationManager { get; set; }
        public IFlowManager FlowManager { get; set; }
        public IMsiManager MsiManager { get; set; }
        public IMsiPropertyRetriever MsiPropertyRetriever { get; set; }
        public IMessageWindowHelper MessageWindowHelper { get; set; }
        public IMessageHelper MessageHelper { get; set; }
        public Dictionary<string, IServicesHelper> ServicesHelperDictionary { get; set; }
        public IServiceInfoRetriever ServiceInfoRetriever { get; set; }
        public IPrerequisiteValidator PrerequisiteValidator { get; set; }
        public ISecurityPermissionsEvaluator SecurityPermissionsEvaluator { get; set; }
        public IUserManager UserManager { get; set; }
        public IAsyncFetchHelper AsyncFetchHelper { get; set; }
        public IDataCollector DataCollector { get; set; }
        public IDataClientFactory DataClientFactory { get; set; }
        public ICertificateManager CertificateManager { get; set; }
    }
}
