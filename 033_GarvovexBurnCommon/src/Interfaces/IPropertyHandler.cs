/*
 * Stores and reads named bundle properties as strings, bools, SecureStrings and longs, and applies
 * base command line arguments.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Garvovex.Burn.Common.Config.Bundle;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IPropertyHandler
    {
        void AddStringProperty(string name, string value);
        void AddBoolProperty(string name, bool value);
        void AddSecureStringProperty(string name, SecureString password);
        string GetStringProperty(string property);
        long GetNumericProperty(string property);
        void DeleteStringProperty(string name);
        void HandleBaseBundleConfiguration(BaseCommandLineArguments configuration);
        string ExpandProgramFilesVariable(string variable);
        /// <summary>
        /// The Action&lt;string, T&gt; shape matches AddStringProperty when T is string,
        /// AddBoolProperty for bool and AddSecureStringProperty for SecureString, so any of them
        /// can be passed as addPropertyAction.
        /// </summary>
        void SetProperties<T>(Dictionary<string, T> properties, Action<string, T> addPropertyAction);
    }
}
