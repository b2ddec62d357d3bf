/*
 * Contract holding an enabled flag and an endpoint URI, both settable.
 */
using System;

namespace SelneTro.Common.InfoCollection
{
    public interface IInfoCollectorSettings
    {
        bool IsEnabled { get; set; }
        Uri Endpoint { get; set; }
    }
}
