/*
 * Declares root-certificate validation and removal of certificates by type or all at once, each
 * returning validation messages.
 */
using Garvovex.Burn.Common.Entities;
using System.Collections.Generic;
using SelneTro.Communication.Security.Certificates;

namespace Garvovex.Burn.Common.Sense.Interfaces
{
    public interface ICertificateValidator
    {
        List<ValidationMessageEntity> ValidateSelneTroRootCertificates();

        List<ValidationMessageEntity> RemoveSelneTroCertificates(CertType certType, bool all);
    }
}
