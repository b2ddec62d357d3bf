/*
 * Holds a default request timeout of ten minutes, expressed in milliseconds (600000).
 */
using System;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public static class IntegratedConsts
    {
        public static readonly int DefaultRequestTimeoutMs = (int)TimeSpan.FromMinutes(10).TotalMilliseconds;
    }
}
