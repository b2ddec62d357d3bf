using System;
using Garvovex.Engine.Communication.IO;
using SelneTro.JsonRpc;

namespace Garvovex.Engine.Communication
{
  /// <summary>
  /// Message containing pushed data based on an asynchronous JSON-RPC (JavaScript Object Notation - Remote Procedure Call) notification.
  /// </summary>
  [Obsolete("Use Sense.JsonRpc.PushMessageEventArgs")]
  public class PushMessageEventArgs : SelneTro.JsonRpc.PushMessageEventArgs
  {
    /// <summary>
    /// The response parameter is the older IO response type, passed unchanged to the newer base
    /// type's constructor, so this type adds no data or behaviour.
    /// </summary>
    internal PushMessageEventArgs(Garvovex.Engine.Communication.IO.Response response) : base(response)
    {
    }
  }
}
