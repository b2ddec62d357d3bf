/*
 * Exposes the proxy, repository and broker addresses of the local node.
 */
using System;

namespace Garvovex.Printing.Sense.Repository
{
  public interface ILocalNode
  {
    Uri LocalProxy { get; }

    Uri LocalRepository { get; }

    Uri LocalBroker { get; }
  }
}
