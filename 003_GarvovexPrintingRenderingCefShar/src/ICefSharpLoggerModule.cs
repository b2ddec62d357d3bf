using Autofac;
using Autofac.Builder;

namespace Garvovex.Printing.Rendering.CefSharp
{
    /// <summary>
    /// Registration interface so that the CefSharpLoggerModule can be registered with the Garvovex.Printing library while
    /// there are no direct dependency between the projects. This is done by the Garvovex.Printing project exposing the
    /// registration interface and the concrete implementation is registered by the main executable. I.e. here Common.Report. 
    /// Since Common.Report and Common.Report.Remoting references both the concrete implementation will be loaded by both 
    /// the Garvovex.Printing.Rendering during CEF initialization and by the Common.Report when rendering rest requests.
    /// </summary>
    public interface ICefSharpLoggerModule
    {
        IRegistrationBuilder<ICefSharpLoggerFactory, ConcreteReflectionActivatorData, SingleRegistrationStyle>
            CreateILoggerFactory(ContainerBuilder builder);
    }
}
