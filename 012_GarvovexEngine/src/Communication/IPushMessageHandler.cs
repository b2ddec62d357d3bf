using System;
using Garvovex.Engine.Communication.IO;
using SelneTro.JsonRpc;

namespace Garvovex.Engine.Communication
{
  /// <summary>
  /// The event handler that will be called to handle an asynchronous (pushed) message (notification) for a pushed response.
  /// </summary>
  /// <param name="sender">The sender of the event, typically the <see cref="Session"/>.</param>
  /// <param name="e"><see cref="PushMessageEventArgs"/> containing the data for the event.</param>
  [Obsolete("Use EventHandler<SelneTro.JsonRpc.PushMessageEventArgs>")]
  public delegate void PushMessageEventHandler(object sender, PushMessageEventArgs e);
}
