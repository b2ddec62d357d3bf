/*
 * Progress results extended with a list of certificate deletion results; the constructor creates
 * the list empty, so it can be added to at once.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Common.Sense.Entities
{
    public class SenseProgressResults : ProgressResults
    {
        public List<DeleteCertificateResult> DeleteCertificateResult { get; set; }

        public SenseProgressResults()
        {
            DeleteCertificateResult = new List<DeleteCertificateResult>();
        }
    }
}
