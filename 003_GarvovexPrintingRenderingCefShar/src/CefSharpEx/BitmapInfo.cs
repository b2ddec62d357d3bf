/*
 * Plain holder for a raw pixel buffer pointer with its dimensions and byte counts.
 */
using System;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    public class BitmapInfo
    {
        public IntPtr Buffer;
        public int Width;
        public int Height;
        public int BytesPerPixel;
        public int NumberOfBytes;
    }
}
