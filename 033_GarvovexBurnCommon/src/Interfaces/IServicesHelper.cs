/*
 * Controls and inspects one Windows service; none of its query, start or stop methods take a
 * service name. The waiting variants take a timeout in seconds, for example 30 for half a minute.
 */
using System.Collections.Generic;
using System.ServiceProcess;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IServicesHelper
    {
        string GetServiceDisplayName();
        string GetServiceLogOnUserName();
        List<ServiceController> GetDependencies();
        ServiceControllerStatus GetServiceControllerStatus();
        ServiceStateEnum GetServiceStateEnum();
        void StartService();
        void StartServiceAndWait(int timeInSeconds);
        void StopService();
        void StopServiceAndWait(int timeInSeconds);
        /// <summary>
        /// Checks a registry path and value for a given parameter.
        /// </summary>
        bool DetectParameter(string registryPath, string registryValue, string parameter);
        bool HasPassword(string userName);
    }
}
