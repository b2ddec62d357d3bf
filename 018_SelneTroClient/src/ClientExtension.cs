/*
 * Builds a five-character string by casting five values from a shared Random to char and joining
 * them.
 */
using System;
using System.Linq;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public static class ClientExtension
    {
        private static readonly Random Rnd = new Random();

        /// <summary>
        /// Get Client Id
        /// </summary>
        public static string GetCid()
        {
            return String.Join("",
                Enumerable.Range(0, 5)
                    .Select(i => (char)(Rnd.Next(65, 90))));
        }
    }
}
