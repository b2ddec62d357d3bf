using System;

namespace SelneTro.Net.Dns
{
    /// <summary>
    /// Asks DNS servers for records, in the Begin/End asynchronous pattern.
    /// </summary>
    public interface IDnsClient
    {
        IAsyncResult BeginResolve(string name, RecordType recordType, AsyncCallback callback, object state);
        IDnsMessage EndResolve(IAsyncResult asyncResult);
        string GetComputerName();
    }
}
