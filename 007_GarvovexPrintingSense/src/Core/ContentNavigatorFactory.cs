using System;

namespace Garvovex.Printing.Sense.Core
{
    /// <summary>
    /// 027's navigator factory over the function that resolves a connection string to its navigator.
    /// </summary>
    internal class ContentNavigatorFactory : IContentNavigatorFactory
    {
        private readonly Func<string, IContentNavigator> _factory;

        public ContentNavigatorFactory(Func<string, IContentNavigator> factory)
        {
            _factory = factory;
        }

        public IContentNavigator Get(string connectionString) => _factory(connectionString);
    }
}
