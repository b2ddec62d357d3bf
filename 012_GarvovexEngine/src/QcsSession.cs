/*
 * Holds the app id, session token and time-to-live for one connection opened by QcsLocation.
 */
using SelneTro.JsonRpc;

namespace Garvovex.Engine
{
  class QcsSession : ISession
  {
    public QcsSession(string appId, string sessionToken, int ttl)
    {
      this.AppIdentifier = new AppIdentifier {AppId = appId};
      // The app id is used unchanged as the application path, with no encoding.
      this.ApplicationPath = appId;
      this.SessionToken = sessionToken;
      this.Ttl = ttl;
    }

    public string ApplicationPath { get; set; }

    public string SessionToken { get; set; }
    
    public IAppIdentifier AppIdentifier { get; }

    public int Ttl { get; set; }
    
  }
}
