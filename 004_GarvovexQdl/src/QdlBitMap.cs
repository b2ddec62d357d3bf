using System;

namespace Garvovex.Qdl
{
  /// <summary>
  /// Which members a delta struct holds: a byte count, then the bits, lowest bit first.
  /// </summary>
  class QdlBitMap
  {
    private byte[] m_Bits;
    private int m_Next;

    internal QdlBitMap(byte[] bytes, ref int at)
    {
      int count = (int)QdlSession.ReadUInt(bytes, ref at);
      if (count < 0 || count > bytes.Length - at)
        throw new Exception("Bad bitmap size: " + count);
      m_Bits = new byte[count];
      Array.Copy(bytes, at, m_Bits, 0, count);
      at += count;
    }

    internal bool Includes()
    {
      int bit = m_Next++;
      return bit / 8 < m_Bits.Length && (m_Bits[bit / 8] & (1 << (bit % 8))) != 0;
    }
  }
}
