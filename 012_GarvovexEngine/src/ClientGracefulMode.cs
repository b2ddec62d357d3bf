namespace Garvovex.Engine
{
  /// <summary>
  ///  This enumerator defines the different ways GarvovexView server can communicate with the client or a plugin client during a graceful mode-shutdown.
  /// </summary>
  public enum ClientGracefulMode
  {
    /// <summary>
    ///  This mode sets an indicator, normally in the task-bar-icon, showing the current database status.
    /// </summary>
    CG_INDICATE,
    /// <summary>
    ///  This mode shows a dialog box with status information and a yes/no button to start or cancel the graceful shutdown. Any number of  GarvovexView Servers can run in this mode at once, and graceful shutdown proceeds when all of them answers yes.
    /// </summary>
    CG_PROMPT,
    /// <summary>
    ///  This mode shows a dialog box with status information. The first  GarvovexView Server to enter CG_PROGESS mode prompts the user and waits for a yes/no answer. When one  GarvovexView server enters CG_PROGRESS mode, all other servers using CG_PROMPT or CG_PROGRESS mode only show a dialog box with status information.
    /// </summary>
    CG_PROGRESS,
    /// <summary>
    ///  This mode just reloads silently in the background. Anywhere else on the network that updates the same database will also reload.
    /// </summary>
    CG_SILENT,
  };
}
