/*
 * Decides from a parsed request whether its method may be served.
 */
namespace SelneTro.Common.Communication.REST.Server
{
       public interface IMethodLimiter
       {
              bool IsMethodAvailable(ParsedRequest request);
       }
}
