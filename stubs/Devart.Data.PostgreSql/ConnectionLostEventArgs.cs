// Stand-in for Devart's provider (not served): the arguments of PgSqlConnection.ConnectionLost.
using System;

namespace Devart.Common
{
    public delegate void ConnectionLostEventHandler(object sender, ConnectionLostEventArgs e);

    public class ConnectionLostEventArgs : EventArgs
    {
        public ConnectionLostEventArgs(int attemptNumber)
        {
            AttemptNumber = attemptNumber;
            RetryMode = RetryMode.Raise;
        }

        /// <summary>1 for the first attempt to carry on after the connection was lost.</summary>
        public int AttemptNumber { get; }

        /// <summary>Set by the handler: Reexecute reopens the connection and runs the operation again.</summary>
        public RetryMode RetryMode { get; set; }
    }
}
