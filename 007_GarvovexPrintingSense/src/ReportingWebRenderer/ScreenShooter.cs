/*
 * Describes an RPC service named reporting_web_renderer.ScreenShooter with eleven methods, nine
 * unary and two bidirectional streaming, and provides both a server base class and a client for
 * it. Static fields build one protobuf marshaller per message type, then one method descriptor per
 * RPC that pairs a request and reply marshaller with the service name and a method name. The
 * client turns each call into a CallInvoker call that carries one of these descriptors.
 * BindService maps the same descriptors onto the overridable handlers of ScreenShooterBase, so the
 * client and server sides agree on names and wire format because they share these fields.
 */
#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;

namespace ReportingWebRenderer {
  /// <summary>
  /// Static holder for the shared marshallers and descriptors. The nested ScreenShooterBase and
  /// ScreenShooterClient types read the private static fields below directly, so moving either type
  /// out of this class would cut off that access.
  /// </summary>
  public static class ScreenShooter
  {
    /// <summary>
    /// Fully qualified service name placed in every method descriptor. The library joins it with
    /// each method name to form call paths such as /reporting_web_renderer.ScreenShooter/Health,
    /// and a client and server must use the same string for a call to reach a handler.
    /// </summary>
    static readonly string __ServiceName = "reporting_web_renderer.ScreenShooter";

