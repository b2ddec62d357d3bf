/*
 * Wraps the WiX Burn engine. It covers the Detect, Plan and Apply phases, which Burn runs in that
 * order, along with quitting with an exit code and logging. It also reads and writes string,
 * numeric and secure-string variables. Apply takes the parent window handle, and Quit takes a
 * plain int.
 */
using System;
using System.Security;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Engine = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IEngine
    {
        void Detect();
        void Quit(int exitCode);
        void Plan(LaunchAction launchAction);
        void Apply(IntPtr hwndParent);
        void Log(LogLevel logLevel, string entry);
        int PackageCount { get; }
        Engine.Variables<string> StringVariables { get; }
        Engine.Variables<long> NumericVariables { get; }
        Engine.Variables<SecureString> SecureStringVariables { get; }
        void AddStringVariable(string name, string value);
        void AddSecureStringVariable(string name, SecureString value);
        string GetStringVariable(string property);
        void DeleteStringVariable(string name);
        long GetNumericVariable(string property);
        void SendEmbeddedProgress(int progressPercentage, int overallPercentage);
        void SetLocalSource(string packageOrContainerId, string payloadId, string localSource);
    }
}
