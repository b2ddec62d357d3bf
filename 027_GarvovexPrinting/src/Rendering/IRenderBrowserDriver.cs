namespace Garvovex.Printing.Rendering
{
    /// <summary>
    /// This interface represents a Driver which may be plugged to Printing Service facilities.
    /// </summary>
    public interface IRenderBrowserDriver
    {
        /// <summary>
        /// This method allows the driver to configure browser defaults, such as the maximum number of renderers.
        /// </summary>
        void ConfigureBrowser(IRenderBrowser browser);

        /// <summary>
        /// This method initializes the resources of a page.
        /// </summary>
        void InitializePageResources(IRenderBrowserResourceContext page);

        /// <summary>
        /// This method initializes the rendering of a page.
        /// </summary>
        void InitializePageRendering(IRenderBrowserRenderContext page);
    }

}
