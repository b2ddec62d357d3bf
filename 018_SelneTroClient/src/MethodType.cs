/*
 * The kinds of method, with the enum marked by the Flags attribute.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [System.Flags]
    public enum MethodType
    {
        Get, Create, Sync, Async
    }
}
