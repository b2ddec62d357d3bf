/*
 * Pairs an application path with a session token; the token is "/" followed by the given token, or
 * by the path when no token is given, so path "abc" alone gives token "/abc".
 */
using System;

namespace SelneTro.JsonRpc
{
    public class Session : ISession
    {
        private static ISession _default;

        /// <summary>
        /// Built lazily on first read and then reused by every caller.
        /// </summary>
        public static ISession Default => _default ?? (_default = new Session());

        /// <summary>
        /// Each read builds a new session with a GUID token, so two reads never share a token.
        /// </summary>
        public static ISession Random => new Session(null, Guid.NewGuid().ToString());

        protected internal Session(string path = null, string token = null)
        {
            ApplicationPath = path ?? string.Empty;
            SessionToken = '/' + (token ?? ApplicationPath);
        }

        public string ApplicationPath { get; set; }
        public string SessionToken { get; set; }
    }
}
