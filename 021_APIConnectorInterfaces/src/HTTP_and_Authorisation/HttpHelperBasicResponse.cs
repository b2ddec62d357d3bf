/*
 * Wraps a WebResponse so its body can be fetched as bytes or as decoded text without reading the
 * underlying stream twice. ReadBytes drains the response stream into a cached array on its first
 * call, and ReadString decodes that same array once and caches the result. Header lookups and
 * StatusCode read straight from the wrapped response. Callers own the wrapper and should dispose
 * it to release the response.
 */
using System;

using System.Collections.Generic;

using System.IO;

using System.Linq;

using System.Net;

using System.Text;



namespace APIConnectorInterfaces.HTTP_and_Authorisation
{



    /// <summary>

    /// Wrapper class for a WebResponse, to allow for the addition of a deferred string

    /// response value.  This could be expanded to also wrap any other recurring, cachable,

    /// values we normally pull out of a WebResponse.

    /// </summary>

    public class HttpHelperBasicResponse : IHttpHelperBasicResponse, IDisposable

    {

        public WebResponse Response { get; }



        /// <summary>
        /// Holds the first decoded body. _wasStringResponseRead, not a null check, marks it valid.
        /// </summary>
        private string _stringResponse;

        private bool _wasStringResponseRead;



        /// <summary>
        /// The whole body, filled once by ReadBytes. The response stream is consumed by that read,
        /// so later calls must reuse it.
        /// </summary>
        private byte[] _bytes;



        public CookieContainer CookieContainer { get; }



        /// <summary>

        /// Getter not guaranteed to succeed - throws if there is no response, or it is not a HttpWebResponse.

        /// </summary>

        public HttpStatusCode StatusCode

        {

            // Throws InvalidOperationException, not a default code, when the response is missing
            // or is not HTTP.
            get

            {

                if (Response == null)

                {

                    throw new InvalidOperationException("Response is null");

                }

                if (!(Response is HttpWebResponse))

                {

                    throw new InvalidOperationException("Response is not a HttpWebResponse");

                }



                return ((HttpWebResponse)Response).StatusCode;

            }

        }



        public HttpHelperBasicResponse(WebResponse response, CookieContainer cookies)

        {

            Response = response;

            CookieContainer = cookies;

        }



        public IEnumerable<KeyValuePair<string, string>> ResponseHeaders

        {

            get

            {

                if (Response.Headers != null)

                {

                    foreach (var key in Response.Headers.AllKeys)

                    {

                        yield return new KeyValuePair<string, string>(key, Response.Headers[key]);

                    }

                }

            }

        }



        public string ResponseHeader(string key)

        {

            // The match ignores case. If nothing matches, FirstOrDefault yields a default pair
            // with a null key, so the next line tells a real hit from that empty result.
            var h = ResponseHeaders.FirstOrDefault(a => string.Compare(a.Key, key, StringComparison.OrdinalIgnoreCase) == 0);

            if (string.Compare(h.Key, key, StringComparison.OrdinalIgnoreCase) == 0) return h.Value;

            return null;

        }



        public string ReadString(string encoding = null)

        {
            // Later calls return the first decoded text even if they pass a different encoding.
            if (_wasStringResponseRead) return _stringResponse;



            // The order of choice is an explicit encoding argument, then the server's charset,
            // then UTF-8.
            var enc = Encoding.UTF8;

            if (encoding != null)

            {

                enc = Encoding.GetEncoding(encoding);

            }

            else if (Response is HttpWebResponse)

            {


                var characterset = ((HttpWebResponse)Response).CharacterSet;

                if (!string.IsNullOrEmpty(characterset))

                {

                    // A quoted charset such as "\"ISO-8859-1\"" becomes ISO-8859-1 before lookup.
                    // An unknown name makes GetEncoding throw.
                    characterset = characterset.Trim('"');

                    if (!characterset.EXT_AreSameLetters("utf-8", true)) enc = Encoding.GetEncoding(characterset);

                }

            }



            // Shares ReadBytes' cache, so calling ReadBytes before or after this still works.
            var bytes = this.ReadBytes();



            _stringResponse = enc.GetString(bytes);

            _wasStringResponseRead = true;

            return _stringResponse;

        }



        public byte[] ReadBytes()

        {

            if (_bytes == null)

            {

                using (var stream = Response.GetResponseStream())

                {

                    // Copies the stream in 16 KB chunks until Read returns 0, which handles bodies
                    // of unknown length.
                    var buffer = new byte[16 * 1024];

                    using (var ms = new MemoryStream())

                    {

                        int read;

                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)

                        {

                            ms.Write(buffer, 0, read);

                        }



                        _bytes = ms.ToArray();

                    }

                }

            }

            return _bytes;

        }



        public void Dispose()

        {

            // Disposes only the wrapped response. The cached bytes and string stay readable
            // afterwards.
            this.Response.Dispose(); // Will also do Response.Close();
        }

    }

}
