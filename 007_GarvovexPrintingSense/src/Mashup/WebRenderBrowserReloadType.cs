/*
 * Values 0 to 3 mirror BrowserReloadType in the ReportingWebRenderer enumerations.
 */
namespace Garvovex.Printing.Sense.Mashup
{
  public enum WebRenderBrowserReloadType
  {
    NO_RELOAD = 0,
    LOAD = 1,
    RELOAD = 2,
    RELOAD_IGNORE_CACHE = 3
  }
}
