using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    /// <summary>
    /// Our version of  an RFC3986 encoder.  FOR QUERY PARAMETERS ONLY!!
    /// </summary>
    /// <remarks>
    ///Some characters are identified as "reserved" inside a URI and these are  REMOVED by Uri.EscapeDataString on the grounds that
    ///  "the reserved characters are escaped if the original URI string contains them as unreserved characters."
    ///  , although obviously the actual characters concerned ARE reserved, see the rfc for details of reserved
    /// chars.We want to be able to pass reserved and certain other chars through but NOT anything that's illegal at the very least because the Uri constructor throws
    ///  an exception for some these including * !
    /// </remarks>
    public class RFC3986EncoderForQueryParameters
    {
        private readonly RFC3986Encoder rfc3986 = new RFC3986Encoder();
        /// <summary>
        /// Characters whose percent-escapes are turned back into the literal character when the
        /// fully encoded form would not pass through Uri unchanged.
        /// </summary>
        public static readonly string[] CHARS = {
            "(",
            ")",
            ":",
            "*"
        };

        /// <summary>
        /// Each character is escaped with Uri.EscapeDataString to get the sequence to replace, so
        /// the match follows that method's output, which may differ between framework versions.
        /// </summary>
        public static string RemoveCertainEncodings (string res)
        {
            foreach(var c in CHARS)
            {
                res = res.Replace(Uri.EscapeDataString(c), c);
            }

            return res;
        }

        /// <summary>
        /// Checks whether the Uri class keeps the encoded query exactly as given; any rewriting,
        /// unescaping or normalisation makes this false.
        /// </summary>
        public bool WouldEncodeFullyInUrl(string input)
        {
            string encoded = rfc3986.Encode(input);

            var proposedAbsUri = "http://www.test.com/default.json?q=" + encoded;

            // The fixed base only gives a well-formed absolute URI; if the encoded text cannot be
            // parsed, the Uri constructor throws rather than returning false.
            var uri = new Uri(proposedAbsUri);

            return (uri.AbsoluteUri == proposedAbsUri); //the 'normal/standard' returns the encoded string,therefore another one is fully compatible
        }

        /// <summary>
        /// Only encode and replace when the Url contains non-latin chars as the Uri class wont support a fully escaped latin url either.
        /// </summary>
        /// <remarks>
        /// Need to encode (replace with % sequences) when sending in the url but also - for parsing with Uri (internal strategy of the app for managing urls)
        /// we need to replace & signs ourselves.
        /// </remarks>
        public string EncodeIfNonLatin(string value)
        {
            string res;

            // Encoding happens before the check so the same encoded text is either returned as is
            // or cut down.
            string rfcEncoded = rfc3986.Encode(value); //do the 'superset' encoding first - many chars are over-encoded with this

            if (WouldEncodeFullyInUrl(value))
            {   //if the Uri class would have encoded it the same, then use this
                res = rfcEncoded; //encoded superset for unicode chars
            }
            else    //otherwise use our custom too-little-encoding version
            {
                // Falls back to leaving the characters in CHARS unescaped, for example a colon in
                // the value stays a colon instead of its escape sequence.
                res = RemoveCertainEncodings(rfcEncoded);
            }

            return res;
        }
    }
}
