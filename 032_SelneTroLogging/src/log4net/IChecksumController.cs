/*
 * Brackets a checksum run: start calculating, then stop and get the resulting bytes.
 */
using SelneTro.Logging.log4net;

namespace SelneTro.Logging.log4net
{
    public interface IChecksumController
    {
        void StartCalculateChecksum();
        byte[] StopCalculateChecksum();
    }
}
