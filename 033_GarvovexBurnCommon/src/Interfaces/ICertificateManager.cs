/*
 * Contract for finding an X509 certificate by subject name in a store location. It also reads a
 * basic-constraints critical-extension flag, either from a named store by subject or from a given
 * certificate list.
 */
using System.Collections.Generic;
using SelneTro.Communication.Security.Certificates;
using System.Security.Cryptography.X509Certificates;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface ICertificateManager
    {
        X509Certificate2 GetCertificateBySubjectName(StoreLocation storeLocation, string subjectName);
        bool GetCertificateBasicConstraintsCriticalExtensionValueBySubjectName(StoreName storeName, StoreLocation storeLocation, string subjectName);
        bool GetCertificateBasicConstraintsCriticalExtensionValueBySubjectName(IList<DotNetCert> certificateCollection);
    }
}
