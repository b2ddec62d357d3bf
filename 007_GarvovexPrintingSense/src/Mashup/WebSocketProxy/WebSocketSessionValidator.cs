/*
 * Takes an identity token from a WebSocket session's request path after checking that the origin
 * is an absolute URI the path can be resolved against. The token is the identity segment, or null
 * when the path has none, even though validation still succeeds.
 */
using System;
using System.Text.RegularExpressions;
using SuperSocket.WebSocket;
namespace Garvovex.Printing.Sense.Mashup.WebSocketProxy {
internal class WebSocketSessionValidator
{
  /// <summary>
  /// For app/abc/identity/xyz?q the app group is abc and the identity group is xyz. For app/abc?q
  /// only the app group matches. A path with no '?' never matches.
  /// </summary>
  private static readonly Regex AppIdAndIdentityRegex = new Regex("app\\/(?<app>.+?)(\\?|\\/identity\\/(?<identity>.+?)\\?)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
  private const string AppIdentifierPathPart = "app";
  private const string IdentityPathPart = "identity";

  private static bool TryGetAppIdentity(string path, out string identity)
  {
    identity = null;
    Match match = WebSocketSessionValidator.AppIdAndIdentityRegex.Match(path);
    if (!match.Success)
      return false;
    Group group = match.Groups[AppIdentifierPathPart];
    if (!group.Success)
      return false;
    group = match.Groups[IdentityPathPart];
    if (group.Success)
      identity = group.Value;
    return true;
  }

  public static bool TryValidateAndGetToken(WebSocketSession session, out string token)
  {
    token = null;
    string identity;
    if (!WebSocketSessionValidator.TryGetAppIdentity(session.Path, out identity))
      return false;
    Uri origin;
    if (!Uri.TryCreate(session.Origin, UriKind.Absolute, out origin))
      return false;
    Uri uri;
    if (!Uri.TryCreate(origin, session.Path, out uri))
      return false;
    token = identity;
    return true;
  }
}
}
