/*
 * Holds a service account name and its password as a SecureString.
 */
using System.Security;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IServiceUserProperties
    {
        string ServiceUser { get; set; }
        SecureString UserPassword { get; set; }
    }
}
