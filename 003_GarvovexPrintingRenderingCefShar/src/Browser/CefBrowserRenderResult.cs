/*
 * Holds a typed render result alongside the image size it belongs to.
 */
using System.Drawing;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
  public class CefBrowserRenderResult<T>
  {
    public Size ImageSize;

    public T Result;
  }
}
