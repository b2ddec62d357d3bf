using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Services
{
    /// <summary>
    /// Wraps one Windows service by name; the ServiceController is created once and its status is
    /// refreshed before each read.
    /// </summary>
    public class ServicesHelper : IServicesHelper
    {
        private readonly ISystemDependencyManager _systemDependencyManager;

        private readonly string _serviceName;
        private readonly ServiceController _serviceController;

        public ServicesHelper(ISystemDependencyManager systemDependencyManager, string serviceName)
        {
            _systemDependencyManager = systemDependencyManager;

            _serviceName = serviceName;
            _serviceController = new ServiceController(serviceName);
        }

        public string GetServiceDisplayName()
        {
            return _serviceController.DisplayName;
        }

        public string GetServiceLogOnUserName()
        {
            var userName = string.Empty;
            // Backslashes and single quotes are escaped so the name stays inside the WQL string
            // literal.
            var escapedServiceName = (_serviceName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            var query = new SelectQuery("select name, startname from Win32_Service where name = '" + escapedServiceName + "'");

            try
            {
                using (var searcher = new ManagementObjectSearcher(query))
                {
                    var service = searcher.Get().Cast<ManagementBaseObject>().FirstOrDefault();
                    if (service != null)
                    {
                        // startname is the logon account, such as LocalSystem or a domain user,
                        // and is expanded before returning.
                        var username = (string)service["startname"];
                        var expander = new UserNameExpansionHelper(_systemDependencyManager);
                        userName = expander.ExpandUserName(username);
                    }
                }
            }
            catch (Exception)
            {
                // WMI failures give an empty user name, the same as when the service is not found.
                return string.Empty;
            }
            return userName;
        }

        public ServiceControllerStatus GetServiceControllerStatus()
        {
            _serviceController.Refresh();
            return _serviceController.Status;
        }

        public List<ServiceController> GetDependencies()
        {
            return _serviceController.DependentServices.ToList();
        }

        public ServiceStateEnum GetServiceStateEnum()
        {
            ServiceStateEnum serviceState;
            try
            {
                // when the service is uninstalled while the uninstaller is still alive
                // the _serviceController  doesn't get updated but still fetches the mocked
                // information so we need to check that the service is really there
                if (!ServiceController.GetServices().Any(x => x.ServiceName.Equals(_serviceName, StringComparison.InvariantCultureIgnoreCase)))
                    return ServiceStateEnum.None;

                // Status is refreshed on the controller before it is read.
                _serviceController.Refresh();
                switch (_serviceController.Status)
                {
                    // Pending and paused states all count as Stopped; only Running is reported as
                    // running.
                    case ServiceControllerStatus.ContinuePending:
                    case ServiceControllerStatus.PausePending:
                    case ServiceControllerStatus.Paused:
                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.Stopped:
                    case ServiceControllerStatus.StopPending:
                        serviceState = ServiceStateEnum.Stopped;
                        break;
                    case ServiceControllerStatus.Running:
                        serviceState = ServiceStateEnum.Running;
                        break;
                    default:
                        serviceState = ServiceStateEnum.Stopped;
                        break;
                }
            }
            catch (Exception)
            {
                // if for some reason we were not able to resolve the state of the service 
                // for instance User doesn't have AccessRights to 
                // check the Service state we skip this step entirely
                serviceState = ServiceStateEnum.None;
            }

            return serviceState;
        }

        public void StartService()
        {
            // Starting an already running or starting service would throw, so those states are
            // skipped. Status is refreshed first.
            _serviceController.Refresh();
            if (_serviceController.Status == ServiceControllerStatus.Running || _serviceController.Status == ServiceControllerStatus.StartPending)
                return;

            _serviceController.Start();
        }

        public void StartServiceAndWait(int timeInSeconds)
        {
            StartService();
            // Throws System.ServiceProcess.TimeoutException if the service is not Running within
            // the given number of seconds.
            _serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(timeInSeconds));
        }

        public void StopService()
        {
            // Stop is skipped when the service is already stopped or stopping, which avoids an
            // exception. Status is refreshed first.
            _serviceController.Refresh();
            if (_serviceController.Status == ServiceControllerStatus.Stopped || _serviceController.Status == ServiceControllerStatus.StopPending)
                return;

            _serviceController.Stop();
        }

        public void StopServiceAndWait(int timeInSeconds)
        {
            StopService();
            _serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(timeInSeconds));
        }

        /// <summary>
        /// Ignores its arguments and always reads one fixed service's ImagePath, looking for the
        /// -iscentral switch.
        /// </summary>
        public bool DetectParameter(string registryPath, string registryValue, string parameter)
        {
            const string imagePathRegKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\services\SelneTroRepositoryService";
            var imagePathParameters = _systemDependencyManager.GetRegistryKey(imagePathRegKey, @"ImagePath");

            if (string.IsNullOrEmpty(imagePathParameters))
                return false;

            // A plain substring test, so any ImagePath containing "-iscentral" counts, wherever it
            // appears.
            return imagePathParameters.Contains("-iscentral");
        }

        public bool HasPassword(string userName)
        {
            // True only for a non-null name other than LocalSystem; a null name gives false.
            return userName?.Equals("LocalSystem", StringComparison.CurrentCultureIgnoreCase) == false;
        }
    }
}
