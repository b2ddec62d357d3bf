/*
 * Wraps the Burn Engine behind IEngine and forwards its calls. It adds helpers that log variable
 * changes and return defaults for missing variables, and it keeps the first nonzero exit code
 * passed to Quit.
 */
using System;
using System.Security;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.App.Common
{
    public class EngineProxy: IEngine
    {
        private readonly Engine _engine;
        /// <summary>
        /// Stays zero until Quit receives a nonzero code; after that it never changes.
        /// </summary>
        private int ExitCode { get; set; }

        public EngineProxy(Engine engine)
        {
            _engine = engine;
        }

        public void Detect()
        {
            _engine.Detect();
        }

        /// <summary>
        /// Once a nonzero code is stored, later calls quit with that stored code instead. For
        /// example, Quit(3) followed by Quit(0) quits with 3 both times. A zero code is passed
        /// through but not kept.
        /// </summary>
        public void Quit(int exitCode)
        {
            if (ExitCode != 0)
            {
                _engine.Quit(ExitCode);
                return;
            }

            ExitCode = exitCode;
            _engine.Quit(exitCode);
        }

        public void Plan(LaunchAction launchAction)
        {
            _engine.Plan(launchAction);
        }

        public void Apply(IntPtr hwndParent)
        {
            _engine.Apply(hwndParent);
        }

        public void Log(LogLevel logLevel, string entry)
        {
            _engine.Log(logLevel, entry);
        }

        public int PackageCount
        {
            get { return _engine.PackageCount; }
        }

        public Engine.Variables<string> StringVariables
        {
            get { return _engine.StringVariables; }
        }

        public Engine.Variables<long> NumericVariables
        {
            get { return _engine.NumericVariables; }
        }

        public Engine.Variables<SecureString> SecureStringVariables
        {
            get { return _engine.SecureStringVariables; }
        }

        public void AddSecureStringVariable(string name, SecureString value)
        {
            // Only the name is logged, not the value.
            _engine.Log(LogLevel.Debug, "About to add hidden property '" + name + "'.");            
            // The slot is first assigned an empty SecureString and then a copy of the value, so
            // the caller keeps its own instance.
            _engine.SecureStringVariables[name] = new SecureString();
            _engine.SecureStringVariables[name] = value.Copy();            
        }

        public void AddStringVariable(string name, string value)
        {
            // Checked before the assignment so the log line can say whether the variable already
            // existed. The value itself is logged in plain text at debug level.
            var operation = (_engine.StringVariables.Contains(name))
                                ? "replaced"
                                : "added";

            _engine.StringVariables[name] = value;
            _engine.Log(LogLevel.Debug, "PROPERTY " + operation + " - " + name + " : " + value);
        }

        public string GetStringVariable(string property)
        {
            // Quotes are trimmed so that names taken from condition text, such as 'INSTALLDIR',
            // match. A missing variable gives an empty string.
            property = property.Trim(new[] { '\'' });
            if (!StringVariables.Contains(property))
            {
                return string.Empty;
            }

            return StringVariables[property];
        }

        public void DeleteStringVariable(string name)
        {
            // Clears the variable by assigning null through the engine's indexer.
            _engine.StringVariables[name] = null;
        }

        public long GetNumericVariable(string property)
        {
            property = property.Trim(new[] { '\'' });
            // Quotes are trimmed as for strings. A missing variable reads as 0, which cannot be
            // told apart from a stored 0.
            if (!NumericVariables.Contains(property))
            {
                return 0;
            }

            return NumericVariables[property];
        }

        public void SetLocalSource(string packageOrContainerId, string payloadId, string localSource)
        {
            _engine.SetLocalSource(packageOrContainerId, payloadId, localSource);
        }


        public void SendEmbeddedProgress(int progressPercentage, int overallPercentage)
        {
            _engine.SendEmbeddedProgress(progressPercentage, overallPercentage);
        }
    }
}
