using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SDK.Common.Windows.Select
{
    /// <summary>Parameters of a select dialog command: the connection and the dialog's script text.</summary>
    public class SelectDialogCommandParameters : IExecuteCommandParameters
    {
        public SelectDialogCommandParameters(IConnectionProperties properties, string selectScript)
        {
            Properties = properties;
            SelectScript = selectScript;
        }

        public IConnectionProperties Properties { get; private set; }
        public string SelectScript { get; set; }
    }
}
