/*
 * Delegate type for a callback that receives a byte array.
 */
using SelneTro.Logging.log4net.Util;

namespace SelneTro.Logging.log4net.Util
{
    public delegate void BytesWritten(byte[] value);
}
