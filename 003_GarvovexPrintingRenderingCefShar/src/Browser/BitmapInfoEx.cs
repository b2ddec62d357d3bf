/*
 * Exposes a raw 32-bit pixel buffer described by a BitmapInfo as a page frame without copying it.
 * Pixels are read through an unmanaged memory view over that memory, and a GDI+ Bitmap sharing the
 * same memory is created on first request and cached. The buffer wrapper never frees the memory,
 * so the BitmapInfo's buffer must stay valid while this object and any returned Bitmap are in use.
 * Dispose releases the view and the cached Bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Garvovex.Printing.Rendering.CefSharp.CefSharpEx;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
#pragma warning disable 420
    class BitmapInfoEx : IRenderBrowserPageFrame, IDisposable
    {
        private class BitmapInfoBuffer : SafeBuffer
        {
            public BitmapInfoBuffer(IntPtr handle, int size)
                : base(true)
            {
                SetHandle(handle);
                Initialize((ulong)size);
            }

            /// <summary>
            /// Returns true without freeing anything, so disposing the buffer leaves the memory
            /// with its owner.
            /// </summary>
            protected override bool ReleaseHandle()
            {
                return true;
            }
        }

        private readonly BitmapInfo _bitmapInfo;

        private BitmapInfoBuffer _handle;
        private UnmanagedMemoryAccessor _view;
        private readonly Func<int, int, int> _indexToOffset;
        /// <summary>
        /// Warning 420 is silenced above because this volatile field is passed by reference to
        /// Interlocked.CompareExchange.
        /// </summary>
        private volatile Bitmap _bmp;

        public BitmapInfoEx(BitmapInfo bitmapInfo) 
        {

            _bitmapInfo = bitmapInfo;
            // Capacity is Width*Height*BytesPerPixel, so 100x50 at 4 bytes gives 20000 bytes, and
            // rows are taken to have no padding.
            _handle = new BitmapInfoBuffer(bitmapInfo.Buffer, bitmapInfo.Width * bitmapInfo.Height * bitmapInfo.BytesPerPixel);
            _view = new UnmanagedMemoryAccessor(_handle, 0, (long)_handle.ByteLength);
            var pixelBytes = bitmapInfo.BytesPerPixel;
            var rowBytes = bitmapInfo.Width * pixelBytes;
            // Row-major offset: at width 100 and 4 bytes per pixel, pixel (2,3) is at 2*4 + 3*400
            // = 1208.
            _indexToOffset = (x, y) => (x * pixelBytes) + (y * rowBytes);

        }

        ~BitmapInfoEx()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            _handle.Dispose();
            _view.Dispose();
            var bmp = _bmp;
            if (bmp != null)
            {
                _bmp = null;
                bmp.Dispose();
            }
        }

        Bitmap IRenderBrowserPageFrame.GetBitmap()
        {
            var loaded = _bmp;
            if (loaded != null) return loaded;

            var created = new Bitmap(
                _bitmapInfo.Width, _bitmapInfo.Height, _bitmapInfo.Width * _bitmapInfo.BytesPerPixel,
                PixelFormat.Format32bppPArgb, _bitmapInfo.Buffer);

            // If two threads build a Bitmap at once, only the first one stored is kept and the
            // other thread disposes its own, so every caller gets the same instance.
            var existing = Interlocked.CompareExchange(ref _bmp, created, null);
            if (existing != null)
            {
                created.Dispose();
                return existing;
            }

            return created;
        }

        int IRenderBrowserPageFrame.Width => _bitmapInfo.Width;
        int IRenderBrowserPageFrame.Height => _bitmapInfo.Height;

        Color IRenderBrowserPageFrame.this[int x, int y]
        {
            get
            {
                var offset = _indexToOffset(x, y);
                // Reads the pixel's four bytes as one int for Color.FromArgb, and coordinates
                // outside the frame give an offset past the view's capacity, so the read throws.
                return Color.FromArgb(_view.ReadInt32(offset));
            }
        }

    }
}
