/*
 * Name of one resource, kept in a public static field that can be reassigned.
 */
namespace Garvovex.Burn.Common.Constants
{
    public class ResourceConstants
    {
        public static string ULA_RESOURCE = "ULA";
    }
}
