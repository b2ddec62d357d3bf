/*
 * Contract returning a payload size as a 64-bit integer.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IBootstrapperAppDataHelper
    {
        long GetPayloadSize();
    }
}
