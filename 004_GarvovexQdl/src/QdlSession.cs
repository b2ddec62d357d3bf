/*
 * Keeps per-session decoding state, made up of a map from object handles to classes, a build
 * number and a delta flag. It also supplies the static variable-length integer readers used by the
 * type deserializers, each of which moves at past the bytes it consumes.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Qdl
{
  public class QdlSession
  {
    private Dictionary<int, QdlClass> m_Handles = new Dictionary<int, QdlClass>();
    private int m_BuildNo;
    public bool Delta = true;

    public int BuildNo
    {set{m_BuildNo = value;} get{return m_BuildNo;}}

    public static QdlMethodOwner Locate(int interfaceNo)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// The high bits of the first byte give the length: 0 means one byte with 7 bits, 10 means two
    /// bytes with 14, 110 three with 21, 1110 four with 28, and anything else five. Later bytes go
    /// above the first byte's low bits, so 0x81 0x02 gives 1 + (2 &lt;&lt; 6) = 129.
    /// </summary>
    public static uint ReadUInt(byte[] bytes, ref int at)
    {
      byte b = bytes[at++];
      int result;
      if ((b & 0x80) == 0)
        result = b;
      else if ((b & 0x40) == 0)
      {
        result = b & 0x3F;
        b = bytes[at++];
        result += (b << 6);
      }
      else if ((b & 0x20) == 0)
      {
        result = b & 0x1F;
        b = bytes[at++];
        result += (b << 5);
        b = bytes[at++];
        result += (b << 13);
      }
      else if ((b & 0x10) == 0)
      {
        result = b & 0x0F;
        b = bytes[at++];
        result += (b << 4);
        b = bytes[at++];
        result += (b << 12);
        b = bytes[at++];
        result += (b << 20);
      }
      else
      {
        result = b & 0x07;
        b = bytes[at++];
        result += (b << 3);
        b = bytes[at++];
        result += (b << 11);
        b = bytes[at++];
        result += (b << 19);
        b = bytes[at++];
        result += (b << 27);
      }
      return (uint)result;
   }

    public static int ReadInt(byte[] bytes, ref int at)
    {
      // The decoded long is truncated to 32 bits.
      return (int)ReadLong(bytes, ref at);
    }

    public static short ReadShort(byte[] bytes, ref int at)
    {
      return (short)ReadLong(bytes, ref at);
    }

    /// <summary>
    /// Uses the same length prefixes as ReadUInt plus a six-byte form, and treats the top payload
    /// bit as the sign. So 0x7F gives 127 - 128 = -1, and 0xBF 0xFF gives 16383 - 16384 = -1. The
    /// six-byte form, with prefix 11111, carries 42 bits and is not sign-adjusted.
    /// </summary>
    public static long ReadLong(byte[] bytes, ref int at)
    {
      byte b = bytes[at++];
      long result;
      if ((b & 0x80) == 0)
      {
        result = b;
        if ((result & 0x40) != 0)
          result -= 128;
      }
      else if ((b & 0x40) == 0)
      {
        result = b & 0x3F;
        b = bytes[at++];
        result += (b << 6);
        if ((result & 0x2000) != 0)
          result -= 16384;
      }
      else if ((b & 0x20) == 0)
      {
        result = b & 0x1F;
        b = bytes[at++];
        result += (b << 5);
        b = bytes[at++];
        result += (b << 13);
        if ((result & 0x100000) != 0)
          result -= 2097152;
      }
      else if ((b & 0x10) == 0)
      {
        result = b & 0x0F;
        b = bytes[at++];
        result += (b << 4);
        b = bytes[at++];
        result += (b << 12);
        b = bytes[at++];
        result += (b << 20);
        if ((result & 0x8000000) != 0)
          result -= 268435456;
      }
      else if ((b & 0x08) == 0)
      {
        result = b & 0x07;
        b = bytes[at++];
        result += (b << 3);
        b = bytes[at++];
        result += (b << 11);
        b = bytes[at++];
        result += (b << 19);
        b = bytes[at++];
        result += ((long)b << 27);
        if ((result & 0x400000000) != 0)
          result -= 34359738368;
      }
      else
      {
        result = b & 0x03;
        b = bytes[at++];
        result += (b << 2);
        b = bytes[at++];
        result += (b << 10);
        b = bytes[at++];
        result += (b << 18);
        b = bytes[at++];
        result += ((long)b << 26);
        b = bytes[at++];
        result += ((long)b << 34);
      }
      return result;
    }

    internal void AddHandle(int handle, int interfaceNo)
    {
      // A handle without a class must itself be NoClass. Otherwise the handle is stored on first
      // sight, and any later registration must name a class with the same InterfaceNo.
      if (interfaceNo == QdlClass.NoClass)
      {
        if (handle != QdlClass.NoClass)
          throw new Exception("Conflict in class: " + interfaceNo);
      }
      else
      {
        QdlClass type = Locate(interfaceNo) as QdlClass;
        if (type == null)
          throw new Exception("Unknown class: " + interfaceNo);
        QdlClass current;
        if (! m_Handles.TryGetValue(handle, out current))
          m_Handles.Add(handle, type);
        else if (type.InterfaceNo != current.InterfaceNo)
          throw new Exception("Conflict in class: " + interfaceNo);
      }
    }

    internal string HandleAsText(int handle)
    {
      QdlClass klass;
      // An unknown handle is shown as Missing[n] instead of throwing.
      if (! m_Handles.TryGetValue(handle, out klass))
        return "Missing["+handle+"]";
      return klass.Name + "[" + handle + "]";
    }
  }
}
