/*
 * Exposes QSLogManagerBase through IQSLogManager; the constructor passes the configuration manager
 * factory, the configuration utility and the initial configuration to the base unchanged.
 */
using System;
using SelneTro.Logging.Configuration;

namespace SelneTro.Logging
{
    public class QSLogManager : QSLogManagerBase, IQSLogManager
    {
        public QSLogManager(
            Func<IConfigurationUtil, ILogConfigurationManager> configurationManagerProvider,
            IConfigurationUtil configurationUtil,
            IQSLoggingConfiguration inititalConfiguration)
            : base(configurationManagerProvider, configurationUtil, inititalConfiguration)
        {
        }
    }
}
