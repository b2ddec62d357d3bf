/*
 * Lists the two web renderer kinds a caller can choose between.
 */
namespace Garvovex.Printing.Sense.Mashup
{
    public enum WebRendererType
    {
        CefSharp, CefGrpc
    }
}
