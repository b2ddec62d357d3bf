/*
 * Certificate kinds with explicit values 0 to 10, which stay fixed even if the members are
 * reordered.
 */
namespace SelneTro.Communication.Security.Certificates
{
    public enum CertType
    {
        Service = 0,
        Client = 1,
        Root = 2,
        ServiceCluster = 3,
        Old = 4,
        Illegal = 5,
        Legacy = 6,
        Personal = 7,
        Proxy = 8,
        Sense = 9,
        Central = 10
    }
}
