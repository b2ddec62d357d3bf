/*
 * Percent-encodes a string via Uri.EscapeDataString for OAuth1 signing and headers.
 */
using System;


namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    public class RFC3986Encoder
    {
        public string Encode(string value)
        {
            return Uri.EscapeDataString(value);
        }
    }
}
