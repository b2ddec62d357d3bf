/*
 * The string methods validate an address, a range, or listen addresses and return messages. The
 * two bool methods check IPv4 and IPv6 format.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IIpAddressValidator
    {
        string ValidateAgainstInvalidIp(string ip);
        string ValidateAgainstInvalidIpRange(string ipRange);
        string ValidateAgainstInvalidListenAddresses(string listenAddresses);
        bool   Ipv6FormatIsValid(string ipAddress);
        bool   Ipv4FormatIsValid(string ipAddress);
    }
}
