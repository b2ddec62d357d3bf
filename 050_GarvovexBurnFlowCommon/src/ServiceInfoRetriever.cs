using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Mappers;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Lists the services of the installed features with where they log and, when the service
    /// start-up results file names one, why the service did not start.
    /// </summary>
    public class ServiceInfoRetriever : IServiceInfoRetriever
    {
        public ServiceInfoRetriever(IFlowTools flowTools)
        {
            FlowTools = flowTools;
        }

        public IFlowTools FlowTools { get; set; }

        public void GetServiceInfo(List<ServiceEntity> serviceInfo)
        {
            // Plain concatenation, so the folder constant must carry the separators the path
            // needs.
            var resultsFile = FlowTools.FileSystemManager.GetFolderPath(FlowTools.FileSystemManager.GetCommonAppData())
                              + FileConstants.PROGRAM_DATA_SELNETRO_FOLDER + FileConstants.SERVICE_STARTUP_RESULTS_FILE_NAME;
            // Without a results file there are no start-up errors, and every MsiError stays null.
            var startupErrors = FlowTools.FileSystemManager.FileExists(resultsFile)
                ? FlowTools.FileDataAccess.LoadEntity<List<SerializableKeyValuePairEntity<MsiServiceStartupEnum, string>>>(resultsFile)
                : new List<SerializableKeyValuePairEntity<MsiServiceStartupEnum, string>>();
            // Features without a service name are skipped. Entries are appended; the list passed
            // in is not cleared.
            foreach (var featureSet in FlowTools.BootstrapperApp.GetAllFeatures().Values.Where(x => !string.IsNullOrEmpty(x.ServiceName)))
            {
                var service = MsiServiceNameToMsiServiceEnumMapper.Map(featureSet.ServiceName);
                // The first results entry for the service wins; none gives a null MsiError.
                serviceInfo.Add(new ServiceEntity
                {
                    Service = service,
                    LogFolder = featureSet.LogFolder,
                    MsiError = startupErrors.FirstOrDefault(x => x.Key == service)?.Value
                });
            }
        }
    }
}
