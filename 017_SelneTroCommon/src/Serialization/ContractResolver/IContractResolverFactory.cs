/*
 * Builds a Json.NET IContractResolver for a given ParsedRequest, so each request can get its own
 * contract resolution.
 */
namespace SelneTro.Common.Serialization.ContractResolver
{
    using SelneTro.Common.Communication.REST.Server;
    using Newtonsoft.Json.Serialization;

    public interface IContractResolverFactory
    {
        IContractResolver Create(ParsedRequest parsedRequest);
    }
}
