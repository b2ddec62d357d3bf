namespace Garvovex.Qdl
{
  /// <summary>
  /// The state of one decoding: its session (none for a stored document), role, depth limit and
  /// whether structs come as deltas.
  /// </summary>
  public abstract class QdlContext
  {
    private QdlSession m_Session;
    private int m_MaxDepth;

    internal QdlContext(QdlSession session, int maxDepth)
    {
      m_Session = session;
      m_MaxDepth = maxDepth;
      UseDelta = session == null || session.Delta;
    }

    public QdlSession Session {get{return m_Session;}}
    public int MaxDepth {get{return m_MaxDepth;}}
    public QdlRole Role {get; set;}
    public bool UseDelta {get; set;}
    public virtual bool IsRequest {get{return false;}}
    public virtual bool IsResponse {get{return false;}}

    /// <summary>
    /// Without a session every node is read; with one, only those whose build range holds the
    /// session's build number.
    /// </summary>
    public bool BuildNoInRange(QdlNode node)
    {
      if (m_Session == null)
        return true;
      return node.FirstBuildNo <= m_Session.BuildNo && m_Session.BuildNo <= node.LastBuildNo;
    }
  }

  public class QdlRequestContext : QdlContext
  {
    public QdlRequestContext(QdlSession session, int maxDepth) : base(session, maxDepth) {}

    public override bool IsRequest {get{return true;}}
  }
}
