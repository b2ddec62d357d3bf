using Garvovex.Printing.Sense.Core.Util;

namespace Garvovex.Printing.Sense.Connection
{
    /// <summary>
    /// An object in a SelneTro app
    /// </summary>
    class BaseObject : IConnectionObject
    {
        private readonly Connection _connection;

        /// <summary>
        /// Runs LibsManager.Initialize before any connection object is first used.
        /// </summary>
        static BaseObject()
        {
            LibsManager.Initialize();
        }

        /// <summary>
        /// Initializes a BaseObject with its connection
        /// </summary>
        protected BaseObject(Connection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Returns the connection
        /// </summary>
        public Connection Connection => _connection;
    }
}
