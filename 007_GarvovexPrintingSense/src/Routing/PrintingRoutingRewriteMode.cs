/*
 * Lists routing rewrite modes; Unknown, listed first, is the default zero value.
 */
namespace Garvovex.Printing.Sense.Routing
{
  public enum PrintingRoutingRewriteMode
  {
    Unknown,
    EXCLUDE_BEFORE_INCLUDE_MATCH,
    EXCLUDE_BEFORE_EXCLUDE_MATCH
  }
}
