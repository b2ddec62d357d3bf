/*
 * Root of the server global parameters, grouping HTTP connection settings and communication
 * recording settings.
 */
namespace SelneTro.Common.Communication.Server
{
    public interface IServerGlobalParameters
    {
        IServerGlobalParametersHttpConnection HttpConnection { get; }

        IServerGlobalParametersRecordCommunication RecordCommunication { get; }
    }   
}
