namespace Garvovex.Printing
{
    public partial class ConnectionString
    {
        protected ConnectionString(string connectionString) : this(connectionString, true)
        {
        }

        /// <summary>
        /// A builder over a copy of this connection string, so editing it leaves this one as is.
        /// </summary>
        public virtual Builder GetBuilder()
        {
            return new CopyBuilder(new ConnectionString(ToString(ConnectionStringFormat.Normal), false));
        }

        private sealed class CopyBuilder : Builder<ConnectionString>
        {
            public CopyBuilder(ConnectionString connectionString) : base(connectionString)
            {
            }

            protected override ConnectionString GetConnectionString(string connectionString)
            {
                return new ConnectionString(connectionString, false);
            }
        }
    }
}
