/*
 * An obsolete wrapper over SelneTro.JsonRpc method-invocation error args: both constructors hand
 * everything to the base, and only the error property is re-exposed with this namespace's type.
 */
using System;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
using SelneTro.JsonRpc;


namespace Garvovex.Engine.Communication
{

  [Obsolete("Use try/catch on RPC request.")]
  public class MethodInvocationErrorEventArgs : SelneTro.JsonRpc.MethodInvocationErrorEventArgs
  {
    public MethodInvocationErrorEventArgs(IGarvovexConnection session, TaskCompletionSource<SelneTro.JsonRpc.Response> taskCompletionSource, SelneTro.JsonRpc.Request request, MethodInvocationException exception) : base(session, taskCompletionSource, request, exception)
    {
    }

    internal MethodInvocationErrorEventArgs(SelneTro.JsonRpc.MethodInvocationErrorEventArgs e) : base(e)
    {
    }

    /// <summary>
    /// Builds a fresh wrapper on every read; 'new' hides the base property rather than overriding
    /// it, so callers typed as the base still get the base error.
    /// </summary>
    public new MethodInvocationException.Error InvocationError => new MethodInvocationException.Error(base.InvocationError);
  }
}
