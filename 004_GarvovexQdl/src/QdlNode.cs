/*
 * Base for every parsed declaration, holding its name, which the parser sets after construction,
 * and a build-number range from an optional "bn" property that defaults to the whole int range
 * when the property is absent.
 */
using System.Collections.Generic;

namespace Garvovex.Qdl
{
  public abstract class QdlNode
  {
    string m_Name;
    int m_FirstBuildNo = int.MinValue;
    int m_LastBuildNo = int.MaxValue;

    internal QdlNode(QdlProperties props)
    {
      if (props != null)
      {
        QdlProperty prop = props.Extract("bn");
        if (prop != null)
        {
          m_FirstBuildNo = prop.LowNumber;
          m_LastBuildNo = prop.HiNumber;
        }
      }
    }

    private static readonly List<QdlNode> NoChildren = new List<QdlNode>();

    abstract public string Tag {get;}
    public string Name {get{return m_Name;} internal set{m_Name = value;}}
    public int FirstBuildNo {get{return m_FirstBuildNo;}}
    public int LastBuildNo {get{return m_LastBuildNo;}}

    abstract public void Phase2();
  }
}
