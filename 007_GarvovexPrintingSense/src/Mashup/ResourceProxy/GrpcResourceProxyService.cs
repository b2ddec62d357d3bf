/*
 * Hosts a gRPC server that exposes one ResourceProxy implementation on a single host and port,
 * with no transport credentials. The constructor only binds the service and the port. Start begins
 * listening and logs the bound addresses. Stop blocks until shutdown completes or the token is
 * cancelled.
 */
using System;
using System.Linq;
using System.Threading;
using Grpc.Core;
using SelneTro.Logging;
using RwrResourceProxy;
namespace Garvovex.Printing.Sense.Mashup.ResourceProxy {
internal class GrpcResourceProxyService
{
  private readonly Server _server;
  private readonly IQSLog _logger;
  internal readonly GrpcResourceProxyImpl GrpcResourceProxy;

  public GrpcResourceProxyService(IQSLogManager qsLogManager, string host, int port)
  {
    this._logger = qsLogManager.GetLogger(SelneTro.Logging.Facility.Printing, this.GetType());
    this.GrpcResourceProxy = new GrpcResourceProxyImpl(qsLogManager);
    Server server = new Server();
    server.Services.Add(RwrResourceProxy.ResourceProxy.BindService((RwrResourceProxy.ResourceProxy.ResourceProxyBase) this.GrpcResourceProxy));
    server.Ports.Add(new ServerPort(host, port, ServerCredentials.Insecure));
    this._server = server;
  }

  internal void Stop(CancellationToken cancellationToken)
  {
    this._logger.Debug("stopping GRPC resource proxy server...");
    // If the token is cancelled first, Wait throws OperationCanceledException and the "stopped"
    // line is not logged.
    this._server.ShutdownAsync().Wait(cancellationToken);
    this._logger.Debug("GRPC resource proxy server stopped");
  }

  internal void Start()
  {
    this._logger.Debug("Starting GRPC resource proxy server...");
    this._server.Start();
    // BoundPort is read after Start, so when the requested port is 0 the log shows the port the
    // server actually bound.
    string listeningAddresses = string.Join("; ", this._server.Ports.Select<ServerPort, string>(p => string.Format("{0}:{1}", p.Host, p.BoundPort)));
    this._logger.Debug("GRPC resource proxy server listening on " + listeningAddresses);
  }
}
}
