/*
 * Hands every request the same full contract resolver, built once from the injected type resolver.
 * The parsed request is accepted, but it does not change the result.
 */
using SelneTro.Common.Communication.REST.Server;

namespace SelneTro.Common.Serialization.ContractResolver
{
    /// <summary>
    ///     Component that is responsible for creating <see cref="Newtonsoft.Json.Serialization.IContractResolver"/> from <see cref="ParsedRequest"/>
    /// </summary>
    internal class DefaultContractResolverFactory : IContractResolverFactory
    {
        private readonly FullContractResolver _fullContractResolver;

        public DefaultContractResolverFactory(ITypeResolver typeResolver)
        {
            // The resolver is created once here, so each Create call reuses this instance.
            _fullContractResolver = new FullContractResolver(typeResolver);
        }

        /// <inheritdoc />
        public Newtonsoft.Json.Serialization.IContractResolver Create(ParsedRequest parsedRequest) => _fullContractResolver;
    }
}
