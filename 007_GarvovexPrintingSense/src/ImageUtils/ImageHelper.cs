/*
 * Pixel helpers built on the native C runtime's memcmp and memcpy. The blank-image tests compare
 * an image byte for byte against a white buffer of the same size, and MemSet fills arrays through
 * repeated doubling copies. Bitmap comparison locks both images read-only and unlocks them in
 * finally blocks, the second image first.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System;

namespace Garvovex.Printing.Sense.ImageUtils
{
    static class ImageHelper
    {
        /// <summary>
        /// These imports load msvcrt.dll, so the helpers only run where that library can be loaded.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "memcmp", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int winmemcmp(IntPtr b1, IntPtr b2, int count);

        [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int winmemcpy(IntPtr dest, IntPtr src, int count);

        public static int MemCmp(IntPtr b1, IntPtr b2, int count)
        {
            return winmemcmp(b1, b2, count);
        }

        public static int MemCpy(IntPtr dest, IntPtr src, int count)
        {
            return winmemcpy(dest, src, count);
        }

        public static bool IsBlankImage(BitmapBuffer buffer)
        {
            // An image counts as blank only if every pixel is opaque white; any other pixel makes
            // the byte comparison fail.
            var blank = BitmapBuffer.Blank(buffer.Width, buffer.Height);
            var equal = AreBitmapsEqual(buffer, blank);
            // KeepAlive holds the blank buffer, and with it its pin, until memcmp has finished
            // reading through Scan0.
            GC.KeepAlive(blank);
            return equal;
        }

        public static bool IsBlankImage(Bitmap bmp)
        {
            var blankBuffer = BitmapBuffer.Blank(bmp.Width, bmp.Height);
            using (var blank = blankBuffer.GetBitmap())
            {
                var equal = AreBitmapsEqual(bmp, blank);
                GC.KeepAlive(blankBuffer);
                return equal;
            }
        }

        public static bool AreBitmapsEqual(BitmapBuffer buffer1, BitmapBuffer buffer2)
        {
            // Matching pixel count and width together imply matching height, so the raw bytes line
            // up row for row.
            if (buffer1.PixelCount != buffer2.PixelCount || buffer1.Width != buffer2.Width)
            {
                return false;
            }

            return MemCmp(buffer1.Scan0, buffer2.Scan0, buffer1.ByteCount) == 0;
        }

        public static bool AreBitmapsEqual(Bitmap bmp1, Bitmap bmp2)
        {
            if (bmp1.Size != bmp2.Size)
            {
                return false;
            }

            var data1 = bmp1.LockBits(new Rectangle(0, 0, bmp1.Width, bmp1.Height), ImageLockMode.ReadOnly, bmp1.PixelFormat);
            try
            {
                var data2 = bmp2.LockBits(new Rectangle(0, 0, bmp2.Width, bmp2.Height), ImageLockMode.ReadOnly, bmp2.PixelFormat);
                try
                {
                    // The byte count is the first image's stride times its height, so both images
                    // need the same pixel format and stride for a byte match to mean equal pixels.
                    return MemCmp(data1.Scan0, data2.Scan0, data1.Stride*data1.Height) == 0;
                }
                finally
                {
                    bmp2.UnlockBits(data2);
                }
            }
            finally
            {
                bmp1.UnlockBits(data1);
            }
        }

        // The idea is to exponentially increase the number of copies in memory. Balance
        // between "number of memcpy calls" vs "number of parallel execution opportunities",
        // and you have Math.Log(n) memcpy calls...
        public static void MemSet<T>(T[] array, T elem)
        {
            int n = array.Length;
            if(n == 0)
            {
                return;
            }

            array[0] = elem;
            int i;
            // Before each copy the first i entries are filled and i is at most n/2, so the copy
            // fits. For n=10, copies of 1, 2 and 4 fill 8 entries, the loop stops at i=8, and the
            // final copy fills the last 2.
            for (i = 1; i <= n / 2; i *= 2)
            {
                Array.Copy(array, 0, array, i, i);
            }
            Array.Copy(array, 0, array, i, n - i);
        }
    }
}
