/*
 * Impersonates the Windows user behind an engine call, or prepares a delegation user name, before
 * an ODBC connection uses single sign-on. The constructor decides from the driver and its
 * connection properties whether SSO is requested and requires the enterprise installation mode. It
 * derives a user ID and directory either from the engine call context's UserId (manual reload) or
 * from DelegationUidSr (scheduled reload). For mssql and teradata it then impersonates a Windows
 * identity on the current thread; for impala and apache-hive it only writes a formatted name into
 * DelegationUid. Dispose undoes any impersonation, so the object must stay alive until the
 * connection work is done and then be disposed.
 */
using System;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.SDK.Common.Services;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Odbc.Services
{
    class OdbcImpersonationContext : IDisposable
    {
        private bool _disposed;
        private WindowsImpersonationContext _impersonationContext;
        private WindowsIdentity _identity;
        /// <summary>
        /// Set by the constructor before either impersonation helper runs; both helpers read these
        /// two fields.
        /// </summary>
        private string stripedUserId;
        private string stripedUserDirectory;
        private EngineCallContext _engineCallContext;

        /// <summary>
        /// Reads _engineCallContext, which the constructor sets only when a context is passed. For
        /// "UserDirectory=CORP;UserId=jdoe", the text after the last '=' gives "jdoe" and the first
        /// ';' segment minus "UserDirectory=" gives "CORP". The result is true only when these
        /// combine to exactly INTERNAL\sa_scheduler.
        /// </summary>
        private bool IsScheduledReload
        {
            get
            {
                var userId = _engineCallContext.UserId.Substring(_engineCallContext.UserId.LastIndexOf("=") + 1);

                var userDirectory = _engineCallContext.UserId.Split(';')[0].Replace("UserDirectory=", "");

                // check if it is a scheduled task/reload
                var connectedUser = String.Format("{0}\\{1}", userDirectory, userId);
                return  connectedUser == "INTERNAL\\sa_scheduler";
            }
        }

        /// <summary>
        /// mssql and teradata follow their trusted or integrated-security flags, impala and
        /// apache-hive need the AuthMech connection property to equal "1", and every other driver
        /// returns false.
        /// </summary>
        private bool IsImpersonationRequested(OdbcConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            switch (connectionProperties.Driver.Value)
            {
                case "mssql":
                    return connectionProperties.TrustedConnection;
                case "teradata":
                    return connectionProperties.UseIntegratedSecurity;
                case "impala":
                case "apache-hive":
                    return connectionProperties.GetConnectionProperty("AuthMech").Value == "1";

                default:
                    return false;
            }
        }

        private void MssqlandTeradataImpersonation(OdbcConnectionProperties connectionProperties
                                                   , EngineCallContext engineCallContext, string driver)
        {
            ODBCLogger.Debug($">>>{driver}Impersonation");

            // check if it is a SSO using integrated security with kerberos
            if (IsImpersonationRequested(connectionProperties, engineCallContext))
            {
                _identity = null;
                var impersonationUserName = CreateSSOUserName(SSOUserNameFormat.GarvovexId, SSOCasing.CaseSensitive,
                                                               stripedUserId, stripedUserDirectory);

                if (IsScheduledReload)
                {
                    ODBCLogger.Debug("Scheduled task reload detected,  delegating to " + impersonationUserName + " ");
                }

                try
                {
                    var envManager = new OdbcEnvironmentManager();
                    using (var tempIdentity = WindowsIdentity.GetCurrent())
                    {
                        ODBCLogger.Debug("Current identity: " + tempIdentity.Name + " ");

                        ODBCLogger.Debug("Requested identity (from engine call context or scheduled reload connection properties): " + impersonationUserName + " ");

                        // if talking to service and identity is the same, dont repeat. This also happens when for example, two wizard sequential accesses are made. One for each table/view
                        if (tempIdentity.Name.Equals(impersonationUserName, StringComparison.OrdinalIgnoreCase))
                        {
                            ODBCLogger.Debug("Existing and new identities have same name, impersonation not required (or already impersonated in a current context)");
                            return;
                        }
                    }
                   
                    // In the enterprise mode the identity is looked up in Active Directory from
                    // the stripped user and directory; otherwise the current Windows identity is
                    // reused.
                    _identity = envManager.GetInstallationMode() == InstallationMode.VanillaEnterprise ? ActiveDirectoryLookupService.GetWindowsIdentityByUserName(stripedUserId, stripedUserDirectory, driver) : WindowsIdentity.GetCurrent();

                    if (_identity != null)
                    {
                        ODBCLogger.Debug("Trying impersonate to: " + _identity.Name + " ");
                        // Impersonate switches the calling thread to this identity until Undo is
                        // called in Dispose.
                        _impersonationContext = _identity.Impersonate();
                        using (WindowsIdentity newIdentity = WindowsIdentity.GetCurrent())
                        {
                            ODBCLogger.Debug($"Impersonated identity: {newIdentity.Name}, context: {_impersonationContext.GetHashCode()}");

                        }
                            
                        
                    }
                    else
                    {
                        throw new Exception($"User {stripedUserId} not found in active directory");
                    }

                }
                catch (Exception ex)
                {
                    // Any failure here, including the user not being found, reaches the caller
                    // wrapped in this exception with the original as inner exception.
                    throw new Exception("Error getting WindowsIdentity object.", ex);
                }

            }
            else
            {
                ODBCLogger.Debug("Impersonation was not requested");
            }
            ODBCLogger.Debug($"<<<{driver}Impersonation");
        }

       

        /// <summary>
        /// Does nothing when engineCallContext is null.
        /// </summary>
        public OdbcImpersonationContext(OdbcConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            if (engineCallContext != null)
            {
                _engineCallContext = engineCallContext;
                ODBCLogger.Debug(">>>OdbcImpersonationContext ctor:  " + engineCallContext.GetLogInfoSummary());

                if (IsImpersonationRequested(connectionProperties, engineCallContext))
                {
                    var envManager = new OdbcEnvironmentManager();

                    // Single sign-on is only supported in the enterprise installation mode; any
                    // other mode throws before user details are parsed.
                    if (envManager.GetInstallationMode() != InstallationMode.VanillaEnterprise)
                    {
                        throw new Exception(LocalizableResources.SSO_Only_Enterprise);
                    }
                    
                    if(!IsScheduledReload)
                    {
                        // manual reload
                        ODBCLogger.Debug("Manual reload mode");

                        // For "UserDirectory=CORP;UserId=jdoe" this yields user ID "jdoe" and
                        // directory "CORP", the same split IsScheduledReload uses.
                        stripedUserId = engineCallContext.UserId.Substring(engineCallContext.UserId.LastIndexOf("=") + 1);
                        stripedUserDirectory = engineCallContext.UserId.Split(';')[0].Replace("UserDirectory=", "");

                    }
                    else
                    {
                        // scheduled reload
                        ODBCLogger.Debug("Scheduled reload mode");
                        // A scheduled reload takes its user from the connection properties instead
                        // of the call context, so DelegationUidSr must be filled in.
                        if (string.IsNullOrWhiteSpace(connectionProperties.DelegationUidSr))
                        {
                            var exMessage = "In order to use Kerberos during scheduled reload, the delegation user ID property must be set in a connection properties dialog";
                            throw new Exception(exMessage);
                        }

                        ODBCLogger.Debug("DelegationUidSr set to: " + connectionProperties.DelegationUidSr);

                        stripedUserId = connectionProperties.DelegationUidSr.Split('\\')[1];
                        stripedUserDirectory = connectionProperties.DelegationUidSr.Split('\\')[0];

                    }

                    // The drivers use different SSO mechanisms: mssql and teradata switch the
                    // thread identity, while impala and apache-hive only pass a delegation user
                    // name in the connection properties.
                    switch (connectionProperties.Driver.Value)
                    {
                        case "mssql":
                        case "teradata":
                            MssqlandTeradataImpersonation(connectionProperties, engineCallContext,
                                                          connectionProperties.Driver.Value);
                            break;
                        case "impala":
                        case "apache-hive":
                            ImpalaAndHiveImpersonation(connectionProperties, engineCallContext);
                            break;

                        default:
                            break;

                    }
                }

                ODBCLogger.Debug("<<<OdbcImpersonationContext ctor");
            }
           

            // no context, do nothing
            
        }



        /// <summary>
        /// Nothing is impersonated here; the driver receives the user through DelegationUid.
        /// </summary>
        private void ImpalaAndHiveImpersonation(OdbcConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            
            ODBCLogger.Debug(">>>ImpalaAndHiveImpersonation");
            

            if (IsImpersonationRequested(connectionProperties, engineCallContext))
            {

                // Unlike the mssql and teradata path, the format and casing come from the
                // connection properties, so the name can be "jdoe", "CORP\jdoe" or an Active
                // Directory UPN.
                connectionProperties.DelegationUid = CreateSSOUserName(connectionProperties.SSOUserNameFormat,
                                                                        connectionProperties.SSOCasing, stripedUserId, stripedUserDirectory);

                ODBCLogger.Debug("delegation user Id: " + connectionProperties.DelegationUid);


            }
            else
            {
                var presumablyAuthMech = connectionProperties.GetConnectionProperty("AuthMech");
                var delegationUid = connectionProperties.GetConnectionProperty("delegationUid");

                // When SSO is not requested, any delegationUid entry is removed, so the property
                // list carries no delegation user.
                if (delegationUid != null)
                {
                    connectionProperties.PropertiesList.Remove(delegationUid);
                }
            }

            ODBCLogger.Debug("<<<ImpalaAndHiveImpersonation");
        }

        /// <summary>
        /// For example, user "jdoe" in domain "CORP" gives "jdoe" for UserName and "CORP\jdoe" for
        /// GarvovexId, then casing is applied; UPN asks Active Directory for the full name.
        /// </summary>
        private string CreateSSOUserName(SSOUserNameFormat format, SSOCasing casing, string userName, string domain)
        {
            string formattedUserName;

            switch (format)
            {
                case SSOUserNameFormat.UserName:
                    formattedUserName = userName;
                    break;
                case SSOUserNameFormat.GarvovexId:
                    formattedUserName = domain + @"\" + userName;
                    break;
                case SSOUserNameFormat.UPN:

                    // UPN format: invoke AD to construct the fully qualified USER@REALM
                    var fullUserName = string.Empty;
                    var maskedDomainName = ActiveDirectoryLookupService.GetCurrentDomainFullName();

                    // A UPN is looked up only when both the delegation domain and the current
                    // domain name are non-blank. Otherwise fullUserName stays empty and the method
                    // throws "Full username not found".
                    if (!string.IsNullOrWhiteSpace(domain) && !string.IsNullOrWhiteSpace(maskedDomainName))
                    {
                        fullUserName = ActiveDirectoryLookupService.GetFullUsername(userName, domain);
                    }

                    ODBCLogger.Debug("Current domain full name: " + maskedDomainName);
                    ODBCLogger.Debug("Delegation domain name: " + domain);
                    ODBCLogger.Error("Username in UPN format: " + fullUserName, null);

                    if (string.IsNullOrEmpty(fullUserName))
                    {
                        throw new Exception("Full username not found");
                    }

                    formattedUserName = fullUserName;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("Unknown SSO user name format");
            }

            // Casing is applied after formatting, so LowerCase turns "CORP\jdoe" into "corp\jdoe";
            // CaseSensitive leaves it as is and an unlisted value throws.
            switch (casing)
            {
                case SSOCasing.LowerCase:
                    formattedUserName = formattedUserName.ToLower();
                    break;
                case SSOCasing.UpperCase:
                    formattedUserName = formattedUserName.ToUpper();
                    break;
                case SSOCasing.CaseSensitive:

                    break;
                default:
                    throw new ArgumentOutOfRangeException("Unknown SSO casing");
            }

            return formattedUserName;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeated calls no-ops. The identity is disposed, then any
        /// impersonation is undone so the thread returns to its previous identity. With disposing
        /// false, only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                
                _identity?.Dispose();

                if (_impersonationContext != null)
                {
                    _impersonationContext.Undo();
                    _impersonationContext.Dispose();
                    ODBCLogger.Debug($"<<<OdbcImpersonationContext dispose:  {_impersonationContext.GetHashCode()}");
                }
                else
                {
                    _impersonationContext = null;
                    ODBCLogger.Debug($"<<<OdbcImpersonationContext dispose, null context");
                }
               

            }

            _disposed = true;
        }
    }
}
