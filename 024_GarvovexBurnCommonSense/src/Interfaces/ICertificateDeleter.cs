/*
 * Contract for deleting certificates, either every Sense certificate or those of one CertType,
 * returning a sequence of results.
 */
using Garvovex.Burn.Common.Sense.Entities;
using SelneTro.Communication.Security.Certificates;
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Sense.Interfaces
{
    public interface ICertificateDeleter
    {
        IEnumerable<DeleteCertificateResult> DeleteAllSenseCertificates();
        IEnumerable<DeleteCertificateResult> DeleteCertificates(CertType certType);
    }
}
