/*
 * Connection objects that can give a single-view URL and its component parts.
 */
using System;

namespace Garvovex.Printing.Sense.Connection
{
    interface IImageUrlObject : IConnectionObject
    {
        Uri GetSingleViewUrl();
        void GetUrlComponents(out Type objectType, out string appId, out string identity, out string objId);
    }
}
