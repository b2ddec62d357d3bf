/*
 * Contract for sending one string of data to some destination.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDataClient
    {
        void SendData(string data);
    }
}
