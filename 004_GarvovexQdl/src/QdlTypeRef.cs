/*
 * Resolves a type name against the owner's document on first use of Type or Validate and caches
 * the result. It raises the owner's error when the name is unknown or names the owner itself.
 */
using System;

namespace Garvovex.Qdl
{
  class QdlTypeRef
  {
    private QdlType m_Owner;
    private string m_Name;
    private QdlType m_Type;

    public QdlType Type
    {
      get
      {
        Validate();
        return m_Type;
      }
    }

    internal string Name {set{m_Name = value;}}
    public string CsName {get {return Type.CsName;}}

    internal void Validate()
    {
      if (m_Type != null)
        return;
      m_Type = m_Owner.Document.FindType(m_Name);
      if (m_Type == null)
        throw m_Owner.Error(m_Name + " not found");
      else if (m_Type == m_Owner)
        throw m_Owner.Error(m_Name + " is recursive");
    }

    internal QdlTypeRef(QdlType owner)
    {
      m_Owner = owner;
    }
  }
}