    /// <summary>
    /// Each marshaller serializes a message with ToByteArray and deserializes the received bytes
    /// with that type's static Parser.ParseFrom. Malformed bytes make ParseFrom throw instead of
    /// producing a partial message. All marshallers are created once, when the type is initialized,
    /// and every call reuses them.
    /// </summary>
    static readonly grpc::Marshaller<global::ReportingWebRenderer.CreateWorkerPoolRequest> __Marshaller_reporting_web_renderer_CreateWorkerPoolRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.CreateWorkerPoolRequest.Parser.ParseFrom);
    /// <summary>
    /// The reply marshaller is a separate field from the request marshaller because each descriptor
    /// needs one marshaller typed for its request and one typed for its reply.
    /// </summary>
    static readonly grpc::Marshaller<global::ReportingWebRenderer.CreateWorkerPoolReply> __Marshaller_reporting_web_renderer_CreateWorkerPoolReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.CreateWorkerPoolReply.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.ShutdownWorkerPoolRequest> __Marshaller_reporting_web_renderer_ShutdownWorkerPoolRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.ShutdownWorkerPoolRequest.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.ShutdownWorkerPoolReply> __Marshaller_reporting_web_renderer_ShutdownWorkerPoolReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.ShutdownWorkerPoolReply.Parser.ParseFrom);
    /// <summary>
    /// Snapshot messages go through these marshallers once per streamed message rather than once
    /// per call, because SnapshotChat is a streaming method.
    /// </summary>
    static readonly grpc::Marshaller<global::ReportingWebRenderer.SnapshotRequest> __Marshaller_reporting_web_renderer_SnapshotRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.SnapshotRequest.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.SnapshotReply> __Marshaller_reporting_web_renderer_SnapshotReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.SnapshotReply.Parser.ParseFrom);
    /// <summary>
    /// RequestId is the request type of two methods, CancelSnapshotRequest and
    /// GetSnapshotRequestStatus, so this one marshaller serves both descriptors.
    /// </summary>
    static readonly grpc::Marshaller<global::ReportingWebRenderer.RequestId> __Marshaller_reporting_web_renderer_RequestId = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.RequestId.Parser.ParseFrom);
    /// <summary>
    /// OperationResultReply is the reply type shared by four methods: CancelSnapshotRequest,
    /// GetSnapshotRequestStatus, ChangeSettings and ResetToDefaultSettings. Changing this message
    /// affects all four.
    /// </summary>
    static readonly grpc::Marshaller<global::ReportingWebRenderer.OperationResultReply> __Marshaller_reporting_web_renderer_OperationResultReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.OperationResultReply.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.ShutdownRequest> __Marshaller_reporting_web_renderer_ShutdownRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.ShutdownRequest.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.ShutdownReply> __Marshaller_reporting_web_renderer_ShutdownReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.ShutdownReply.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.HealthCheckRequest> __Marshaller_reporting_web_renderer_HealthCheckRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.HealthCheckRequest.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.HealthCheckReply> __Marshaller_reporting_web_renderer_HealthCheckReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.HealthCheckReply.Parser.ParseFrom);
    /// <summary>
    /// Metrics messages, like the snapshot messages, travel through a duplex stream, so these
    /// marshallers run once for each message sent or received on an open MetricsChat call.
    /// </summary>
    static readonly grpc::Marshaller<global::ReportingWebRenderer.MetricsRequest> __Marshaller_reporting_web_renderer_MetricsRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.MetricsRequest.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.MetricsReply> __Marshaller_reporting_web_renderer_MetricsReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.MetricsReply.Parser.ParseFrom);
    /// <summary>
    /// Settings use three request types. SettingsTypeRequest goes with GetSettings, SettingsRequest
    /// with ChangeSettings, and SettingsTypeEnvRequest with ResetToDefaultSettings. Only
    /// GetSettings answers with SettingsReply.
    /// </summary>
    static readonly grpc::Marshaller<global::ReportingWebRenderer.SettingsTypeRequest> __Marshaller_reporting_web_renderer_SettingsTypeRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.SettingsTypeRequest.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.SettingsReply> __Marshaller_reporting_web_renderer_SettingsReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.SettingsReply.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.SettingsRequest> __Marshaller_reporting_web_renderer_SettingsRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.SettingsRequest.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::ReportingWebRenderer.SettingsTypeEnvRequest> __Marshaller_reporting_web_renderer_SettingsTypeEnvRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::ReportingWebRenderer.SettingsTypeEnvRequest.Parser.ParseFrom);

    /// <summary>
    /// Descriptor for a unary call that takes one CreateWorkerPoolRequest and returns one
    /// CreateWorkerPoolReply. The method name string, not the field name, is what goes on the wire,
    /// so a client and server that disagree on this string cannot reach each other.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.CreateWorkerPoolRequest, global::ReportingWebRenderer.CreateWorkerPoolReply> __Method_CreateWorkerPool = new grpc::Method<global::ReportingWebRenderer.CreateWorkerPoolRequest, global::ReportingWebRenderer.CreateWorkerPoolReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "CreateWorkerPool",
        __Marshaller_reporting_web_renderer_CreateWorkerPoolRequest,
        __Marshaller_reporting_web_renderer_CreateWorkerPoolReply);

    /// <summary>
    /// Unary ShutdownWorkerPool descriptor, built the same way. It has its own request and reply
    /// types, separate from the Shutdown descriptor further down, so the two are distinct RPCs.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.ShutdownWorkerPoolRequest, global::ReportingWebRenderer.ShutdownWorkerPoolReply> __Method_ShutdownWorkerPool = new grpc::Method<global::ReportingWebRenderer.ShutdownWorkerPoolRequest, global::ReportingWebRenderer.ShutdownWorkerPoolReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ShutdownWorkerPool",
        __Marshaller_reporting_web_renderer_ShutdownWorkerPoolRequest,
        __Marshaller_reporting_web_renderer_ShutdownWorkerPoolReply);

    /// <summary>
    /// DuplexStreaming means both sides can send any number of messages over one call: a stream of
    /// SnapshotRequest in and a stream of SnapshotReply out. The descriptor implies no fixed
    /// one-to-one pairing between them.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.SnapshotRequest, global::ReportingWebRenderer.SnapshotReply> __Method_SnapshotChat = new grpc::Method<global::ReportingWebRenderer.SnapshotRequest, global::ReportingWebRenderer.SnapshotReply>(
        grpc::MethodType.DuplexStreaming,
        __ServiceName,
        "SnapshotChat",
        __Marshaller_reporting_web_renderer_SnapshotRequest,
        __Marshaller_reporting_web_renderer_SnapshotReply);

    /// <summary>
    /// CancelSnapshotRequest and GetSnapshotRequestStatus have identical request and reply types,
    /// so only the name string tells them apart. Swapping the two descriptors anywhere would still
    /// compile but would call the other RPC.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.RequestId, global::ReportingWebRenderer.OperationResultReply> __Method_CancelSnapshotRequest = new grpc::Method<global::ReportingWebRenderer.RequestId, global::ReportingWebRenderer.OperationResultReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "CancelSnapshotRequest",
        __Marshaller_reporting_web_renderer_RequestId,
        __Marshaller_reporting_web_renderer_OperationResultReply);

    /// <summary>
    /// Same RequestId-to-OperationResultReply shape as the cancel descriptor above, but with a
    /// different method name, so it reaches a different handler.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.RequestId, global::ReportingWebRenderer.OperationResultReply> __Method_GetSnapshotRequestStatus = new grpc::Method<global::ReportingWebRenderer.RequestId, global::ReportingWebRenderer.OperationResultReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetSnapshotRequestStatus",
        __Marshaller_reporting_web_renderer_RequestId,
        __Marshaller_reporting_web_renderer_OperationResultReply);

    /// <summary>
    /// Unary Shutdown with its own ShutdownRequest and ShutdownReply types, independent of the
    /// worker-pool shutdown descriptor.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.ShutdownRequest, global::ReportingWebRenderer.ShutdownReply> __Method_Shutdown = new grpc::Method<global::ReportingWebRenderer.ShutdownRequest, global::ReportingWebRenderer.ShutdownReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Shutdown",
        __Marshaller_reporting_web_renderer_ShutdownRequest,
        __Marshaller_reporting_web_renderer_ShutdownReply);

    /// <summary>
    /// Unary Health descriptor, mapping one HealthCheckRequest to one HealthCheckReply.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.HealthCheckRequest, global::ReportingWebRenderer.HealthCheckReply> __Method_Health = new grpc::Method<global::ReportingWebRenderer.HealthCheckRequest, global::ReportingWebRenderer.HealthCheckReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Health",
        __Marshaller_reporting_web_renderer_HealthCheckRequest,
        __Marshaller_reporting_web_renderer_HealthCheckReply);

    /// <summary>
    /// Second duplex streaming method. Like SnapshotChat, it carries MetricsRequest messages in one
    /// direction and MetricsReply messages in the other within a single open call.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.MetricsRequest, global::ReportingWebRenderer.MetricsReply> __Method_MetricsChat = new grpc::Method<global::ReportingWebRenderer.MetricsRequest, global::ReportingWebRenderer.MetricsReply>(
        grpc::MethodType.DuplexStreaming,
        __ServiceName,
        "MetricsChat",
        __Marshaller_reporting_web_renderer_MetricsRequest,
        __Marshaller_reporting_web_renderer_MetricsReply);

    /// <summary>
    /// Reads settings: a SettingsTypeRequest goes in and a SettingsReply comes back, the only RPC
    /// that uses that reply type.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.SettingsTypeRequest, global::ReportingWebRenderer.SettingsReply> __Method_GetSettings = new grpc::Method<global::ReportingWebRenderer.SettingsTypeRequest, global::ReportingWebRenderer.SettingsReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetSettings",
        __Marshaller_reporting_web_renderer_SettingsTypeRequest,
        __Marshaller_reporting_web_renderer_SettingsReply);

    /// <summary>
    /// Writes settings. Its result is the generic OperationResultReply rather than the changed
    /// settings, so a caller wanting the new values has to call GetSettings afterwards.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.SettingsRequest, global::ReportingWebRenderer.OperationResultReply> __Method_ChangeSettings = new grpc::Method<global::ReportingWebRenderer.SettingsRequest, global::ReportingWebRenderer.OperationResultReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ChangeSettings",
        __Marshaller_reporting_web_renderer_SettingsRequest,
        __Marshaller_reporting_web_renderer_OperationResultReply);

    /// <summary>
    /// Last of the eleven descriptors. It takes SettingsTypeEnvRequest, a type used by no other
    /// method, and answers with OperationResultReply.
    /// </summary>
    static readonly grpc::Method<global::ReportingWebRenderer.SettingsTypeEnvRequest, global::ReportingWebRenderer.OperationResultReply> __Method_ResetToDefaultSettings = new grpc::Method<global::ReportingWebRenderer.SettingsTypeEnvRequest, global::ReportingWebRenderer.OperationResultReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "ResetToDefaultSettings",
        __Marshaller_reporting_web_renderer_SettingsTypeEnvRequest,
        __Marshaller_reporting_web_renderer_OperationResultReply);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      // Finds the service by position, returning the first service in
      // ReportingWebRendererReflection.Descriptor. It describes ScreenShooter only while that
      // service stays at index 0 of that file descriptor.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.Services[0]; }
    }

    /// <summary>Base class for server-side implementations of ScreenShooter</summary>
    [grpc::BindServiceMethod(typeof(ScreenShooter), "BindService")]
    public abstract class ScreenShooterBase
    {
      /// <summary>
      /// Every handler in this base class is virtual and throws an RpcException with
      /// StatusCode.Unimplemented and an empty detail string. A subclass overrides only the RPCs it
      /// serves, and a client calling any other one receives that status.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.CreateWorkerPoolReply> CreateWorkerPool(global::ReportingWebRenderer.CreateWorkerPoolRequest request, grpc::ServerCallContext context)
      {
        // The exception is thrown synchronously rather than returned as a faulted task. The server
        // turns the exception's Status into the call's final status either way.
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Default worker-pool shutdown handler; like every other handler here, it does nothing but
      /// report Unimplemented until overridden.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.ShutdownWorkerPoolReply> ShutdownWorkerPool(global::ReportingWebRenderer.ShutdownWorkerPoolRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Streaming handler with no single request or reply. An override reads SnapshotRequest
      /// messages from requestStream and writes SnapshotReply messages to responseStream, and the
      /// call ends when the returned Task completes.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task SnapshotChat(grpc::IAsyncStreamReader<global::ReportingWebRenderer.SnapshotRequest> requestStream, grpc::IServerStreamWriter<global::ReportingWebRenderer.SnapshotReply> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// CancelSnapshotRequest and GetSnapshotRequestStatus receive the same RequestId message, so
      /// which override runs is decided solely by the method the client invoked.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.OperationResultReply> CancelSnapshotRequest(global::ReportingWebRenderer.RequestId request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.OperationResultReply> GetSnapshotRequestStatus(global::ReportingWebRenderer.RequestId request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// The default Shutdown handler only reports Unimplemented, so by itself it stops nothing.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.ShutdownReply> Shutdown(global::ReportingWebRenderer.ShutdownRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Health is unary; an override returns a single HealthCheckReply per request.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.HealthCheckReply> Health(global::ReportingWebRenderer.HealthCheckRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Streaming metrics handler. As with SnapshotChat, the override owns both streams for the
      /// life of the call, which lasts until its Task completes.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task MetricsChat(grpc::IAsyncStreamReader<global::ReportingWebRenderer.MetricsRequest> requestStream, grpc::IServerStreamWriter<global::ReportingWebRenderer.MetricsReply> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Settings read handler; it receives a SettingsTypeRequest and must produce a SettingsReply.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.SettingsReply> GetSettings(global::ReportingWebRenderer.SettingsTypeRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Settings change handler; success or failure is reported through an OperationResultReply
      /// rather than through the settings themselves.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.OperationResultReply> ChangeSettings(global::ReportingWebRenderer.SettingsRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Reset handler that takes SettingsTypeEnvRequest; it shares OperationResultReply with the
      /// cancel, status and change handlers.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::ReportingWebRenderer.OperationResultReply> ResetToDefaultSettings(global::ReportingWebRenderer.SettingsTypeEnvRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for ScreenShooter</summary>
    public class ScreenShooterClient : grpc::ClientBase<ScreenShooterClient>
    {
      /// <summary>Creates a new client for ScreenShooter</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      public ScreenShooterClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for ScreenShooter that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      public ScreenShooterClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      protected ScreenShooterClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      protected ScreenShooterClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      /// <summary>
      /// Each RPC gets two overloads per calling style. One takes headers, deadline and
      /// cancellationToken and packs them into a CallOptions; the other takes the CallOptions and
      /// makes the call. With all three left at their defaults there is no extra metadata, no
      /// deadline and no cancellation. Because the first overload forwards to the second,
      /// overriding only the CallOptions overload changes both paths.
      /// </summary>
      public virtual global::ReportingWebRenderer.CreateWorkerPoolReply CreateWorkerPool(global::ReportingWebRenderer.CreateWorkerPoolRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        // Packs the loose arguments into CallOptions and delegates, so the actual call logic lives
        // in a single overload.
        return CreateWorkerPool(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::ReportingWebRenderer.CreateWorkerPoolReply CreateWorkerPool(global::ReportingWebRenderer.CreateWorkerPoolRequest request, grpc::CallOptions options)
      {
        // Blocking call: the calling thread waits for the reply, and a non-OK status surfaces as
        // an RpcException. The null argument is the host, which leaves the target to the channel
        // or invoker.
        return CallInvoker.BlockingUnaryCall(__Method_CreateWorkerPool, null, options, request);
      }
      /// <summary>
      /// Asynchronous form of the same RPC. Callers await the returned AsyncUnaryCall for the
      /// reply, and it also exposes response headers and the final status.
      /// </summary>
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.CreateWorkerPoolReply> CreateWorkerPoolAsync(global::ReportingWebRenderer.CreateWorkerPoolRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return CreateWorkerPoolAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.CreateWorkerPoolReply> CreateWorkerPoolAsync(global::ReportingWebRenderer.CreateWorkerPoolRequest request, grpc::CallOptions options)
      {
        // Uses the same descriptor and null host as the blocking call, but goes through
        // AsyncUnaryCall, so no thread is held while waiting.
        return CallInvoker.AsyncUnaryCall(__Method_CreateWorkerPool, null, options, request);
      }
      /// <summary>
      /// Worker-pool shutdown follows the same four-overload pattern: blocking and async, each with
      /// a loose-argument form and a CallOptions form.
      /// </summary>
      public virtual global::ReportingWebRenderer.ShutdownWorkerPoolReply ShutdownWorkerPool(global::ReportingWebRenderer.ShutdownWorkerPoolRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return ShutdownWorkerPool(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::ReportingWebRenderer.ShutdownWorkerPoolReply ShutdownWorkerPool(global::ReportingWebRenderer.ShutdownWorkerPoolRequest request, grpc::CallOptions options)
      {
        // Blocking worker-pool shutdown; this call returns only when the server replies or the
        // call fails.
        return CallInvoker.BlockingUnaryCall(__Method_ShutdownWorkerPool, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.ShutdownWorkerPoolReply> ShutdownWorkerPoolAsync(global::ReportingWebRenderer.ShutdownWorkerPoolRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return ShutdownWorkerPoolAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.ShutdownWorkerPoolReply> ShutdownWorkerPoolAsync(global::ReportingWebRenderer.ShutdownWorkerPoolRequest request, grpc::CallOptions options)
      {
        // Asynchronous worker-pool shutdown through the same descriptor.
        return CallInvoker.AsyncUnaryCall(__Method_ShutdownWorkerPool, null, options, request);
      }
      /// <summary>
      /// Streaming methods have no request parameter and no blocking form. The call is opened
      /// first, and messages are exchanged afterwards through the returned object.
      /// </summary>
      public virtual grpc::AsyncDuplexStreamingCall<global::ReportingWebRenderer.SnapshotRequest, global::ReportingWebRenderer.SnapshotReply> SnapshotChat(grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SnapshotChat(new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncDuplexStreamingCall<global::ReportingWebRenderer.SnapshotRequest, global::ReportingWebRenderer.SnapshotReply> SnapshotChat(grpc::CallOptions options)
      {
        // The caller writes SnapshotRequest messages to the returned RequestStream, ends its side
        // with CompleteAsync, and reads SnapshotReply messages from ResponseStream. Disposing the
        // call cancels it if it is still running.
        return CallInvoker.AsyncDuplexStreamingCall(__Method_SnapshotChat, null, options);
      }
      /// <summary>
      /// Both cancel overloads send a RequestId and return the shared OperationResultReply.
      /// </summary>
      public virtual global::ReportingWebRenderer.OperationResultReply CancelSnapshotRequest(global::ReportingWebRenderer.RequestId request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return CancelSnapshotRequest(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::ReportingWebRenderer.OperationResultReply CancelSnapshotRequest(global::ReportingWebRenderer.RequestId request, grpc::CallOptions options)
      {
        // Blocking cancel; the reply arrives as an OperationResultReply, and a failed call throws
        // RpcException.
        return CallInvoker.BlockingUnaryCall(__Method_CancelSnapshotRequest, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.OperationResultReply> CancelSnapshotRequestAsync(global::ReportingWebRenderer.RequestId request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return CancelSnapshotRequestAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.OperationResultReply> CancelSnapshotRequestAsync(global::ReportingWebRenderer.RequestId request, grpc::CallOptions options)
      {
        // Asynchronous cancel through the same descriptor and null host.
        return CallInvoker.AsyncUnaryCall(__Method_CancelSnapshotRequest, null, options, request);
      }
      /// <summary>
      /// Status lookup takes the same RequestId as cancel. Choosing this method rather than
      /// CancelSnapshotRequest is what decides whether the request is queried or cancelled.
      /// </summary>
      public virtual global::ReportingWebRenderer.OperationResultReply GetSnapshotRequestStatus(global::ReportingWebRenderer.RequestId request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetSnapshotRequestStatus(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::ReportingWebRenderer.OperationResultReply GetSnapshotRequestStatus(global::ReportingWebRenderer.RequestId request, grpc::CallOptions options)
      {
        // Blocking status lookup.
        return CallInvoker.BlockingUnaryCall(__Method_GetSnapshotRequestStatus, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.OperationResultReply> GetSnapshotRequestStatusAsync(global::ReportingWebRenderer.RequestId request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetSnapshotRequestStatusAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.OperationResultReply> GetSnapshotRequestStatusAsync(global::ReportingWebRenderer.RequestId request, grpc::CallOptions options)
      {
        // Asynchronous status lookup.
        return CallInvoker.AsyncUnaryCall(__Method_GetSnapshotRequestStatus, null, options, request);
      }
      /// <summary>
      /// Client for the whole-service Shutdown RPC, distinct from ShutdownWorkerPool.
      /// </summary>
      public virtual global::ReportingWebRenderer.ShutdownReply Shutdown(global::ReportingWebRenderer.ShutdownRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Shutdown(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::ReportingWebRenderer.ShutdownReply Shutdown(global::ReportingWebRenderer.ShutdownRequest request, grpc::CallOptions options)
      {
        // Blocking Shutdown call.
        return CallInvoker.BlockingUnaryCall(__Method_Shutdown, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.ShutdownReply> ShutdownAsync(global::ReportingWebRenderer.ShutdownRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return ShutdownAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.ShutdownReply> ShutdownAsync(global::ReportingWebRenderer.ShutdownRequest request, grpc::CallOptions options)
      {
        // Asynchronous Shutdown call.
        return CallInvoker.AsyncUnaryCall(__Method_Shutdown, null, options, request);
      }
      public virtual global::ReportingWebRenderer.HealthCheckReply Health(global::ReportingWebRenderer.HealthCheckRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Health(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Blocking health probe; a deadline passed in options bounds how long it waits.
      /// </summary>
      public virtual global::ReportingWebRenderer.HealthCheckReply Health(global::ReportingWebRenderer.HealthCheckRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_Health, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.HealthCheckReply> HealthAsync(global::ReportingWebRenderer.HealthCheckRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return HealthAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.HealthCheckReply> HealthAsync(global::ReportingWebRenderer.HealthCheckRequest request, grpc::CallOptions options)
      {
        // Asynchronous health probe.
        return CallInvoker.AsyncUnaryCall(__Method_Health, null, options, request);
      }
      /// <summary>
      /// Opens a metrics stream. As with SnapshotChat, there is no request parameter and no
      /// blocking form.
      /// </summary>
      public virtual grpc::AsyncDuplexStreamingCall<global::ReportingWebRenderer.MetricsRequest, global::ReportingWebRenderer.MetricsReply> MetricsChat(grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return MetricsChat(new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncDuplexStreamingCall<global::ReportingWebRenderer.MetricsRequest, global::ReportingWebRenderer.MetricsReply> MetricsChat(grpc::CallOptions options)
      {
        // Returns the duplex call for MetricsChat. The caller owns writing MetricsRequest
        // messages, completing the request stream and reading MetricsReply messages.
        return CallInvoker.AsyncDuplexStreamingCall(__Method_MetricsChat, null, options);
      }
      public virtual global::ReportingWebRenderer.SettingsReply GetSettings(global::ReportingWebRenderer.SettingsTypeRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetSettings(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Blocking settings read returning SettingsReply.
      /// </summary>
      public virtual global::ReportingWebRenderer.SettingsReply GetSettings(global::ReportingWebRenderer.SettingsTypeRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_GetSettings, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.SettingsReply> GetSettingsAsync(global::ReportingWebRenderer.SettingsTypeRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetSettingsAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.SettingsReply> GetSettingsAsync(global::ReportingWebRenderer.SettingsTypeRequest request, grpc::CallOptions options)
      {
        // Asynchronous settings read.
        return CallInvoker.AsyncUnaryCall(__Method_GetSettings, null, options, request);
      }
      public virtual global::ReportingWebRenderer.OperationResultReply ChangeSettings(global::ReportingWebRenderer.SettingsRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return ChangeSettings(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::ReportingWebRenderer.OperationResultReply ChangeSettings(global::ReportingWebRenderer.SettingsRequest request, grpc::CallOptions options)
      {
        // Blocking settings change; the result is the generic OperationResultReply.
        return CallInvoker.BlockingUnaryCall(__Method_ChangeSettings, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.OperationResultReply> ChangeSettingsAsync(global::ReportingWebRenderer.SettingsRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return ChangeSettingsAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.OperationResultReply> ChangeSettingsAsync(global::ReportingWebRenderer.SettingsRequest request, grpc::CallOptions options)
      {
        // Asynchronous settings change.
        return CallInvoker.AsyncUnaryCall(__Method_ChangeSettings, null, options, request);
      }
      public virtual global::ReportingWebRenderer.OperationResultReply ResetToDefaultSettings(global::ReportingWebRenderer.SettingsTypeEnvRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return ResetToDefaultSettings(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::ReportingWebRenderer.OperationResultReply ResetToDefaultSettings(global::ReportingWebRenderer.SettingsTypeEnvRequest request, grpc::CallOptions options)
      {
        // Blocking reset that sends SettingsTypeEnvRequest.
        return CallInvoker.BlockingUnaryCall(__Method_ResetToDefaultSettings, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.OperationResultReply> ResetToDefaultSettingsAsync(global::ReportingWebRenderer.SettingsTypeEnvRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return ResetToDefaultSettingsAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::ReportingWebRenderer.OperationResultReply> ResetToDefaultSettingsAsync(global::ReportingWebRenderer.SettingsTypeEnvRequest request, grpc::CallOptions options)
      {
        // Asynchronous reset, the last client RPC method.
        return CallInvoker.AsyncUnaryCall(__Method_ResetToDefaultSettings, null, options, request);
      }
      /// <summary>
      /// ClientBase calls this when it needs a copy with a new configuration, for example from
      /// WithHost. Returning this type keeps such copies a ScreenShooterClient.
      /// </summary>
      protected override ScreenShooterClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new ScreenShooterClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static grpc::ServerServiceDefinition BindService(ScreenShooterBase serviceImpl)
    {
      // Builds the service definition by pairing each descriptor with the matching handler on
      // serviceImpl. All eleven RPCs are added, so any that are not overridden still answer with
      // Unimplemented. The handlers are bound to serviceImpl while the delegates are created, so a
      // null serviceImpl fails here, unlike the binder overload below.
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_CreateWorkerPool, serviceImpl.CreateWorkerPool)
          .AddMethod(__Method_ShutdownWorkerPool, serviceImpl.ShutdownWorkerPool)
          .AddMethod(__Method_SnapshotChat, serviceImpl.SnapshotChat)
          .AddMethod(__Method_CancelSnapshotRequest, serviceImpl.CancelSnapshotRequest)
          .AddMethod(__Method_GetSnapshotRequestStatus, serviceImpl.GetSnapshotRequestStatus)
          .AddMethod(__Method_Shutdown, serviceImpl.Shutdown)
          .AddMethod(__Method_Health, serviceImpl.Health)
          .AddMethod(__Method_MetricsChat, serviceImpl.MetricsChat)
          .AddMethod(__Method_GetSettings, serviceImpl.GetSettings)
          .AddMethod(__Method_ChangeSettings, serviceImpl.ChangeSettings)
          .AddMethod(__Method_ResetToDefaultSettings, serviceImpl.ResetToDefaultSettings).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static void BindService(grpc::ServiceBinderBase serviceBinder, ScreenShooterBase serviceImpl)
    {
      // Each line hands the binder one descriptor plus a typed handler delegate. When serviceImpl
      // is null the handler is null, so the binder still receives every descriptor, just without
      // implementations. Unary RPCs use UnaryServerMethod, matching the MethodType declared in
      // each descriptor.
      serviceBinder.AddMethod(__Method_CreateWorkerPool, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.CreateWorkerPoolRequest, global::ReportingWebRenderer.CreateWorkerPoolReply>(serviceImpl.CreateWorkerPool));
      serviceBinder.AddMethod(__Method_ShutdownWorkerPool, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.ShutdownWorkerPoolRequest, global::ReportingWebRenderer.ShutdownWorkerPoolReply>(serviceImpl.ShutdownWorkerPool));
      // SnapshotChat is declared DuplexStreaming, so its handler is wrapped as
      // DuplexStreamingServerMethod, which matches the stream-reader and stream-writer signature
      // of the base method.
      serviceBinder.AddMethod(__Method_SnapshotChat, serviceImpl == null ? null : new grpc::DuplexStreamingServerMethod<global::ReportingWebRenderer.SnapshotRequest, global::ReportingWebRenderer.SnapshotReply>(serviceImpl.SnapshotChat));
      serviceBinder.AddMethod(__Method_CancelSnapshotRequest, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.RequestId, global::ReportingWebRenderer.OperationResultReply>(serviceImpl.CancelSnapshotRequest));
      serviceBinder.AddMethod(__Method_GetSnapshotRequestStatus, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.RequestId, global::ReportingWebRenderer.OperationResultReply>(serviceImpl.GetSnapshotRequestStatus));
      serviceBinder.AddMethod(__Method_Shutdown, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.ShutdownRequest, global::ReportingWebRenderer.ShutdownReply>(serviceImpl.Shutdown));
      serviceBinder.AddMethod(__Method_Health, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.HealthCheckRequest, global::ReportingWebRenderer.HealthCheckReply>(serviceImpl.Health));
      // The second and only other streaming registration, wrapped the same way as SnapshotChat.
      serviceBinder.AddMethod(__Method_MetricsChat, serviceImpl == null ? null : new grpc::DuplexStreamingServerMethod<global::ReportingWebRenderer.MetricsRequest, global::ReportingWebRenderer.MetricsReply>(serviceImpl.MetricsChat));
      serviceBinder.AddMethod(__Method_GetSettings, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.SettingsTypeRequest, global::ReportingWebRenderer.SettingsReply>(serviceImpl.GetSettings));
      serviceBinder.AddMethod(__Method_ChangeSettings, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.SettingsRequest, global::ReportingWebRenderer.OperationResultReply>(serviceImpl.ChangeSettings));
      // Final registration. The order matches the builder overload, so both overloads register the
      // same eleven methods.
      serviceBinder.AddMethod(__Method_ResetToDefaultSettings, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::ReportingWebRenderer.SettingsTypeEnvRequest, global::ReportingWebRenderer.OperationResultReply>(serviceImpl.ResetToDefaultSettings));
    }

  }
}
#endregion
