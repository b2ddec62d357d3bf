/*
 * Removes certificates found by the cert setup from their stores and reports one result for each
 * certificate. DeleteAllSenseCertificates runs DeleteCertificates for the Personal, Proxy and Root
 * types and joins the three lists. DeleteCertificates asks ICertSetup for the matching
 * certificates of one type and maps each of them through DeleteCertificate. That method calls
 * CertUtil to remove the certificate and turns either success or an exception into a
 * DeleteCertificateResult, so a failure on one certificate does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Sense.Interfaces;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;

namespace Garvovex.Burn.Common.Sense.Entities
{
    [Serializable]
    public class CertificateDeleter : ICertificateDeleter
    {
        private readonly CertUtil _certUtil;
        private readonly ICertSetup _certSetup;

        public CertificateDeleter(CertUtil certUtil, ICertSetup certSetup)
        {
            _certUtil = certUtil;
            _certSetup = certSetup;
        }


        public IEnumerable<DeleteCertificateResult> DeleteAllSenseCertificates()
        {
            var deleteCertificateResults = new List<DeleteCertificateResult>();

            // The order Personal, Proxy, Root sets the order of the results in the returned list.
            var resultsPersonal = DeleteCertificates(CertType.Personal);
            var resultsProxy = DeleteCertificates(CertType.Proxy);
            var resultsRoot = DeleteCertificates(CertType.Root);

            deleteCertificateResults.AddRange(resultsPersonal);
            deleteCertificateResults.AddRange(resultsProxy);
            deleteCertificateResults.AddRange(resultsRoot);
            return deleteCertificateResults;
        }

        /// <summary>
        /// Deletes all certificates of the given type and returns one result per certificate.
        /// </summary>
        public IEnumerable<DeleteCertificateResult> DeleteCertificates(CertType certType)
        {
            var certificates = _certSetup.FindAllSenseCerts(certType, false);

            // ToList makes the deletions run now rather than when the caller enumerates; without
            // it, each enumeration of the result would repeat the removals.
            return certificates.Select(certificate => DeleteCertificate(certType, certificate)).ToList();
        }

        private DeleteCertificateResult DeleteCertificate(CertType certType, DotNetCert certificate)
        {
            // A null entry produces a default result, with empty strings and default enum values,
            // so nothing in it identifies a certificate.
            var result = new DeleteCertificateResult();

            if (certificate != null)
            {
                try
                {
                    // CertUtil passes a store and the certificate to the lambda, which removes
                    // that certificate from the store.
                    _certUtil.DoStoreAction(certType,(dotNetStore, dotNetCert) => dotNetStore.Remove(dotNetCert), certificate);
                    result = new DeleteCertificateResult
                    {
                        CertType = certType,
                        Result = ResultEnum.Success,
                        Subject = certificate.Subject,
                        Thumbprint = certificate.Thumbprint
                    };
                }
                catch (Exception ex)
                {

                    // Every exception is caught and recorded with its message, so the remaining
                    // certificates are still processed.
                    result = new DeleteCertificateResult
                    {
                        CertType = certType,
                        Result = ResultEnum.Error,
                        Subject = certificate.Subject,
                        Thumbprint = certificate.Thumbprint,
                        ErrorMessage = ex.Message,
                    };
                }
            }
            return result;
        }
    }
}
