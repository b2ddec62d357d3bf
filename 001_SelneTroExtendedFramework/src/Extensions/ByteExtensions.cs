using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;

namespace SelneTro.ExtendedFramework.Extensions
{
    /// <summary>
    /// Byte array extensions
    /// </summary>
    public static class ByteExtensions
    {
        /// <summary>
        /// Perform a decompression on a passed byte array
        /// </summary>
        /// <param name="compressedData">Byte array representing compressed data</param>
        /// <returns>Byte array representing raw data</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "DeflateStream is created with the option to leave compressedStream open, so it's disposed only once.")]
        public static byte[] Decompress(this byte[] compressedData)
        {
            using (var compressedStream = new MemoryStream(compressedData))
            using (var resultingStream = new MemoryStream())
            {
                // leaveOpen is true so that disposing the DeflateStream does not close
                // compressedStream as well. The data must be raw deflate without a zlib or gzip
                // header. Invalid data throws InvalidDataException.
                using (var zipStream =
                    new DeflateStream(compressedStream, CompressionMode.Decompress, true))
                {
                    // The DeflateStream is disposed before ToArray is called, so all decompressed
                    // output has been written by then.
                    zipStream.CopyTo(resultingStream);
                }

                return resultingStream.ToArray();
            }
        }
    }
}
