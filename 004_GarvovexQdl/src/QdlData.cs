using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Garvovex.Qdl
{
  /// <summary>
  /// A decoded value; dictionaries and arrays hold named entries, the others one value.
  /// </summary>
  public class QdlData
  {
    public class Entry
    {
      public Entry(string name, QdlData value)
      {
        Name = name;
        Value = value;
      }

      public string Name {get; private set;}
      public QdlData Value {get; private set;}
    }

    /// <summary>
    /// One shared instance with no type and no entries.
    /// </summary>
    public static readonly QdlData Nothing = new QdlData(null);
    /// <summary>
    /// Shared by every value that has no entries, so nothing may ever be added to it.
    /// </summary>
    private static readonly List<Entry> NoEntries = new List<Entry>();

    private QdlNode m_Type;
    /// <summary>
    /// Null for scalar values; dictionaries and arrays set a list of their own.
    /// </summary>
    internal List<Entry> m_Entries;

    internal QdlData(QdlNode type)
    {
      m_Type = type;
    }

    public QdlNode Type {get{return m_Type;}}
    public IEnumerable<Entry> Members {get{return m_Entries ?? NoEntries;}}
    public int Count {get{return m_Entries == null ? 0 : m_Entries.Count;}}
    public virtual byte[] Blob {get{return null;}}
    public virtual string Text {get{return null;}}

    public QdlData this[string name]
    {
      get
      {
        // Linear search with ordinal, case-sensitive names. The first entry with the name wins,
        // and a missing name gives null.
        foreach (Entry entry in Members)
          if (entry.Name == name)
            return entry.Value;
        return null;
      }
    }

    public QdlData this[int index]
    {
      // Scalar values have no list, so only dictionaries and arrays can be indexed by position; an
      // index out of range throws ArgumentOutOfRangeException.
      get {return m_Entries[index].Value;}
    }

    /// <summary>
    /// The value as JSON, or null when there is none; quoted gives it as a JSON string.
    /// </summary>
    public virtual string ToJson(bool quoted)
    {
      // The base gives null, so blobs, dictionaries and arrays have no JSON form here.
      return null;
    }

    /// <summary>
    /// The text as a quoted JSON string.
    /// </summary>
    public static string CleanString(string text)
    {
      // Null gives the JSON literal null, without quotes.
      if (text == null)
        return "null";
      StringBuilder sb = new StringBuilder("\"");
      foreach (char c in text)
      {
        switch (c)
        {
          case '"': sb.Append("\\\""); break;
          case '\\': sb.Append("\\\\"); break;
          case '\n': sb.Append("\\n"); break;
          case '\r': sb.Append("\\r"); break;
          case '\t': sb.Append("\\t"); break;
          default:
            if (c < ' ')
              sb.Append("\\u").Append(((int)c).ToString("x4"));
            else
              sb.Append(c);
            break;
        }
      }
      return sb.Append('"').ToString();
    }

    public static explicit operator string(QdlData data)
    {
      // A null QdlData gives null instead of throwing.
      return data == null ? null : data.Text;
    }
  }

  public class QdlStringData : QdlData
  {
    private string m_Value;

    internal QdlStringData(QdlNode type, string value) : base(type)
    {
      m_Value = value;
    }

    public override string Text {get{return m_Value;}}
    /// <summary>
    /// Always a quoted JSON string, whatever quoted says.
    /// </summary>
    public override string ToJson(bool quoted) {return CleanString(m_Value);}
  }

  public class QdlIntData : QdlData
  {
    private long m_Value;

    internal QdlIntData(QdlNode type, long value) : base(type)
    {
      m_Value = value;
    }

    public long Value {get{return m_Value;}}
    /// <summary>
    /// Invariant culture keeps the minus sign and digits plain ASCII, as JSON needs.
    /// </summary>
    public override string Text {get{return m_Value.ToString(CultureInfo.InvariantCulture);}}
    public override string ToJson(bool quoted) {return quoted ? CleanString(Text) : Text;}
  }

  public class QdlFloatData : QdlData
  {
    private double m_Value;
    private string m_Text;

    internal QdlFloatData(QdlNode type, double value, string text) : base(type)
    {
      m_Value = value;
      m_Text = text;
    }

    public double Value {get{return m_Value;}}
    /// <summary>
    /// The text read from the data is kept when there is one; otherwise the round-trip "R" form is
    /// used.
    /// </summary>
    public override string Text {get{return m_Text ?? m_Value.ToString("R", CultureInfo.InvariantCulture);}}

    public override string ToJson(bool quoted)
    {
      // JSON has no NaN or infinity, so both become null, quoted or not.
      if (double.IsNaN(m_Value) || double.IsInfinity(m_Value))
        return "null";
      // Always the "R" form and never m_Text, so the JSON can differ from Text: text "1.50" gives
      // 1.5.
      string text = m_Value.ToString("R", CultureInfo.InvariantCulture);
      return quoted ? CleanString(text) : text;
    }
  }

  public class QdlBoolData : QdlData
  {
    private bool m_Value;

    internal QdlBoolData(QdlNode type, bool value) : base(type)
    {
      m_Value = value;
    }

    public bool Value {get{return m_Value;}}
    /// <summary>
    /// Lower case, matching the JSON literals.
    /// </summary>
    public override string Text {get{return m_Value ? "true" : "false";}}
    public override string ToJson(bool quoted) {return quoted ? CleanString(Text) : Text;}
  }

  public class QdlBlobData : QdlData
  {
    private byte[] m_Value;

    internal QdlBlobData(QdlNode type, byte[] value) : base(type)
    {
      m_Value = value;
    }

    public override byte[] Blob {get{return m_Value;}}
  }

  /// <summary>
  /// A value that could not be decoded; the text tells what was found.
  /// </summary>
  public class QdlBadData : QdlData
  {
    private string m_Text;

    internal QdlBadData(QdlNode type, string text) : base(type)
    {
      m_Text = text;
    }

    public override string Text {get{return m_Text;}}
    /// <summary>
    /// Always quoted, whatever quoted says.
    /// </summary>
    public override string ToJson(bool quoted) {return CleanString(m_Text);}
  }

  public class QdlDictionaryData : QdlData
  {
    internal QdlDictionaryData(QdlNode type) : base(type)
    {
      m_Entries = new List<Entry>();
    }

    internal void Append(Entry entry)
    {
      m_Entries.Add(entry);
    }
  }

  public class QdlArrayData : QdlData
  {
    internal QdlArrayData(QdlNode type) : base(type)
    {
      m_Entries = new List<Entry>();
    }

    internal void Append(string name, QdlData value)
    {
      m_Entries.Add(new Entry(name, value));
    }
  }

  public class QdlCollatingSequenceData : QdlArrayData
  {
    /// <summary>
    /// The member is passed on as the array's type node.
    /// </summary>
    internal QdlCollatingSequenceData(QdlMember member) : base(member) {}
  }
}
