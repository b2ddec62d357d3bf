/*
 * Builds sessions whose application path comes from an app id. WithApp turns the id into a
 * URL-encoded, lower-case path with the .qvf and .qvw text removed. It then builds a unique path
 * from it, adding an identity segment when a token is given. The default session is created once
 * and reused, while Random builds a new session on every access.
 */
using System;
using System.Web;
using SelneTro.JsonRpc;

// ReSharper disable once CheckNamespace
namespace Garvovex.Engine
{
  public class Session : SelneTro.JsonRpc.Session, ISession
  {
    private static ISession _default;

    /// <summary>
    /// Created on first access; every later access returns the same instance.
    /// </summary>
    public static ISession Default => _default ?? (_default = new Session(null));
    /// <summary>
    /// Null application path, and a fresh GUID as the base session token.
    /// </summary>
    public static ISession Random => new Session(null, Guid.NewGuid().ToString());

    public static ISession WithApp(string appId, SessionType sessionType)
    {
      return WithApp(new AppIdentifier(appId), sessionType);
    }

    /// <summary>
    /// Only SessionType.Random gets a generated token; every other type builds a session with no
    /// token.
    /// </summary>
    public static ISession WithApp(IAppIdentifier appIdentifier, SessionType sessionType)
    {
      // ReSharper disable once SwitchStatementMissingSomeCases
      switch (sessionType)
      {
        case SessionType.Random:
          return WithApp(appIdentifier, Guid.NewGuid().ToString());
      }

      return WithApp(appIdentifier, null);
    }

    public static ISession WithApp(string appId, string sessionToken = null)
    {
      return WithApp(new AppIdentifier(appId), sessionToken);
    }

    public static ISession WithApp(IAppIdentifier appIdentifier, string sessionToken = null)
    {
      var appId = appIdentifier.AppId;
      // Example: "My Sales.qvf" encodes to "My+Sales.qvf", becomes "my%20sales.qvf" and then
      // "my%20sales". ".qvf" and ".qvw" are removed wherever they appear. A null app id makes the
      // whole chain null.
      string applicationPath = HttpUtility.UrlEncode(appId)?.Replace("+", "%20").ToLowerInvariant()
        .Replace(".qvf", "").Replace(".qvw", "");
      string uniqueApplicationPath = $"app/{applicationPath}";

      if (!string.IsNullOrWhiteSpace(sessionToken))
      {
        // With token "abc" the path becomes "app/my%20sales/identity/abc". Null, empty or
        // whitespace tokens add nothing.
        uniqueApplicationPath += $"/identity/{sessionToken}";
      }

      // The unique path is passed as the base class's session token argument.
      return new Session(applicationPath, uniqueApplicationPath, appIdentifier);
    }

    private Session(string applicationPath = null, string sessionToken = null, IAppIdentifier appIdentifier = null) : base(applicationPath, sessionToken)
    {
      AppIdentifier = appIdentifier;
    }

    public IAppIdentifier AppIdentifier { get; }
  }
}
