/*
 * Lists the schemes a printing routing target can use; gRPC is the only one.
 */
namespace Garvovex.Printing.Sense.Routing.Configuration
{
  public enum PrintingRoutingTargetScheme
  {
    Grpc
  }
}
