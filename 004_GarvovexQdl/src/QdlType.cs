/*
 * Defines the base of every declared type and the builtin scalar types, including how each decodes
 * itself from a byte array. Callers go through CheckedDeserialize, which limits nesting depth and
 * turns any exception into bad data while setting the cursor to -1. The first failure therefore
 * stops all further decoding of the same buffer without throwing. Builtins have a fixed name and
 * no source line, and read variable-length integers through QdlSession, big-endian floating point
 * through QdlReverseStream, and length-prefixed strings and blobs.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Garvovex.Qdl
{
  public abstract class QdlType : QdlNode, IComparable<QdlType>
  {
    private QdlDocument m_Document;
    private int m_Line;
    private bool m_IsAjaxRoot;
    private bool m_IsAjaxUsed;
    private QdlKind m_Kind;

    internal QdlType(QdlDocument document, int line, QdlProperties props) : base(props)
    {
      m_Document = document;
      m_Line = line;
    }

    public QdlDocument Document {get{return m_Document;}}
    private static readonly List<QdlMember> NoMembers = new List<QdlMember>();
    public virtual IEnumerable<QdlMember> Members {get {return NoMembers;}}
    public abstract string CsName {get;}
    public QdlKind Kind {get{return m_Kind;} set {m_Kind = value;}}
    public int Line {get{return m_Line;}}
    public bool IsAjaxUsed {get {return m_IsAjaxUsed;}}
    public bool IsAjaxRoot {get {return m_IsAjaxRoot;}}

    protected void SetAjaxRoot()
    {
      m_IsAjaxRoot = true;
    }

    virtual protected void PropagateAjaxUsed()
    {}

    /// <summary>
    /// The flag is set before propagating, so a cycle of types that use each other stops at the
    /// first type already marked.
    /// </summary>
    internal void SetAjaxUsed()
    {
      if (m_IsAjaxUsed)
        return;
      m_IsAjaxUsed = true;
      PropagateAjaxUsed();
    }

    public QdlData CheckedDeserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      // -1 is the failure mark left by an earlier call, and everything read after it decodes to
      // Nothing.
      if (at == -1)
        return QdlData.Nothing;
      // Nesting beyond MaxDepth gives Nothing but leaves at unchanged.
      if (depth > context.MaxDepth)
        return QdlData.Nothing;
      try
      {
        return Deserialize(context, bytes, ref at, depth);
      }
      catch (Exception e)
      {
        at = -1;
        return new QdlBadData(this, e.Message);
      }
    }

    abstract internal QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth);

    internal virtual void Merge(QdlType type)
    {
      throw Error("'" + Name + "' already defined");
    }

    internal Exception Error(string text)
    {
      throw new Exception(text + " at " + Line);
    }

    /// <summary>
    /// Sorts by Tag first and then by Name.
    /// </summary>
    public int CompareTo(QdlType other)
    {
      int value = Tag.CompareTo(other.Tag);
      if (value != 0)
        return value;
      return Name.CompareTo(other.Name);
    }

    public QdlMember GetMember(string name)
    {
      // A linear search that returns null when no member has that name.
      foreach (QdlMember member in Members)
        if (member.Name == name)
          return member;
      return null;
    }
  }

  public abstract class QdlBuiltin : QdlType
  {
    internal QdlBuiltin(QdlDocument document, string name) : base(document, 0, null)
    {
      Name = name;
    }

    public override string Tag {get{return "Builtin";}}
    public override void Phase2() {}
    public override string CsName {get {return "QvcValue";}}
  }

  public class QdlBool : QdlBuiltin
  {
    internal QdlBool(QdlDocument document) : base(document, "bool") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      byte b = bytes[at++];
      switch (b)
      {
        case 0x00:
          return new QdlBoolData(this, false);
        case 0x01:
          return new QdlBoolData(this, true);
        default:
          return new QdlBadData(this, "bool[" + b + "]");
      }
    }
  }

  public class QdlChar : QdlBuiltin
  {
    internal QdlChar(QdlDocument document) : base(document, "char") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      // The byte is read as signed, so 0xFF becomes the text -1.
      sbyte b = (sbyte)bytes[at++];
      return new QdlStringData(this, b.ToString());
    }
  }

  public class QdlByte : QdlBuiltin
  {
    internal QdlByte(QdlDocument document) : base(document, "byte") { }

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      byte b = bytes[at++];
      return new QdlIntData(this, b);
    }
  }

  /// <summary>
  /// Presents a slice of bytes last to first, so that BinaryReader, which reads little-endian,
  /// decodes values stored most significant byte first.
  /// </summary>
  public class QdlReverseStream : System.IO.Stream
  {
    public QdlReverseStream(byte[] bytes, int first, int count)
    {
      m_Bytes = bytes;
      m_First = first;
      m_Count = count;
    }

    public override bool CanRead {get {return true;}}
    public override bool CanSeek {get {return true;}}
    public override bool CanWrite {get {return false;}}

    public override void Flush()
    {
      throw new NotImplementedException();
    }

    public override long Length {get {return m_Count;}}

    public override long Position
    {
      get{throw new NotImplementedException();}
      set{throw new NotImplementedException();}
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
      // Only a single read of the whole slice at offset zero is supported.
      if (offset != 0 || count != m_Count)
        throw new NotImplementedException();
      for (int i = 0; i < count; i++)
        buffer[offset+i] = m_Bytes[m_First+m_Count-i-1];
      return count;
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
      throw new NotImplementedException();
    }

    public override void SetLength(long value)
    {
      throw new NotImplementedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
      throw new NotImplementedException();
    }

    private byte[] m_Bytes;
    private int m_Count;
    private int m_First;
  }

  public class QdlDouble : QdlBuiltin
  {
    internal QdlDouble(QdlDocument document) : base(document, "double") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      string dump = MakeHex(bytes, at, 8);
      System.IO.BinaryReader br = new System.IO.BinaryReader(new QdlReverseStream(bytes, at, 8));
      at += 8;
      double value = br.ReadDouble();
      // The two sentinels get NaN with the labels null and bad. Any other value is passed to
      // OADate.FromOADate, whose date text becomes the label, or no label is given when that call
      // throws.
      if (value == -1e+300)
        return new QdlFloatData(this, double.NaN, "null");
      if (value == 1e+300)
        return new QdlFloatData(this, double.NaN, "bad");
      try
      {
        DateTime date = OADate.FromOADate(value);
        return new QdlFloatData(this, value, date.ToString());
      }
      catch (Exception)
      {
        return new QdlFloatData(this, value, null);
      }
    }

    private string MakeHex(byte[] bytes, int at, int count)
    {
      string value = "";
      for (int i = 0; i < count; i++)
        value += bytes[at+i].ToString("X2");
      return value;
    }
  }

  public class QdlFloat : QdlBuiltin
  {
    internal QdlFloat(QdlDocument document) : base(document, "float") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      System.IO.BinaryReader br = new System.IO.BinaryReader(new QdlReverseStream(bytes, at, 4));
      at += 4;
      float value = br.ReadSingle();
      return new QdlFloatData(this, value, null);
    }
  }

  public class QdlShort : QdlBuiltin
  {
    internal QdlShort(QdlDocument document) : base(document, "short") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      return new QdlIntData(this, QdlSession.ReadShort(bytes, ref at));
    }
  }

  public class QdlInt : QdlBuiltin
  {
    internal QdlInt(QdlDocument document) : base(document, "int") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      return new QdlIntData(this, QdlSession.ReadInt(bytes, ref at));
    }
  }

  public class QdlInt64 : QdlBuiltin
  {
    internal QdlInt64(QdlDocument document) : base(document, "int64") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      return new QdlIntData(this, QdlSession.ReadLong(bytes, ref at));
    }
  }

  public class QdlString : QdlBuiltin
  {
    internal QdlString(QdlDocument document) : base(document, "String") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      // The string is a signed length followed by that many UTF-8 bytes.
      int length = QdlSession.ReadInt(bytes, ref at);
      string value = Encoding.UTF8.GetString(bytes, at, length);
      at += length;
      return new QdlStringData(this, value);
    }
  }

  public class QdlBlob : QdlBuiltin
  {
    internal QdlBlob(QdlDocument document) : base(document, "Blob") {}

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      int length = QdlSession.ReadInt(bytes, ref at);
      // The length is checked against the bytes left before copying, so a corrupt count becomes an
      // error that CheckedDeserialize turns into bad data.
      if (length < 0 || length > bytes.Length - at)
        throw new Exception("Blob length out of range: " + length);
      byte[] value = new byte[length];
      Array.Copy(bytes, at, value, 0, length);
      at += length;
      return new QdlBlobData(this, value);
    }

    /// <summary>
    /// Accepts a redeclaration of Blob without error, while every other builtin name rejects one
    /// through the base Merge.
    /// </summary>
    internal override void Merge(QdlType type)
    {}
  }
}
