using Autofac;
using Autofac.Core;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Printing
{
    public partial class GarvovexPrintingModule
    {
        /// <summary>
        /// A connection string passed in as a typed parameter is used as is. Otherwise the first
        /// string parameter (typed, as from a Func&lt;string, ...&gt;, or named) is parsed by the
        /// factory registered for its navigator.
        /// </summary>
        private static ConnectionString CreateConnectionString(IComponentContext context, IEnumerable<Parameter> parameters)
        {
            var list = parameters.ToList();
            var value = list.OfType<TypedParameter>().Where(IsConnectionStringParameter).Select(GetTypedParameterValue)
                .Concat(list.OfType<TypedParameter>().Where(p => p.Type == typeof(string)).Select(GetTypedParameterValue))
                .Concat(list.OfType<NamedParameter>().Select(GetNamedParameterValue))
                .FirstOrDefault(v => v is ConnectionString || v is string);

            var connectionString = value as ConnectionString;
            if (connectionString != null)
                return connectionString;

            return context.Resolve<ConnectionStringStringHelper>(new TypedParameter(typeof(string), value)).GetConnectionString();
        }
    }
}
