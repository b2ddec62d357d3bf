/*
 * Autofac module that wires connection strings to content navigators. The caller's parameters
 * first resolve a ConnectionString. Its lower-cased Navigator value then picks a named
 * IContentNavigator registration, which receives the connection string as a typed parameter. The
 * generic factory picks a per-navigator factory keyed by the same name, or falls back to a general
 * delegate. Factories and navigators must therefore be keyed by lowercase names to be found.
 */
using Autofac;
using Autofac.Core;
using Autofac.Features.Indexed;
using System;
using System.Linq;
using System.Reflection;
using Autofac.Core.Registration;

namespace Garvovex.Printing
{
    public partial class GarvovexPrintingModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Resolving the helper needs a string connectionString parameter, and its constructor
            // throws on null.
            builder.RegisterType<ConnectionStringStringHelper>();

            // Register connection strings
            builder.Register<ConnectionString>(CreateConnectionString);

            // ExternallyOwned below means the container does not dispose the navigators it
            // returns; the caller owns them.
            builder.Register((ctx, @params) =>
            {
                // Materialized once because the parameters are enumerated twice below.
                var parameters = @params.ToArray();
                var connectionString = ctx.Resolve<ConnectionString>(parameters);
                // Typed by the runtime type, so a navigator constructor can ask for its own
                // derived connection string class.
                var navigatorParameters = new Parameter[] { new TypedParameter(connectionString.GetType(), connectionString) };
                // The connection string parameter comes first in the union, ahead of the caller's
                // parameters.
                return ctx.ResolveNamed<IContentNavigator>(connectionString.Navigator, navigatorParameters.Union(parameters));
            }).ExternallyOwned();

            builder.Register((ctx, @params) =>
            {
                // Resolves the connection string with the same parameters, then returns whatever
                // its GetBuilder gives.
                var connectionString = ctx.Resolve<ConnectionString>(@params);
                return connectionString.GetBuilder();
            });

            // SingleInstance gives one shared factory and one shared timeout service per
            // container.
            builder.RegisterType<GenericContentNavigatorFactory>().As<IContentNavigatorFactory>().SingleInstance();
            builder.RegisterType<ContentTimeoutService>().As<IContentTimeoutService>().SingleInstance();
        }

        private static bool IsConnectionStringParameter(TypedParameter parameter)
        {
            // True for any typed parameter declared as ConnectionString or a subclass.
            return typeof(ConnectionString).IsAssignableFrom(parameter.Type);
        }

        private static object GetTypedParameterValue(TypedParameter parameter)
        {
            return parameter.Value;
        }

        private static object GetNamedParameterValue(NamedParameter parameter)
        {
            return parameter.Value;
        }

        private class ConnectionStringStringHelper
        {
            private readonly string _connectionString;
            private readonly IIndex<string, Func<string, ConnectionString>> _connectionStringFactories;

            public ConnectionStringStringHelper(IIndex<string, Func<string, ConnectionString>> connectionStringFactories, string connectionString)
            {
                if (connectionString == null)
                    throw new ArgumentNullException("connectionString");

                _connectionString = connectionString;
                _connectionStringFactories = connectionStringFactories;
            }

            public ConnectionString GetConnectionString()
            {
                var navigator = ConnectionString.GetNavigator(_connectionString);
                Func<string, ConnectionString> result;
                // Returns null rather than throwing when no factory is keyed by the navigator;
                // GetNavigator itself throws if the keyword is missing.
                return _connectionStringFactories.TryGetValue(navigator, out result) ? result(_connectionString) : null;
            }
        }

        private class GenericContentNavigatorFactory : IContentNavigatorFactory
        {
            private readonly IIndex<string, IContentNavigatorFactory> _contentNavigatorFactories;
            private readonly Func<string, IContentNavigator> _contentNavigatorFactory;

            public GenericContentNavigatorFactory(IIndex<string, IContentNavigatorFactory> contentNavigatorFactories,
                Func<string, IContentNavigator> contentNavigatorFactory)
            {
                _contentNavigatorFactories = contentNavigatorFactories;
                _contentNavigatorFactory = contentNavigatorFactory;
            }

            public IContentNavigator Get(string connectionString)
            {
                var navigator = ConnectionString.GetNavigator(connectionString);
                IContentNavigatorFactory navigatorFactory;
                // Example: Navigator=Sql lowers to sql; a factory keyed sql handles it, and
                // otherwise the fallback delegate builds a navigator from the raw string.
                return _contentNavigatorFactories.TryGetValue(navigator, out navigatorFactory) ? navigatorFactory.Get(connectionString) : _contentNavigatorFactory.Invoke(connectionString);
            }
        }
    }
}
