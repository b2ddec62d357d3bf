/*
 * Holds string constants that name resource kinds: repository or broker.
 */
namespace Garvovex.Printing.Sense.Mashup.ResourceProxy
{
  static class ResourceType
  {
    internal const string Repository = "repository";
    internal const string Broker = "broker";
  }
}
