// Stand-in for the reporting web renderer (a renderer, not rebuilt): the ScreenShooter gRPC service on
// 127.0.0.1. It keeps the worker pools it is asked for and answers each snapshot request with a blank (white)
// PNG of the requested width and height; it loads no page.
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using ReportingWebRenderer;

namespace ReportingWebRendererStandIn
{
    public class ScreenShooterStandIn : ScreenShooter.ScreenShooterBase
    {
        private readonly ConcurrentDictionary<string, CreateWorkerPoolRequest> _pools = new ConcurrentDictionary<string, CreateWorkerPoolRequest>();
        private readonly ManualResetEventSlim _shutdown = new ManualResetEventSlim(false);
        private Server _server;

        /// <summary>Listens on 127.0.0.1:port (0 takes a free port) and returns the port.</summary>
        public int Start(int port)
        {
            _server = new Server { Services = { ScreenShooter.BindService(this) }, Ports = { new ServerPort("127.0.0.1", port, ServerCredentials.Insecure) } };
            _server.Start();
            foreach (var bound in _server.Ports)
                return bound.BoundPort;
            return port;
        }

        /// <summary>Waits until a client asks the renderer to shut down.</summary>
        public void WaitForShutdown() => _shutdown.Wait();

        public Task Stop() => _server.ShutdownAsync();

        public override Task<CreateWorkerPoolReply> CreateWorkerPool(CreateWorkerPoolRequest request, ServerCallContext context)
        {
            var id = Guid.NewGuid().ToString("N");
            _pools[id] = request;
            Console.WriteLine($"worker pool {id}: {request.Url}");
            return Task.FromResult(new CreateWorkerPoolReply { WorkerPoolGuid = id, OperationResult = OperationResult.SuccessResult });
        }

        public override Task<ShutdownWorkerPoolReply> ShutdownWorkerPool(ShutdownWorkerPoolRequest request, ServerCallContext context)
        {
            var found = _pools.TryRemove(request.WorkerPoolGuid, out _);
            return Task.FromResult(new ShutdownWorkerPoolReply
            {
                WorkerPoolGuid = request.WorkerPoolGuid,
                OperationResult = found ? OperationResult.SuccessResult : OperationResult.ErrorNotfoundWorkerPoolId
            });
        }

        public override async Task SnapshotChat(IAsyncStreamReader<SnapshotRequest> requestStream, IServerStreamWriter<SnapshotReply> responseStream, ServerCallContext context)
        {
            while (await requestStream.MoveNext())
            {
                var request = requestStream.Current;
                var reply = new SnapshotReply { WorkerPoolGuid = request.WorkerPoolGuid, RequestId = request.RequestId };
                if (!_pools.ContainsKey(request.WorkerPoolGuid))
                    reply.OperationResult = OperationResult.ErrorNotfoundWorkerPoolId;
                else if (request.Width <= 0 || request.Height <= 0)
                {
                    reply.OperationResult = OperationResult.ErrorBadRequest;
                    reply.ErrorMessage = $"no image of {request.Width} x {request.Height}";
                }
                else
                {
                    reply.OperationResult = OperationResult.SuccessResult;
                    reply.Content = new Content { Image = new ImageContent { Format = ImageFormat.Png, Data = ByteString.CopyFrom(BlankPng(request.Width, request.Height)) } };
                }
                Console.WriteLine($"snapshot {request.RequestId} of pool {request.WorkerPoolGuid}: {request.Width} x {request.Height}, {reply.OperationResult}");
                await responseStream.WriteAsync(reply);
            }
        }

        public override Task<ShutdownReply> Shutdown(ShutdownRequest request, ServerCallContext context)
        {
            _shutdown.Set();
            return Task.FromResult(new ShutdownReply { OperationResult = OperationResult.SuccessResult });
        }

        public override Task<HealthCheckReply> Health(HealthCheckRequest request, ServerCallContext context) =>
            Task.FromResult(new HealthCheckReply { Status = HealthCheckReply.Types.ServiceStatus.Serving });

        private static byte[] BlankPng(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
