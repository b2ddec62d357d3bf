/*
 * Searches and changes Windows certificate stores by building a callback and passing it through
 * one generic DoStoreAction, which opens the store through the work scope and catches and logs any
 * failure. Lookups all run read-only and return null, not an empty list, when the store cannot be
 * opened or the search throws. The void DoStoreAction wraps an action in a callback that returns
 * an empty string, so a null result can only mean failure, which it turns into an exception.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using SelneTro.Communication.Log;

namespace SelneTro.Communication.Security.Certificates
{
    /// <summary>
    /// Wraps store access so every caller opens the Windows certificate store through the injected
    /// work scope; lookups get null instead of an exception when the store cannot be opened, while
    /// store changes without a result throw.
    /// </summary>
    public class CertUtil
    {
        private readonly IDotNetStoreWorkScope _dotNetStoreWorkScope;
        /// <summary>
        /// Extension OIDs that mark and classify this product's certificates;
        /// QV_CERT_OLD_EXTENSION_VALUE is the extension text that DotNetCertExtensions maps to
        /// CertType.Legacy.
        /// </summary>
        public const string QV_OID_BASE = "1.3.6.1.5.5.7.13.";
        public const string SECRETS_KEY_OID = QV_OID_BASE + "1";
        public const string SECRETS_ALGORITHM_OID = QV_OID_BASE + "2";
        public const string QV_CERT_EXTENSION_OID = QV_OID_BASE + "3";
        public const string QV_CERT_OLD_EXTENSION_VALUE = "Qlikview certificate";
        private readonly ICommLog _log;

        public CertUtil(ICommLogManager logManager, IDotNetStoreWorkScope dotNetStoreWorkScope)
        {

            if (logManager == null)
                throw new ArgumentNullException("logManager");
            _dotNetStoreWorkScope = dotNetStoreWorkScope;
            // _declaringType is static, so it is already set here even though it is declared at
            // the end of the class.
            _log = logManager.GetLogger(CommLogFacility.Security, _declaringType);
        }

        public virtual IList<DotNetCert> FindCertsByExtension(StoreLocation location, StoreName name, string extension, bool onlyValid)
        {
            return FindCerts(location, name, X509FindType.FindByExtension, extension, onlyValid);
        }

        public virtual IList<DotNetCert> FindCertsByDN(StoreLocation location, StoreName name, string dn, bool onlyValid)
        {
            // Only the common name is supplied by the caller, so a dn of "node1" searches for
            // "CN=node1".
            return FindCerts(location, name, X509FindType.FindBySubjectDistinguishedName, "CN=" + dn, onlyValid);
        }

        public virtual IList<DotNetCert> FindCertsByThumbprint(StoreLocation location, StoreName name, string thumbrint, bool onlyValid)
        {
            return FindCerts(location, name, X509FindType.FindByThumbprint, thumbrint, onlyValid);
        }

        private IList<DotNetCert> FindCerts(StoreLocation location, StoreName name, X509FindType findType, string toSearchFor, bool onlyValid)
        {
            // The certificate argument is ignored; findType, toSearchFor and onlyValid are
            // captured by the closure.
            Func<DotNetStore, IDotNetCert, IList<DotNetCert>> func = (tmpStore, icert) => tmpStore.CertificatesFind(findType, toSearchFor, onlyValid);
            return DoStoreAction(location, name, func, true, null);
        }

        public virtual void DoStoreAction(StoreLocation location, StoreName name, Action<DotNetStore, IDotNetCert> action, bool readOnly, IDotNetCert optCert)
        {
            Func<DotNetStore, IDotNetCert, string> func = (store, cert) =>
            {
                action(store, cert);
                return "";
            };
            if (DoStoreAction(location, name, func, readOnly, optCert) == null)
                throw new InvalidOperationException("Certificate store action failed (loc:" + location + ", name:" + name + ")");
        }

        public virtual void DoStoreAction(CertType type, Action<DotNetStore, IDotNetCert> action, IDotNetCert cert)
        {
            // Changes made by certificate type always open the store read-write.
            DoStoreAction(type.GetStoreLocation(), type.GetStoreName(), action, false, cert);
        }

        public virtual T DoStoreAction<T>(StoreLocation location, StoreName name, Func<DotNetStore, IDotNetCert, T> func, bool readOnly, IDotNetCert optCert) where T : class
        {
            try
            {
                // OpenExistingOnly is always added, so a store that does not exist makes the open
                // fail, which is logged below and returned as null instead of the store being
                // created.
                return _dotNetStoreWorkScope.DoWork(location, name, (readOnly ? OpenFlags.ReadOnly : OpenFlags.ReadWrite) | OpenFlags.OpenExistingOnly,
                    (store) => func(store, optCert));
            }
            catch (Exception exc)
            {
                _log.Error("When accessing certificate store (loc:" + location + ", name:" + name + "): ", exc);
                return null;
            }
        }
        public virtual IList<DotNetCert> FindAllSenseCerts(CertType type, bool onlyValid)
        {
            // onlyValid is passed through unchanged; CertValidator calls this with false, so it
            // still gets certificates that fail platform validation and runs its own checks on
            // them.
            return FindCertsByExtension(type.GetStoreLocation(), type.GetStoreName(), QV_CERT_EXTENSION_OID, onlyValid);
        }

        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
    }
}
