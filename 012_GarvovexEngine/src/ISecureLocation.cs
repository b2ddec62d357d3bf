/*
 * Lets implementers expose a client security configuration that callers can both read and replace.
 */
using SelneTro.Communication.Communication.Security;

namespace Garvovex.Engine
{
  internal interface ISecureLocation
  {
    ClientSecurityConfiguration Security { get; set; }
  }
}
