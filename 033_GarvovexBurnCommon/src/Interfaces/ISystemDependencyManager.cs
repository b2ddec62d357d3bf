/*
 * Wraps system access behind one interface: environment variables, registry, OS and admin checks,
 * processes, browser launch, mutexes, user comparison, services and active network listeners.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.ServiceProcess;
using System.Threading;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface ISystemDependencyManager
    {
        string GetEnvironmentVariable(string variable);
        string GetRegistryKey(string keyName, string valueName);
        /// <summary>
        /// The generic overload returns a T and falls back to the supplied defaultValue of the same
        /// type.
        /// </summary>
        T GetRegistryKey<T>(string keyName, string valueName, T defaultValue);
        bool IsAdministrator();
        bool IsWindowsServerOS();
        void StartShellExecuteProcess(string fileName, ProcessWindowStyle windowStyle, bool ignoreErrors);
        void LaunchWebBrowser(string url);
        string GetMachineName();
        /// <summary>
        /// GetMutex gives the caller a Mutex, which it then passes to IsApplicationRunning, so the
        /// caller holds that object between the two calls.
        /// </summary>
        Mutex GetMutex(string appGuid);
        bool IsApplicationRunning(Mutex mutex);
        string GetCurrentWindowsUserNameWithDomain();
        Version GetOsVersion();
        bool Is64BitOperatingSystem();
        /// <summary>
        /// The four comparisons differ in scope: domain context, machine context, plain strings,
        /// and usernames alone.
        /// </summary>
        bool CompareUsersInDomainContext(string userAUsername, string userAContext, string userBUsername, string userBContext);
        bool CompareUsersInMachineContext(string userAUsername, string userAContext, string userBUsername, string userBContext);
        bool CompareUsersByStrings(string userAUsername, string userAContext, string userBUsername, string userBContext);
        bool CompareUsernames(string userAUsername, string userBUsername);
        ServiceController[] GetServices();
        IEnumerable<IPEndPoint> GetActiveListeners();
    }
}
