/*
 * Wraps a session token string and its time-to-live, which QcsLocation reads when it opens a
 * connection.
 */
using System;
using Timeout = System.Threading.Timeout;

namespace Garvovex.Engine
{
  public class SessionToken
  {
    internal readonly string Token;

    /// <summary>
    /// Timeout.Infinite (-1) unless the caller sets it.
    /// </summary>
    public int Ttl { get; set; } = Timeout.Infinite;

    private SessionToken(string token)
    {
      this.Token = token;
    }

    public static SessionToken Default()
    {
      // Uses an empty string, not null.
      return new SessionToken("");
    }

    public static SessionToken Unique()
    {
      // A new GUID per call keeps each session separate.
      return new SessionToken(Guid.NewGuid().ToString());
    }

    public static SessionToken Custom(string token)
    {
      return new SessionToken(token);
    }
  }
}
