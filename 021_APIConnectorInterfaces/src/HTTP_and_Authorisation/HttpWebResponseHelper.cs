/*
 * Turns a body of the form key=value&key=value into a dictionary, reading it either from an
 * HttpWebResponse stream or from a string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;


namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    public static class HttpWebResponseHelper
    {
        public static Dictionary<string, string> ParseResponse(HttpWebResponse response)
        {
            string responseText;

            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                responseText = reader.ReadToEnd();
                return ParseResponse(responseText);
            }
        }

        public static Dictionary<string, string> ParseResponse(string response)
        {
            var tokens = new Dictionary<string, string>();

            var split = response.Split('&');
            foreach (var part in split)
            {
                // We need the whole part after the first = because app secret
                // can have = in it.

                string[] subsplit = part.Split(new[] { '=' }, 2);

                // Splitting at the first = keeps any later = in the value: a=b=c&d=e gives a → b=c
                // and d → e. Each part needs an =, a repeated key throws, and values are not
                // URL-decoded.
                tokens.Add(subsplit[0], subsplit[1]);
            }

            return tokens;
        }
    }
}
