/*
 * Says where a routed resource comes from; Unknown is the default zero value.
 */
namespace Garvovex.Printing.Sense.Routing
{
  public enum PrintingRoutingResourceOrigin
  {
    Unknown,
    FileSystem,
    GrpcTarget
  }
}
