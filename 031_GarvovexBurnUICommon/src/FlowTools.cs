using System.Collections.Generic;
using System.ComponentModel.Composition;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Helpers;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Managers;
using Garvovex.Burn.Common.Prerequisite;
using Garvovex.Burn.Common.Services;
using Garvovex.Burn.Flow.Common;
using Garvovex.Burn.UI.Common.Logic;
using Garvovex.Burn.UI.Common.Navigation;

namespace Garvovex.Burn.UI.Common
{
	/// <summary>
	/// Builds every shared helper for one setup flow; WorkflowManager, FeatureHandler,
	/// PropertyHandler and HostNameHelper are not created here and stay null until assigned.
	/// </summary>
	[Export(typeof (IFlowTools))]
	public class FlowTools : IFlowTools
	{
		public FlowTools(IBootstrapperApp bootstrapperApp, List<string> services)
		{
			BootstrapperApp = bootstrapperApp;
			// bootstrapperApp must be non-null, as it is dereferenced at once.
			ResourceHandler = bootstrapperApp.ResourceHandler;
			BurnLogger = new BurnLogger();
			ValidationManager = new ValidationManager(ResourceHandler, BurnLogger);
			MessageHelper = new Garvovex.Burn.Common.Messaging.MessageHelper();
			FileDataAccess = new FileDataAccess();
			FileSystemManager = new FileSystemManager();
			SystemDependencyManager = new SystemDependencyManager();
			IsolatedStorageManager = new IsolatedStorageManager();
			EncryptionDetector = new EncryptionDetector();
			UserNameExpansionHelper = new UserNameExpansionHelper(SystemDependencyManager);
			UserCompareHelper = new UserCompareHelper(SystemDependencyManager);
			HostHelper = new HostHelper(new DnsManager());
			FlowManager = new FlowManager();
			NavigationHandler = new NavigationHandler();
			// Several helpers receive this instance while still being constructed, so they must
			// not read properties assigned after them in their own constructors.
			NavigationManager = new NavigationManager(this);
			MsiManager = new MsiManager(BurnLogger);
			MsiPropertyRetriever = new MsiPropertyRetriever();
			MessageWindowHelper = new MessageWindowHelper(this);
			ServicesHelperDictionary = new Dictionary<string, IServicesHelper>();
			ServiceInfoRetriever = new ServiceInfoRetriever(this);
			PrerequisiteValidator = new PrerequisiteValidator(SystemDependencyManager, FileSystemManager);
			SecurityPermissionsEvaluator = new SecurityPermissionsEvaluator(FileSystemManager, ResourceHandler);
			UserManager = new UserManager();

			// One ServicesHelper per service name; a duplicate name makes Dictionary.Add throw,
			// and a null list throws here.
			foreach (var service in services)
			{
				ServicesHelperDictionary.Add(service, new ServicesHelper(SystemDependencyManager, service));
			}
		}

		#region Properties
		/// <summary>
		///   A reference to the Resource Handler related to each flow.
		/// </summary>
		public IResourceHandler ResourceHandler { get; set; }

		/// <summary>
		///   A reference to the Workflow Manager related to each flow.
		/// </summary>
		public IWorkflowManager WorkflowManager { get; set; }

		/// <summary>
		///   A reference to the Navigation Handler related to each flow.
		/// </summary>
		public INavigationHandler NavigationHandler { get; set; }

		/// <summary>
		///   A reference to the Navigation Manager related to each flow.
		/// </summary>
		public INavigationManager NavigationManager { get; set; }

		/// <summary>
		///   A reference to the Bootstrapper App related to each flow.
		/// </summary>
		public IBootstrapperApp BootstrapperApp { get; set; }

		/// <summary>
		///   A reference to the Feature Handler related to each flow.
		/// </summary>
		public IFeatureHandler FeatureHandler { get; set; }

		/// <summary>
		///   A reference to the Property Handler related to each flow.
		/// </summary>
		public IPropertyHandler PropertyHandler { get; set; }

		public IFileSystemManager FileSystemManager { get; set; }
		public ISystemDependencyManager SystemDependencyManager { get; set; }

		public IIsolatedStorageManager IsolatedStorageManager { get; set; }

		public IHostHelper HostHelper { get; set; }

		public Dictionary<string, IServicesHelper> ServicesHelperDictionary { get; set; }

		public IServiceInfoRetriever ServiceInfoRetriever { get; set; }

		public IFileDataAccess FileDataAccess { get; set; }

		public IEncryptionDetector EncryptionDetector { get; set; }

		public IHostNameHelper HostNameHelper { get; set; }
		
		public IUserNameExpansionHelper UserNameExpansionHelper { get; set;}
		public IUserCompareHelper UserCompareHelper { get; set; }

		public IValidationManager ValidationManager { get; set; }

		public IBurnLogger BurnLogger { get; set; }

		public IFlowManager FlowManager { get; set; }

		public IMsiManager MsiManager { get; set; }

		public IMsiPropertyRetriever MsiPropertyRetriever { get; set; }

		public IMessageWindowHelper MessageWindowHelper { get; set; }

		public IMessageHelper MessageHelper { get; set; }

		public IPrerequisiteValidator PrerequisiteValidator { get; set; }
		public ISecurityPermissionsEvaluator SecurityPermissionsEvaluator { get; set; }

		public IUserManager UserManager { get; set; }

		/// <summary>
		///   Data collection and certificate checks of the server setup; not created here.
		/// </summary>
		public IAsyncFetchHelper AsyncFetchHelper { get; set; }
		public IDataCollector DataCollector { get; set; }
		public IDataClientFactory DataClientFactory { get; set; }
		public ICertificateManager CertificateManager { get; set; }
		#endregion
	}
}
