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
      props.Extract("automation_alias");
    }

    protected override void PropagateAjaxUsed()
    {
      Member.SetAjaxUsed();
    }

    public QdlType Member {get{return m_Member.Type;}}
    public override string Tag {get{return "Array";}}

    public override void Phase2()
    {
      m_Member.Validate();
    }

    public override string CsName {get {return Name;}}

    internal void SetMember(string name)
    {
      m_Member.Name = name;
    }

    internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
    {
      int length = QdlSession.ReadInt(bytes, ref at);
      QdlArrayData data = new QdlArrayData(this);
      context.UseDelta = false;
      for (int i = 0; i < length; i++)
        data.Append(Member.Name, Member.CheckedDeserialize(context, bytes, ref at, depth+1));
      context.UseDelta = true;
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
      if (m_Values.Count > 127)
        throw new NotImplementedException();
      int ix = bytes[at++];
      if (ix == 127)
        ix = -1;
      else if (ix == 191)
        ix = 13;
      QdlEnumValue val = m_Values.Find(delegate(QdlEnumValue x){return x.Value == ix;});
      if (val != null)
        return new QdlStringData(this, val.Text);
      else
        return new QdlBadData(this, "enum[" + ix + "]");
    }
  }
}
