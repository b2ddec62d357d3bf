// Stand-in for CefSharp (not served here; a renderer is not rebuilt): the enums and structs that
// Garvovex.Printing.Rendering.CefSharp names.
namespace CefSharp
{
    /// <summary>
    /// This CefErrorCode has only None; CefSharp's enum has many error codes.
    /// </summary>
    public enum CefState { Default, Enabled, Disabled }
    public enum LogSeverity { Default, Verbose, Info, Warning, Error, Fatal, Disable }
    public enum PaintElementType { View, Popup }
    public enum CefReturnValue { Cancel, Continue, ContinueAsync }
    public enum CefErrorCode { None }
    public enum CefTerminationStatus { AbnormalTermination, ProcessWasKilled, ProcessCrashed }
    public enum WindowOpenDisposition { Unknown }
    public enum UrlRequestStatus { Unknown, Success, IoPending, Canceled, Failed }
}

namespace CefSharp.Enums
{
    public enum CursorType { Pointer }
    public enum DragOperationsMask { None }
    public enum TextInputMode { Default }
}

namespace CefSharp.Structs
{
    public struct Rect
    {
        public Rect(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
        public int X { get; }
        public int Y { get; }
        public int Width { get; }
        public int Height { get; }
    }

    public struct ScreenInfo
    {
        public float DeviceScaleFactor { get; set; }
    }

    public struct Range { }
    public struct CursorInfo { }
}
