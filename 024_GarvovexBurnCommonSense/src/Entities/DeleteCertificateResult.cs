/*
 * A serializable record of one certificate deletion: its outcome, certificate type, subject,
 * thumbprint, error message and user name.
 */
using System;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using SelneTro.Communication.Security.Certificates;

namespace Garvovex.Burn.Common.Sense.Entities
{
    [Serializable]
    public class DeleteCertificateResult : IResult
    {
        /// <summary>
        /// All strings start out empty rather than null. CertificateDeleter never sets UserName, so
        /// it stays empty in the results it builds.
        /// </summary>
        public DeleteCertificateResult()
        {
            Subject = string.Empty;
            Thumbprint = string.Empty;
            ErrorMessage = string.Empty;
            UserName = string.Empty;
        }

        public ResultEnum Result { get; set; }
        public CertType CertType { get; set; }
        public string Subject { get; set; }
        public string Thumbprint { get; set; }
        public string ErrorMessage { get; set; }
        public string UserName { get; set; }
    }
}
