/*
 * An obsolete alias that passes the exception straight to the SelneTro.JsonRpc base class.
 */
using SelneTro.JsonRpc;
using System;

namespace Garvovex.Engine.Communication
{
  [Obsolete("Use SelneTro.JsonRpc.CommunicationErrorEventArgs.")]
  public class CommunicationErrorEventArgs : SelneTro.JsonRpc.CommunicationErrorEventArgs
  {
    /// <summary>
    /// Internal, so only this assembly can create instances.
    /// </summary>
    internal CommunicationErrorEventArgs(Exception exception) : base(exception) { }
  }
}
