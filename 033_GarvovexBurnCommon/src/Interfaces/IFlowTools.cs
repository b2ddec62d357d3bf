/*
 * Bundles the helpers that flows reach through IFlow.FlowTools and IViewFlow.FlowTools, one
 * property per helper. They cover resources, navigation, features, properties, files, validation,
 * services, messaging and data collection.
 */
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFlowTools
    {
        IResourceHandler ResourceHandler { get; set; }
        IWorkflowManager WorkflowManager { get; set; }
        INavigationHandler NavigationHandler { get; set; }
        INavigationManager NavigationManager { get; set; }
        IBootstrapperApp BootstrapperApp { get; set; }
        /// <summary>
        /// BurnLogger is the only get-only member; every other helper can be replaced through its
        /// setter.
        /// </summary>
        IBurnLogger BurnLogger { get; }
        IFeatureHandler FeatureHandler { get; set; }
        IPropertyHandler PropertyHandler { get; set; }
        IFileSystemManager FileSystemManager { get; set; }
        ISystemDependencyManager SystemDependencyManager { get; set; }
        IIsolatedStorageManager IsolatedStorageManager { get; set; }
        IHostHelper HostHelper { get; set; }
        IFileDataAccess FileDataAccess { get; set; }
        IEncryptionDetector EncryptionDetector { get; set; }
        IHostNameHelper HostNameHelper { get; set; }
        IUserNameExpansionHelper UserNameExpansionHelper { get; set; }
        IUserCompareHelper UserCompareHelper { get; set; }
        IValidationManager ValidationManager { get; set; }
        IFlowManager FlowManager { get; set; }
        IMsiManager MsiManager { get; set; }
        IMsiPropertyRetriever MsiPropertyRetriever { get; set; }
        IMessageWindowHelper MessageWindowHelper { get; set; }
        IMessageHelper MessageHelper { get; set; }
        /// <summary>
        /// Keyed by string because IServicesHelper methods take no service name, so each instance
        /// answers for a single service.
        /// </summary>
        Dictionary<string, IServicesHelper> ServicesHelperDictionary { get; set; }
        /// <summary>
        /// IServiceInfoRetriever has its own settable FlowTools, so the two objects can refer to
        /// each other.
        /// </summary>
        IServiceInfoRetriever ServiceInfoRetriever { get; set; }
        IPrerequisiteValidator PrerequisiteValidator { get; set; }
        ISecurityPermissionsEvaluator SecurityPermissionsEvaluator { get; set; }
        IUserManager UserManager { get; set; }
        IAsyncFetchHelper AsyncFetchHelper { get; set; }
        IDataCollector DataCollector { get; set; }
        IDataClientFactory DataClientFactory { get; set; }
        ICertificateManager CertificateManager { get; set; }
    }
}
