/*
 * Keeps 32-bit ARGB pixels in a managed int array pinned with a GCHandle, so GDI+ bitmaps and
 * native memcpy/memcmp can work on its address. Blank hands out views over one shared,
 * process-wide white array that grows to the largest size requested and is never shrunk. Pixels
 * are stored row by row with a stride of width times four bytes, and the pin is released by
 * Dispose or the finalizer.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Garvovex.Printing.Sense.ImageUtils
{
    class BitmapBuffer
    {
        private static readonly object WhiteBufferLock = new object();
        private static int[] _whiteBuffer = null;

        private int _width = 0;
        private int _height = 0;
        private int _length = 0;
        private int[] _buffer = null;

        private GCHandle _bufferHandle;

        public static BitmapBuffer Blank(int width, int height)
        {
            // This is the pixel count. A zero or negative size skips the shared array and yields a
            // buffer with no pixels; for example 0x10 gives 0.
            int f = width * height;
            if (f <= 0)
            {
                return new BitmapBuffer(_whiteBuffer, width, height);
            }

            lock (WhiteBufferLock)
            {
                // The array grows only when a bigger image asks for it. A 100x50 request after a
                // 200x100 one reuses the 20000-entry array, and the new view uses its first 5000
                // entries.
                if (_whiteBuffer == null || _whiteBuffer.Length < f)
                {
                    Array.Resize(ref _whiteBuffer, f);
                    ImageHelper.MemSet(_whiteBuffer, Color.White.ToArgb());
                }
            }
            return new BitmapBuffer(_whiteBuffer, width, height);
        }

        /// <summary>
        /// Shares the caller's array instead of copying it, so the array must hold at least
        /// width*height ints.
        /// </summary>
        protected BitmapBuffer(int[] buffer, int width, int height)
        {
            _width = width;
            _height = height;
            _length = _width * _height;
            if (_length <= 0)
            {
                _buffer = null;
                return;
            }

            _buffer = buffer;
            // Pinning stops the array from moving, so Scan0 stays a valid native pointer for
            // GetBitmap and memcmp.
            _bufferHandle = GCHandle.Alloc(_buffer, GCHandleType.Pinned);
        }
        protected BitmapBuffer(Color color, int width, int height)
        {
            _width = width;
            _height = height;
            _length = _width * _height;
            if (_length <= 0)
            {
                _buffer = null;
                return;
            }

            _buffer = new int[_length];
            int fill = color.ToArgb();
            ImageHelper.MemSet(_buffer, fill);
            _bufferHandle = GCHandle.Alloc(_buffer, GCHandleType.Pinned);
        }

        protected BitmapBuffer(IntPtr buffer, int width, int height)
        {
            Replace(buffer, width, height);
        }

        /// <summary>
        /// The finalizer frees the pin if Dispose was never called. Dispose is protected, so
        /// otherwise only a subclass can release it early.
        /// </summary>
        ~BitmapBuffer()
        {
            Dispose();
        }

        public int Width => _width;
        public int Height => _height;
        public int PixelCount => _length;
        public int ByteCount => PixelCount * 4;
        public IntPtr Scan0 => _bufferHandle.AddrOfPinnedObject();

        protected void Dispose()
        {
            _buffer = null;
            if (_bufferHandle.IsAllocated)
            {
                _bufferHandle.Free();
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Copies width*height pixels from a native pointer. The array is resized and pinned again
        /// only when the dimensions change; otherwise the pixels are copied in place.
        /// </summary>
        protected void Replace(IntPtr buffer, int width, int height)
        {
            if (width != _width || height != _height)
            {
                if (_bufferHandle.IsAllocated)
                {
                    _bufferHandle.Free();
                }

                _width = width;
                _height = height;
                _length = _width * _height;
                if (_length <= 0)
                {
                    _buffer = null;
                    return;
                }

                Array.Resize(ref _buffer, _length);
                _bufferHandle = GCHandle.Alloc(_buffer, GCHandleType.Pinned);
            }

            // The byte count comes from the array length, so a 10x20 buffer holds 200 ints and 800
            // bytes are copied.
            ImageHelper.MemCpy(_bufferHandle.AddrOfPinnedObject(), buffer, System.Buffer.ByteLength(_buffer));
        }

        public Bitmap GetBitmap()
        {
            // The Bitmap wraps the pinned memory without copying it, so this buffer must stay
            // alive and pinned while the Bitmap is in use. ImageHelper calls GC.KeepAlive for this
            // reason.
            return new Bitmap(_width, _height, _width * 4, PixelFormat.Format32bppArgb, _bufferHandle.AddrOfPinnedObject());
        }
        public Color GetPixel(int x, int y)
        {
            // The index is row-major, so pixel (3,2) in a 10-wide buffer is entry 23.
            int i = y * _width + x;
            return Color.FromArgb(_buffer[i]);
        }
    }
}
