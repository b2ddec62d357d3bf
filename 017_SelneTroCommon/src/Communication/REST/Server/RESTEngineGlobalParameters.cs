/*
 * Adds two REST engine switches, for the API log context and DoS protection, to the shared server
 * settings built from system folder information; both start false.
 */
namespace SelneTro.Common.Communication.REST.Server
{
    using SelneTro.Common.Communication.Server;
    using SelneTro.IO;

    public class RESTEngineGlobalParameters : ServerGlobalParameters, IRESTEngineGlobalParameters
    {
        public RESTEngineGlobalParameters(ISystemFolderInformation systemFolderInformation) : base(systemFolderInformation)
        {
        }

        public bool EnableApiLogContext { get; set; }

        public bool EnableDosProtector { get; set; }
    }
}
