/*
 * Default equals Unknown, which is 0, and QSPL takes 4, after QvServer.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ProductEnum
    {
        Unknown,
        Server,
        Desktop,
        QvServer,
        Default = Unknown,
        Sense = Server,
        SenseDesktop = Desktop,
        QSPL = 4
    }
}
