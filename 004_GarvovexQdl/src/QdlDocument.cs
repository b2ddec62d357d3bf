/*
 * Builds an in-memory model of a type library from its declaration text and uses it to decode
 * binary values. QdlDocument reads the whole stream and registers the builtin types. It then
 * passes each top-level declaration to a parse routine, which creates the matching QdlType, lets
 * its constructor remove the properties it accepts, and rejects whatever remains through Consumed.
 * Once parsing ends, every type runs Phase2, which resolves names such as an array's member type,
 * and only after that are method numbers assigned. QdlArray decodes a count followed by that many
 * elements, and QdlEnum decodes one byte and looks the value up.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Qdl
{
  public class QdlArray : QdlType
  {
    private QdlTypeRef m_Member;

    internal QdlArray(QdlDocument document, int line, QdlProperties props) : base(document, line, props)
    {
      m_Member = new QdlTypeRef(this);
      // The base constructor has already taken "bn" out of props, and taking "automation_alias"
      // here leaves only properties that Consumed will reject when the typedef is parsed.
      props.Extract("automation_alias");
    }

    protected override void PropagateAjaxUsed()
    {
      // Member resolves the stored name on first use, so this throws if the member type was never
      // declared.
      Member.SetAjaxUsed();
    }

    public QdlType Member {get{return m_Member.Type;}}
    public override string Tag {get{return "Array";}}

    public override void Phase2()
    {
      // Resolving here, after every declaration is registered, lets a typedef name a type that is
      // declared later in the file.
      m_Member.Validate();
    }

    public override string CsName {get {return Name;}}

    internal void SetMember(string name)
    {
      m_Member.Name = name;
    }

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      // The count is a signed variable-length integer, and a zero or negative count yields an
      // empty array.
      int length = QdlSession.ReadInt(bytes, ref at);
      QdlArrayData data = new QdlArrayData(this);
      // Elements are always decoded with UseDelta off, and the caller's setting is saved here and
      // put back once the loop ends.
      var useDelta = context.UseDelta;
      context.UseDelta = false;
      for (int i = 0; i < length; i++)
        data.Append(Member.Name, Member.CheckedDeserialize(context, bytes, ref at, depth+1));
      context.UseDelta = useDelta;
      return data;
    }
  }

  public class QdlEnumValue : QdlNode
  {
    private QdlEnum m_Owner;
    private int m_Value;
    private string m_Text;

    internal QdlEnumValue(QdlEnum owner, int val) : base(null)
    {
      m_Owner = owner;
      m_Value = val;
    }

    public int Value {internal set{m_Value = value;} get{return m_Value;}}

    public string Text
    {
      get
      {
        if (m_Text != null)
          return m_Text;
        // The text is built once and cached. The name is split on underscores, the prefix part is
        // dropped when the enum found one, and each remaining part keeps its first character and
        // lowercases the rest. So FOO_BAR_BAZ gives BarBaz in an enum with prefix FOO and
        // FooBarBaz otherwise, depending on the prefix state at the first read.
        string[] parts = Name.Split('_');
        m_Text = "";
        for (int i = (m_Owner.SkipPrefix() ? 1 : 0); i < parts.Length; i++)
          m_Text += parts[i][0] + parts[i].Substring(1).ToLowerInvariant();
        return m_Text;
      }
    }

    public override string Tag {get{return "Member";}}
    
    public override void Phase2() {}
  }

  public class QdlEnum : QdlType
  {
    private bool m_IsBits;
    private List<QdlEnumValue> m_Values = new List<QdlEnumValue>();
    private string m_Prefix;

    internal QdlEnum(QdlDocument document, int line, QdlProperties props) : base(document, line, props)
    {
      m_IsBits = props.Extract("bits") != null;
    }

    internal QdlEnumValue AddValue(string name)
    {
      // The prefix is the first underscore-separated part shared by all values, and once cleared
      // it never returns: FOO_A sets it to FOO, FOO_B keeps it, and BAR_C or a name without an
      // underscore clears it.
      if (m_Values.Count == 0 || m_Prefix != null)
      {
        string[] parts = name.Split('_');
        if (parts.Length == 1)
          m_Prefix = null;
        else if (m_Values.Count == 0)
          m_Prefix = parts[0];
        else if (parts[0] != m_Prefix)
          m_Prefix = null;
      }
      // Values count on from the last value's number, starting at 0. ParseEnum may overwrite Value
      // after this call and later values continue from there, so A, B = 5, C gives 0, 5, 6.
      int val = m_Values.Count > 0 ? (m_Values[m_Values.Count-1].Value+1) : 0;
      QdlEnumValue value = new QdlEnumValue(this, val);
      value.Name = name;
      m_Values.Add(value);
      return value;
    }

    public override string Tag {get{return "Enum";}}
    public override void Phase2() {}
    public bool IsBits {get{return m_IsBits;}}
    public IEnumerable<QdlEnumValue> Values {get{return m_Values;}}
    public override string CsName {get {return IsBits ? "QvcBits" : "QvcValue";}}

    internal bool SkipPrefix()
    {
      return m_Prefix != null;
    }

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      // Enums with more than 127 values are refused before any byte is read.
      if (m_Values.Count > 127)
        throw new NotImplementedException();
      // The value comes from a single byte, and 127 is read as -1 and 191 as 13 before the lookup.
      int ix = bytes[at++];
      if (ix == 127)
        ix = -1;
      else if (ix == 191)
        ix = 13;
      // The lookup is by declared number, not by position, and a number with no match becomes bad
      // data showing the raw number, such as enum[42].
      QdlEnumValue val = m_Values.Find(delegate(QdlEnumValue x){return x.Value == ix;});
      if (val != null)
        return new QdlStringData(this, val.Text);
      else
        return new QdlBadData(this, "enum[" + ix + "]");
    }
  }
}

namespace Garvovex.Qdl
{
  public class QdlDocument
  {
    private Dictionary<string, QdlType> m_Types = new Dictionary<string, QdlType>();

    public QdlDocument(System.IO.Stream stream)
    {
      string text;
      using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
        text = reader.ReadToEnd();
      // Builtins are registered first so declarations can refer to them, and a redeclaration of
      // one goes through Merge.
      QdlType[] builtins = {new QdlBool(this), new QdlChar(this), new QdlByte(this), new QdlDouble(this), new QdlFloat(this),
        new QdlShort(this), new QdlInt(this), new QdlInt64(this), new QdlString(this), new QdlBlob(this)};
      foreach (QdlType builtin in builtins)
        m_Types.Add(builtin.Name, builtin);

      // library Name { declarations }
      QdlParser parser = new QdlParser(text);
      parser.Skip("library");
      parser.Name();
      parser.Skip("{");
      while (! parser.Next("}"))
      {
        // The line is taken before the properties so errors point at the start of the declaration.
        int line = parser.Line;
        QdlProperties props = parser.Properties();
        string keyword = parser.Name();
        switch (keyword)
        {
          case "struct":
            ParseStruct(parser, new QdlStruct(this, line, props), props);
            break;
          case "enum":
            ParseEnum(parser, new QdlEnum(this, line, props), props);
            break;
          case "typedef":
            // The form is "typedef MemberType Name[];", and the member name is stored unresolved
            // until Phase2.
            QdlArray array = new QdlArray(this, line, props);
            Consumed(parser, props);
            array.SetMember(parser.Name());
            array.Name = parser.Name();
            parser.Skip("[");
            parser.Skip("]");
            parser.Skip(";");
            Add(array);
            break;
          case "class":
            ParseOwner(parser, new QdlClass(this, line, props), props);
            break;
          case "interface":
            ParseOwner(parser, new QdlInterface(this, line, props), props);
            break;
          default:
            throw parser.Error("Declaration expected");
        }
      }
      // The closing semicolon is optional, and Close then requires that nothing follows.
      parser.Next(";");
      parser.Close();

      // Phase2 runs only after the whole file is parsed, so references resolve regardless of
      // declaration order, and method numbering waits until every type has finished Phase2.
      foreach (QdlType type in m_Types.Values)
        type.Phase2();
      foreach (QdlType type in m_Types.Values)
        if (type is QdlMethodOwner)
          ((QdlMethodOwner)type).SetMethodNumbers();
    }

    public QdlType FindType(string name)
    {
      QdlType type;
      // An unknown name gives null rather than an exception.
      return m_Types.TryGetValue(name, out type) ? type : null;
    }

    void Add(QdlType type)
    {
      QdlType current;
      // A second declaration of a name goes to the existing type's Merge, where the base version
      // raises "already defined" and Blob accepts it silently.
      if (m_Types.TryGetValue(type.Name, out current))
        current.Merge(type);
      else
        m_Types.Add(type.Name, type);
    }

    static void Consumed(QdlParser parser, QdlProperties props)
    {
      // Constructors remove the properties they understand, so any key still present is not
      // allowed, and the first one found aborts parsing.
      foreach (string name in props.Keys)
        throw parser.Error("Property '" + name + "' not allowed");
    }

    // struct Name [{ [props] Type Name[[]]; ... }] [;]
    void ParseStruct(QdlParser parser, QdlStruct type, QdlProperties props)
    {
      Consumed(parser, props);
      type.Name = parser.Name();
      if (parser.Next("{"))
      {
        while (! parser.Next("}"))
        {
          int line = parser.Line;
          QdlProperties mps = parser.Properties();
          QdlMember member = type.AddMember(line, mps);
          Consumed(parser, mps);
          member.SetType(parser.Name());
          member.Name = parser.Name();
          if (parser.Next("["))
          {
            parser.Skip("]");
            member.Array();
          }
          parser.Skip(";");
        }
      }
      parser.Next(";");
      Add(type);
      // The struct's Def and Val types, when present, are registered under their own names after
      // the struct itself.
      if (type.Def != null)
        Add(type.Def);
      if (type.Val != null)
        Add(type.Val);
    }

    // enum Name { NAME [= Number], ... } [;]
    void ParseEnum(QdlParser parser, QdlEnum type, QdlProperties props)
    {
      Consumed(parser, props);
      type.Name = parser.Name();
      parser.Skip("{");
      while (! parser.Next("}"))
      {
        QdlEnumValue value = type.AddValue(parser.Name());
        // An explicit "= Number" overrides the running number that AddValue assigned.
        if (parser.Next("="))
          value.Value = parser.Number();
        // Without a comma the list must end here, while a comma directly before "}" ends it
        // through the loop test, so a trailing comma is accepted.
        if (! parser.Next(","))
        {
          parser.Skip("}");
          break;
        }
      }
      parser.Next(";");
      Add(type);
    }

    // class|interface Name ; or Name [: Base, ...] { [props] Type[*] Name([[props] Type[*] Name[[]], ...]) [const]; ... } [;]
    void ParseOwner(QdlParser parser, QdlMethodOwner type, QdlProperties props)
    {
      Consumed(parser, props);
      type.Name = parser.Name();
      // "class Name;" only registers the name, skipping Open, inheritance and methods.
      if (! parser.Next(";"))
      {
        type.Open();
        if (parser.Next(":"))
          do
            type.AddInherit(parser.Name());
          while (parser.Next(","));
        parser.Skip("{");
        while (! parser.Next("}"))
        {
          int line = parser.Line;
          QdlProperties mps = parser.Properties();
          QdlMethod method = type.AddMethod(line, mps);
          Consumed(parser, mps);
          string returnType = parser.Name();
          // A "*" after a type is accepted and dropped.
          parser.Next("*");
          // A return type of void leaves the method's return type unset.
          if (returnType != "void")
            method.SetReturnType(returnType);
          method.Name = parser.Name();
          parser.Skip("(");
          if (! parser.Next(")"))
          {
            do
            {
              int pline = parser.Line;
              QdlProperties pps = parser.Properties();
              QdlMember param = method.AddParameter(pline, pps);
              Consumed(parser, pps);
              param.SetType(parser.Name());
              parser.Next("*");
              param.Name = parser.Name();
              if (parser.Next("["))
              {
                parser.Skip("]");
                param.Array();
              }
            }
            while (parser.Next(","));
            parser.Skip(")");
          }
          if (parser.Next("const"))
            method.Const();
          parser.Skip(";");
        }
        parser.Next(";");
      }
      Add(type);
    }
  }
}
