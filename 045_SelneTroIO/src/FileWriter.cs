using System;
using System.IO;

namespace SelneTro.IO
{
    /// <summary>
    /// A file opened for writing: writes go to its Stream, which it closes when disposed.
    /// </summary>
    public class FileWriter : IDisposable
    {
        public FileWriter(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; }

        public void Write(byte[] buffer, int offset, int count)
        {
            Stream.Write(buffer, offset, count);
        }

        public void Dispose()
        {
            Stream.Dispose();
        }
    }
}
