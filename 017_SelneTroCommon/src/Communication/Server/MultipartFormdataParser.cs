using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// Splits a multipart/form-data body at its boundary (from the Content-Type header) into its
    /// parts, each with its headers and content.
    /// </summary>
    public class MultipartFormdataParser : IMultipartFormdataParser
    {
        public IFormdataContainer GetFormdataContainer(IHttpListenerRequestWrapper httpRequest)
        {
            // The content type must carry a boundary parameter, or First throws.
            var boundaryParameter = httpRequest.ContentType.Split(';').Select(parameter => parameter.Trim())
                .First(parameter => parameter.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase));
            // Quotes are stripped and "--" is prefixed, so boundary="abc" gives --abc, the
            // delimiter as it stands in the body.
            var boundary = "--" + boundaryParameter.Substring("boundary=".Length).Trim('"');

            var body = new MemoryStream();
            // The whole body is read into memory before it is split.
            httpRequest.InputStream.CopyTo(body);
            return new FormdataContainer(Split(body.ToArray(), Encoding.ASCII.GetBytes(boundary)).Select(part => new FormdataPart(boundary, part)).ToList());
        }

        /// <summary>The bytes between one boundary line and the next; the closing "--" ends it.</summary>
        private static IEnumerable<byte[]> Split(byte[] body, byte[] boundary)
        {
            // Bytes before the first delimiter are skipped. A body without any delimiter yields no
            // parts.
            var start = IndexOf(body, boundary, 0);
            while (start >= 0)
            {
                start += boundary.Length;
                // The boundary followed by "--" is the closing delimiter, and anything after it is
                // ignored.
                if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
                {
                    yield break;
                }
                // With a 6-byte boundary at 0 and the next at 20, the part is bytes 8 to 17,
                // dropping the CRLFs at 6–7 and 18–19.
                var next = IndexOf(body, boundary, start);
                // A last part with no delimiter after it is dropped.
                if (next < 0)
                {
                    yield break;
                }
                // The CRLF after the boundary and the one before the next boundary are not content.
                yield return body.Skip(start + 2).Take(next - start - 4).ToArray();
                start = next;
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            // Gives the first match at or after from, or -1. A pattern longer than the data never
            // matches.
            for (var i = from; i <= data.Length - pattern.Length; i++)
            {
                // The loop bound keeps i + j inside data.
                if (!pattern.Where((b, j) => data[i + j] != b).Any())
                {
                    return i;
                }
            }
            return -1;
        }

        private sealed class FormdataContainer : IFormdataContainer
        {
            public FormdataContainer(IEnumerable<IFormdataPart> parts)
            {
                FormdataParts = parts;
            }

            public IEnumerable<IFormdataPart> FormdataParts { get; }

            /// <summary>
            /// Nothing to release, because the parts hold only byte arrays.
            /// </summary>
            public void Dispose()
            {
            }
        }

        private sealed class FormdataPart : IFormdataPart
        {
            private readonly byte[] _content;

            public FormdataPart(string boundary, byte[] part)
            {
                Boundary = boundary;
                // -1 when no blank line ends the headers, and then no headers are read.
                var headerEnd = IndexOf(part, Encoding.ASCII.GetBytes("\r\n\r\n"), 0);
                // Headers are decoded as UTF-8. A header name given twice, in any case, makes
                // ToDictionary throw.
                var headers = Encoding.UTF8.GetString(part, 0, Math.Max(headerEnd, 0)).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.Split(new[] { ':' }, 2))
                    .ToDictionary(header => header[0].Trim(), header => header.Length > 1 ? header[1].Trim() : string.Empty, StringComparer.OrdinalIgnoreCase);
                // Content starts after the blank line: +4 skips the CRLF CRLF.
                _content = part.Skip(headerEnd + 4).ToArray();

                headers.TryGetValue("Content-Type", out var contentType);
                headers.TryGetValue("Content-Transfer-Encoding", out var transferEncoding);
                headers.TryGetValue("Content-Disposition", out var disposition);
                ContentType = contentType;
                ContentTransferEncoding = transferEncoding;
                var dispositionParts = (disposition ?? string.Empty).Split(';').Select(item => item.Trim()).ToList();
                // Split always gives at least one item, so [0] exists. Without a
                // Content-Disposition header the type is empty.
                ContentDispositionType = dispositionParts[0];
                // Name and Filename stay null when absent.
                Name = DispositionValue(dispositionParts, "name");
                Filename = DispositionValue(dispositionParts, "filename");
            }

            public string Boundary { get; }
            public string ContentDispositionType { get; }
            public string Name { get; }
            public string Filename { get; }
            public string ContentType { get; }
            public string ContentTransferEncoding { get; }

            /// <summary>
            /// A read-only stream over the part's bytes, starting at 0 on every call.
            /// </summary>
            public Stream GetContentStream() => new MemoryStream(_content, false);

            private static string DispositionValue(IEnumerable<string> parts, string name)
            {
                // Items are compared from their start, so "filename=" never matches "name=". The
                // first match wins and quotes are stripped: filename="a.txt" gives a.txt.
                return parts.Where(part => part.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase))
                    .Select(part => part.Substring(name.Length + 1).Trim('"')).FirstOrDefault();
            }
        }
    }
}
