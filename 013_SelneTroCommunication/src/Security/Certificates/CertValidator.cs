/*
 * Decides whether a certificate is acceptable for a given role. IsValidQvCert checks, in order,
 * that the current UTC time lies inside the validity window, that the marker extension maps to a
 * known type, and that this type matches the expected one; only then does it apply per-type rules,
 * logging the first failing reason as a warning. Service, client and cluster certificates must
 * verify against a signer, which defaults to the root container's certificate, while root
 * certificates are judged by which service is starting. FindAllGarvovexCerts lists store
 * certificates of one type without filtering them by validity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SelneTro.Communication.Log;
using System.Linq;
using System.Reflection;
using Org.BouncyCastle.Security;
using Format = SelneTro.ExtendedFramework.Extensions.Format;
// ReSharper disable MemberCanBePrivate.Global

namespace SelneTro.Communication.Security.Certificates
{
    public class CertValidator : ICertValidator
    {
        protected readonly ICommLog _securityLog;
        private readonly ICertSetup _setup;
        private readonly CertUtil _certUtil;

        public CertValidator(ICommLogManager logManager, ICertSetup setup, CertUtil certUtil)
        {
            _setup = setup;
            _certUtil = certUtil;
            _securityLog = logManager.GetLogger(CommLogFacility.Security, _declaringType);
        }

        public IList<DotNetCert> FindAllGarvovexCerts(CertType type)
        {
            // Certificates are fetched with onlyValid false and kept only where the extension
            // value equals type exactly, so certificates marked Legacy or Illegal are dropped for
            // any other type.
            return _certUtil.FindAllSenseCerts(type, false).Where(cert => cert.GetGarvovexExtensionValue() == type).ToList();
        }

        protected void LogInvalidReason(IDotNetCert cert, string toLog)
        {
            _securityLog.WarnFormat(
                "Certificate {0} is invalid because {1}",
                cert,
                toLog);
        }

        public bool IsValidQvCert(IDotNetCert cert, CertType expectedType)
        {
            // A null signer makes the signature check fall back to the root container certificate.
            return IsValidQvCert(null, cert, expectedType);
        }

        public virtual bool IsValidQvCert(IDotNetCert signingCert, IDotNetCert cert, CertType expectedType)
        {
            var endOfPulay = DateTime.UtcNow;
            var garvovexExtCertType = cert.GetGarvovexExtensionValue();
            var certNotBefore = cert.NotBefore;
            var certNotAfter = cert.NotAfter;
            // The bounds are inclusive: a certificate is accepted at exactly NotBefore or NotAfter
            // and rejected only strictly outside them.
            if (endOfPulay < certNotBefore || endOfPulay > certNotAfter)
            {
                LogInvalidReason(cert, Format.AsInvariant($"current time ({endOfPulay}) is outside bounds {certNotBefore} to {certNotAfter}"));
                return false;
            }
            if (garvovexExtCertType == CertType.Illegal)
            {
                LogInvalidReason(cert, "the garvovex certificate extension value '" + garvovexExtCertType + "' is not a correct one");
                return false;
            }
            // Example: a certificate marked Client that is checked while expecting Service fails
            // here, before any signature check.
            if (garvovexExtCertType != expectedType)
            {
                LogInvalidReason(cert, "it was located among the " + expectedType + " certificates, but was marked as a " + garvovexExtCertType + " certificate");
                return false;
            }
            switch (expectedType)
            {
                case CertType.Service:
                case CertType.Client:
                case CertType.ServiceCluster:
                    // The setup's root container is read only here, and only when no signer was
                    // passed in.
                    signingCert = signingCert ?? _setup.RootContainer.Certificate;
                    var isCorrectlySignedBy = IsCorrectlySignedBy(signingCert, cert);
                    if (!isCorrectlySignedBy)
                        LogInvalidReason(cert, "it was not signed correctly by " + signingCert);
                    return isCorrectlySignedBy;
                case CertType.Root:
                    var stat = _setup.StartupService;
                    switch (stat)
                    {
                        // The central node must be able to use the private key through CAPI; a CNG
                        // key counts as no access and fails.
                        case StartupService.CentralQrs:
                            if (!cert.HasAccessToPrivateKey())
                            {
                                LogInvalidReason(cert, "the central node needs access to the private key of this root certificate");
                            }
                            return cert.HasAccessToPrivateKey();

                        // On a rim node a private key that is present only raises warnings; the
                        // certificate still passes.
                        case StartupService.RimQrs:
                            if (cert.HasPrivateKey)
                            {
                                _securityLog.WarnFormat("Garvovex root certificate {0} has a private key on a rim node.", cert);
                                _securityLog.Warn("In the normal case the private key of the root certificate should only exist on the central node. Spreading the private key to other nodes - rim- or otherwise - increases the chances of theft thus resulting in certificate forgery.");
                            }
                            return true;

                        case StartupService.OtherService:
                            return true;

                        default:
                            throw new InvalidEnumArgumentException("Incorrect startup service " + stat);
                    }
                // Any other expected type that reaches this point, such as Legacy, throws instead
                // of returning false.
                default:
                    throw new InvalidEnumArgumentException("The certificate type " + expectedType + " isn't valid as a property of " + this.GetType());
            }
        }

        private bool IsCorrectlySignedBy(IDotNetCert signingCert, IDotNetCert cert)
        {
            // Verification runs only when a signer exists and the checked certificate's own
            // private key is reachable through CAPI; otherwise the result is false with no log
            // entry.
            if (signingCert != null && cert.HasAccessToPrivateKey())
            {
                var bcCert = signingCert.FromX509Certificate();
                try
                {
                    // Only InvalidKeyException becomes false; any other exception from Verify
                    // propagates out of IsValidQvCert.
                    cert.FromX509Certificate().Verify(bcCert.GetPublicKey());
                    return true;
                }
                catch (InvalidKeyException exc)
                {
                    _securityLog.Error("Certificate " + cert + " was not signed by certificate " + signingCert,
                        exc);
                }
            }
            return false;
        }

        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
    }
}
