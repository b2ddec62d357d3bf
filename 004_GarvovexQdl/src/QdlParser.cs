/*
 * Tokenizes declaration text and supplies the checks QdlDocument builds its grammar from. The
 * parser always holds one lookahead token in m_Token and m_Type. Name, Number, Value and Next test
 * that token, consume it and call Parse to load the next one, while Skip and Error turn a mismatch
 * into an exception carrying the token and line. Properties reads a bracketed list into a
 * QdlProperties dictionary, whose Extract lets each declaration remove the entries it accepts, and
 * each QdlProperty field can be set only once.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Qdl
{
  class QdlParser
  {
    /// <summary>
    /// The order matters, because Parse treats every kind up to End as a state it may not read
    /// past.
    /// </summary>
    enum Type {Error, Closed, End, Sep, Oper, Name, Number, Float, Text};

    string m_Text;
    int m_At;
    int m_Line;
    string m_Token;
    Type m_Type;

    internal QdlParser(string text)
    {
      m_Text = text;
      m_At = 0;
      m_Line = 1;
      // Starting as Sep lets the first Parse call pass its end-of-input check.
      m_Type = Type.Sep;
      Parse();
    }

    public int Line
    {get{return m_Line;}}

    void Parse()
    {
      m_Token = "";
      // After the end of text, Close or any Error, a further read is refused.
      if (m_Type <= Type.End)
        throw Error("More text expected");
      bool comment = false;
      // Skips whitespace and "//" comments, which run to the end of the line, and counts line
      // breaks here so Line reports the line of the current token.
      while (m_At < m_Text.Length)
      {
        if (m_Text[m_At] == '\n')
        {
          m_Line++;
          m_At++;
          comment = false;
        }
        else if (comment || Char.IsWhiteSpace(m_Text, m_At))
          m_At++;
        else if (m_Text[m_At] == '/' && m_At+1 < m_Text.Length && m_Text[m_At+1] == '/')
        {
          comment = true;
          m_At += 2;
        }
        else
          break;
      }
      if (m_At >= m_Text.Length)
      {
        m_Type = Type.End;
        return;
      }
      m_Type = Type.Error;
      int origAt = m_At;
      if ("{}[]();:,".Contains(m_Text.Substring(m_At, 1)))
      {
        m_At++;
        m_Type = Type.Sep;
      }
      else if ("*=".Contains(m_Text.Substring(m_At, 1)))
      {
        m_At++;
        m_Type = Type.Oper;
      }
      else if (">".Contains(m_Text.Substring(m_At, 1)))
      {
        m_At++;
        if (m_At < m_Text.Length && m_Text[m_At] == '=')
          m_At++;
        m_Type = Type.Oper;
      }
      else if (".".Contains(m_Text.Substring(m_At, 1)))
      {
        m_At++;
        if (m_At < m_Text.Length && m_Text[m_At] == m_Text[m_At-1])
          m_At++;
        m_Type = Type.Oper;
      }
      else if (m_Text[m_At] == '"')
      {
        // Text tokens keep their quotes, and the first closing quote ends the string since there
        // is no escape.
        m_At++;
        m_Type = Type.Text;
        while (m_At < m_Text.Length && m_Text[m_At] != '"')
          m_At++;
        if (m_At >= m_Text.Length)
          throw Error("End of text expected");
        m_At++;
      }
      else if (Char.IsLetter(m_Text, m_At) || m_Text[m_At] == '_')
      {
        m_At++;
        m_Type = Type.Name;
        while (m_At < m_Text.Length && (Char.IsLetterOrDigit(m_Text, m_At) || m_Text[m_At] == '_'))
          m_At++;
      }
      else if (Char.IsDigit(m_Text, m_At) || m_Text[m_At] == '-')
      {
        m_At++;
        bool hex = false;
        if (m_At < m_Text.Length && m_Text[m_At-1] == '0' && m_Text[m_At] == 'x')
        {
          hex = true;
          m_At++;
        }
        m_Type = Type.Number;
        while (m_At < m_Text.Length 
          && (Char.IsDigit(m_Text, m_At) || (hex && "ABCDEF".Contains(m_Text.Substring(m_At, 1)))))
          m_At++;
        if (! hex)
        {
          // A "." counts only if a digit follows, which makes a Float, and otherwise it is given
          // back so "1..5" tokenizes as "1", "..", "5".
          if (m_At < m_Text.Length && m_Text[m_At] == '.')
          {
            m_At++;
            if (m_At < m_Text.Length && Char.IsDigit(m_Text, m_At))
            {
              m_Type = Type.Float;
              while (m_At < m_Text.Length && Char.IsDigit(m_Text, m_At))
                m_At++;
            }
            else
              m_At--;
          }
        }
        // A lone "-" with no digits is an operator.
        if (m_At-origAt == 1 && m_Text[origAt] == '-')
          m_Type = Type.Oper;
      }
      else
        m_At++;
      m_Token = m_Text.Substring(origAt, m_At-origAt);
      if (m_Type == Type.Error)
        throw Error("Unexpected character");
    }

    internal Exception Error(string text)
    {
      // Marks the parser as failed so no later call can read on, and callers throw the returned
      // exception.
      m_Type = Type.Error;
      return new Exception(text + " at '" + m_Token + "' on line " + m_Line);
    }

    internal void Skip(string token)
    {
      if (! Next(token))
        throw Error("'"+token+"' expected");
    }

    internal string Name()
    {
      if (m_Type != Type.Name)
        throw Error("Name expected");
      string value = m_Token;
      Parse();
      return value;
    }

    internal int Number()
    {
      if (m_Type != Type.Number)
        throw Error("LowNumber expected");
      int value = int.Parse(m_Token);
      Parse();
      return value;
    }

    internal string Value()
    {
      if (m_Type != Type.Name && m_Type != Type.Number && m_Type != Type.Float && m_Type != Type.Text)
        throw Error("Value expected");
      string value = m_Token;
      Parse();
      return value;
    }

    /// <summary>
    /// The match is on token text only, whatever its kind, which is how keywords such as "const"
    /// and the literal 0 in id(0) are matched.
    /// </summary>
    internal bool Next(string token)
    {
      if (m_Token != token)
        return false;
      Parse();
      return true;
    }

    internal void Close()
    {
      if (m_Type != Type.End)
        throw Error("End of file expected");
      m_Type = Type.Closed;
    }

    /// <summary>
    /// Reads an optional "[name(args), ...]" list. Each property name may appear once because a
    /// second dictionary Add throws, except "assign", whose repeats add names to the same entry.
    /// </summary>
    internal QdlProperties Properties()
    {
      QdlProperties value = new QdlProperties();
      if (Next("["))
      {
        do
        {
          string type = Name();
          QdlProperty prop = null;
          if (type == "assign" && value.ContainsKey(type))
            prop = value[type];
          else
          {
            prop = new QdlProperty(type);
            value.Add(type, prop);
          }
          // The arguments of range, theme, semantics, style and id are checked for shape but not
          // stored.
          switch (type)
          {
            case "automation_alias":
            case "also_implements":
            case "properties":
            case "when":
              Skip("(");
              prop.AddName(Name());
              Skip(")");
              break;
            case "assign":
            case "assignex":
            case "coclass":
            case "tour":
            case "walk":
            case "group":
              Skip("(");
              prop.AddName(Name());
              while (Next(","))
                prop.AddName(Name());
              Skip(")");
              break;
            case "bn":
              Skip("(");
              prop.LowNumber = Number();
              // "bn(5)" sets only the low number and leaves the high one at int.MaxValue,
              // "bn(3..7)" sets both, and a trailing ", local" is accepted and dropped.
              if (Next(".."))
                prop.HiNumber = Number();
              if (Next(","))
                Skip("local");
              Skip(")");
              break;
            case "range":
              Skip("(");
              // ">=" arrives as a single token, so the second test catches it after the first one
              // fails.
              if (Next(">") || Next(">="))
                Value();
              else
              {
                Value();
                if (Next(".."))
                  Value();
                else
                  while (Next(","))
                    Value();
              }
              Skip(")");
              break;
            case "role":
              Skip("(");
              do
              {
                string val = Name();
                Skip("=");
                if (val == "def")
                  prop.RoleDef = Name();
                else if (val == "val")
                  prop.RoleVal = Name();
                else
                  throw Error("Unknown role");
              }
              while (Next(","));
              Skip(")");
              break;
            case "theme":
              Skip("(");
              Name();
              Skip(",");
              Number();
              if (Next(","))
                Name();
              if (Next(","))
                Name();
              Skip(")");
              break;
            case "semantics":
              Skip("(");
              Name();
              Skip(")");
              break;
            case "style":
              Skip("(");
              Name();
              Skip(",");
              Name();
              Skip(")");
              break;
            case "aut":
            case "cc":
            case "jc":
            case "validate":
            case "prj":
              // A "-" after one of these flags sets Exclude.
              prop.Exclude = Next("-");
              break;
            case "id":
              Skip("(");
              Skip("0");
              Skip(")");
              break;
            case "notheme":
            case "ajax":
            case "bits":
            case "dpi":
            case "key":
            case "nochk":
            case  "persistent":
            case "readonly":
            case "writeonly":
            case "sort":
            case "static":
            case "volatile":
            case "in":
            case "out":
            case "optional":
            case "local":
            case "local_also":
            case "obsolete":
            case "propget":
            case "cacheable":
            case "modernize":
            case "sealed":
            case "raw_internal":
            case "noexport":
            case "admin":
              break;
            default:
              throw Error("Unknown property");
          }
        }
        while (Next(","));
        Skip("]");
      }
      return value;
    }

    internal void Skip()
    {
      Parse();
    }
  }

  class QdlProperties : Dictionary<string, QdlProperty>
  {
    public QdlProperty Extract(string name)
    {
      // The entry is removed as it is returned, so whatever is left afterwards is what a
      // declaration did not accept.
      if (! ContainsKey(name))
        return null;
      QdlProperty value = base[name];
      Remove(name);
      return value;
    }
  }

  class QdlProperty
  {
    private string m_Type;
    private List<string> m_Names;
    /// <summary>
    /// int.MinValue and int.MaxValue serve both as defaults and as the "not yet given" marks that
    /// the setters check.
    /// </summary>
    private int m_LowNumber = int.MinValue;
    private int m_HiNumber = int.MaxValue;
    private string m_RoleDef;
    private string m_RoleVal;
    /// <summary>
    /// -1 means unset, and 0 or 1 holds the flag once it is given.
    /// </summary>
    private int m_Exclude = -1;

    public QdlProperty(string type)
    {
      m_Type = type;
    }

    internal void AddName(string name)
    {
      // A name repeated within one property is rejected.
      if (m_Names == null)
        m_Names = new List<string>();
      else if (m_Names.Contains(name))
        throw new Exception("Property name already given");
      m_Names.Add(name);
    }

    internal int LowNumber
    {
      set
      {
        if (m_LowNumber != int.MinValue)
          throw new Exception("Property low-number already given");
        m_LowNumber = value;
      }
      get { return m_LowNumber; }
    }

    internal int HiNumber
    {
      set
      {
        if (m_HiNumber != int.MaxValue)
          throw new Exception("Property hi-number already given");
        m_HiNumber = value;
      }
      get { return m_HiNumber; }
    }

    internal string RoleDef
    {
      set
      {
        if (m_RoleDef != null)
          throw new Exception("Property name already given");
        m_RoleDef = value;
      }
      get { return m_RoleDef; }
    }

    internal string RoleVal
    {
      set
      {
        if (m_RoleVal != null)
          throw new Exception("Property name already given");
        m_RoleVal = value;
      }
      get { return m_RoleVal; }
    }

    internal bool Exclude
    {
      set
      {
        if (m_Exclude != -1)
          throw new Exception("Property name already given");
        m_Exclude = value ? 1 : 0;
      }
      get { return m_Exclude == 1; }
    }
  }
}
