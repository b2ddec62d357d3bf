/*
 * Supplies localized text for Sense Desktop setup by giving the base handler two retrievers, one
 * over the passed resource manager and one over the SenseDesktopStrings resources.
 */
using System.Resources;
using System.Threading;
using Garvovex.Burn.App.Common;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Localization.Sense;

namespace Garvovex.Burn.App.Sense.Desktop
{
  public class SenseDesktopResourceHandler : ResourceHandler
  {
    public SenseDesktopResourceHandler(IBootstrapperApp bootstrapperApp, ResourceManager baseResourceManager)
      : base(bootstrapperApp, new ResourceRetriever(baseResourceManager), new StreamHelper(), 
                              new ResourceRetriever(SenseDesktopStrings.ResourceManager))
    {
      // The culture is copied only once, at construction.
      SenseDesktopStrings.Culture = Thread.CurrentThread.CurrentCulture;
    }
  }
}
