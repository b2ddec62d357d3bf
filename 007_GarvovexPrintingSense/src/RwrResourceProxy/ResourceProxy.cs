// Messages and service of the renderer's resource proxy: the renderer asks the printing service for repository and broker resources. No descriptor ships with them.
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using grpc = global::Grpc.Core;
namespace RwrResourceProxy {

  /// <summary>
  /// Asks the printing service for a resource the renderer's page loads.
  /// </summary>
  public sealed partial class ResourceRequest : pb::IMessage<ResourceRequest> {
    /// <summary>
    /// Shared parser: ParseFrom builds a new ResourceRequest through this factory and merges the
    /// wire data into it.
    /// </summary>
    private static readonly pb::MessageParser<ResourceRequest> _parser = new pb::MessageParser<ResourceRequest>(() => new ResourceRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResourceRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return null; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRequest() {
    }

    /// <summary>
    /// Copy constructor. Strings are immutable, so sharing them is enough. The unknown fields are
    /// cloned, so later merges into the copy leave the source untouched.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRequest(ResourceRequest other) : this() {
      requestId_ = other.requestId_;
      resourceType_ = other.resourceType_;
      resourceAddress_ = other.resourceAddress_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRequest Clone() {
      return new ResourceRequest(this);
    }

    /// <summary>Field number for the "RequestId" field.</summary>
    public const int RequestIdFieldNumber = 1;
    /// <summary>
    /// Proto3 string: it defaults to "" and is never null, and the setter rejects null with
    /// ArgumentNullException.
    /// </summary>
    private string requestId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RequestId {
      get { return requestId_; }
      set {
        requestId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ResourceType" field.</summary>
    public const int ResourceTypeFieldNumber = 2;
    private string resourceType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ResourceType {
      get { return resourceType_; }
      set {
        resourceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ResourceAddress" field.</summary>
    public const int ResourceAddressFieldNumber = 3;
    private string resourceAddress_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ResourceAddress {
      get { return resourceAddress_; }
      set {
        resourceAddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResourceRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResourceRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value, and unknown fields count too, so two requests that differ only
      // in unread fields are unequal.
      if (RequestId != other.RequestId) return false;
      if (ResourceType != other.ResourceType) return false;
      if (ResourceAddress != other.ResourceAddress) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Default-valued fields are skipped, as in WriteTo, so a field left at "" changes neither
      // the hash nor the wire form.
      int hash = 1;
      if (RequestId.Length != 0) hash ^= RequestId.GetHashCode();
      if (ResourceType.Length != 0) hash ^= ResourceType.GetHashCode();
      if (ResourceAddress.Length != 0) hash ^= ResourceAddress.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns only the type name, so logging a request never prints its id, type or address.
      return "ResourceRequest";
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Empty strings are not written. The reader then keeps the default "", so an empty field and
      // an absent one look the same.
      if (RequestId.Length != 0) {
        // Tag 10 = (field 1 << 3) | wire type 2 (length-delimited). Tags 18 and 26 are built the
        // same way for fields 2 and 3.
        output.WriteRawTag(10);
        output.WriteString(RequestId);
      }
      if (ResourceType.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ResourceType);
      }
      if (ResourceAddress.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ResourceAddress);
      }
      // Unknown fields read earlier are written back after the known ones, so a round trip keeps
      // data this type does not understand.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (RequestId.Length != 0) {
        // One byte for the tag (field numbers below 16), then the length prefix and the UTF-8
        // bytes: "abc" gives 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RequestId);
      }
      if (ResourceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResourceType);
      }
      if (ResourceAddress.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResourceAddress);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResourceRequest other) {
      if (other == null) {
        return;
      }
      // Only non-empty values overwrite, so merging a request whose field is "" never clears a
      // value already set here.
      if (other.RequestId.Length != 0) {
        RequestId = other.RequestId;
      }
      if (other.ResourceType.Length != 0) {
        ResourceType = other.ResourceType;
      }
      if (other.ResourceAddress.Length != 0) {
        ResourceAddress = other.ResourceAddress;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input. If a field appears twice, the later value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are kept rather than dropped, so WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            RequestId = input.ReadString();
            break;
          }
          case 18: {
            ResourceType = input.ReadString();
            break;
          }
          case 26: {
            ResourceAddress = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// The resource, or why it could not be had.
  /// </summary>
  public sealed partial class ResourceReply : pb::IMessage<ResourceReply> {
    private static readonly pb::MessageParser<ResourceReply> _parser = new pb::MessageParser<ResourceReply>(() => new ResourceReply());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResourceReply> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return null; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceReply() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceReply(ResourceReply other) : this() {
      // ByteString is immutable, so the copy may share Data with the source.
      operationResult_ = other.operationResult_;
      data_ = other.data_;
      errorMessage_ = other.errorMessage_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceReply Clone() {
      return new ResourceReply(this);
    }

    /// <summary>Field number for the "OperationResult" field.</summary>
    public const int OperationResultFieldNumber = 1;
    /// <summary>
    /// UnknownResult is the zero value and counts as unset: it is never written, hashed or merged.
    /// </summary>
    private global::RwrResourceProxy.OperationResult operationResult_ = global::RwrResourceProxy.OperationResult.UnknownResult;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::RwrResourceProxy.OperationResult OperationResult {
      get { return operationResult_; }
      set {
        operationResult_ = value;
      }
    }

    /// <summary>Field number for the "Data" field.</summary>
    public const int DataFieldNumber = 2;
    private pb::ByteString data_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Data {
      get { return data_; }
      set {
        data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ErrorMessage" field.</summary>
    public const int ErrorMessageFieldNumber = 3;
    private string errorMessage_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ErrorMessage {
      get { return errorMessage_; }
      set {
        errorMessage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResourceReply);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResourceReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OperationResult != other.OperationResult) return false;
      // ByteString's == compares contents, not references.
      if (Data != other.Data) return false;
      if (ErrorMessage != other.ErrorMessage) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (OperationResult != global::RwrResourceProxy.OperationResult.UnknownResult) hash ^= OperationResult.GetHashCode();
      if (Data.Length != 0) hash ^= Data.GetHashCode();
      if (ErrorMessage.Length != 0) hash ^= ErrorMessage.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return "ResourceReply";
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (OperationResult != global::RwrResourceProxy.OperationResult.UnknownResult) {
        // Tag 8 = (field 1 << 3) | wire type 0 (varint) for the enum. Data uses tag 18 and
        // ErrorMessage uses 26.
        output.WriteRawTag(8);
        output.WriteEnum((int) OperationResult);
      }
      if (Data.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(Data);
      }
      if (ErrorMessage.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ErrorMessage);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OperationResult != global::RwrResourceProxy.OperationResult.UnknownResult) {
        // An enum costs its varint size plus 1 byte for the tag: a value below 128 gives 1 + 1 =
        // 2.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) OperationResult);
      }
      if (Data.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Data);
      }
      if (ErrorMessage.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ErrorMessage);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResourceReply other) {
      if (other == null) {
        return;
      }
      // Each field merges on its own, so a merge can leave a new result next to an older non-empty
      // ErrorMessage.
      if (other.OperationResult != global::RwrResourceProxy.OperationResult.UnknownResult) {
        OperationResult = other.OperationResult;
      }
      if (other.Data.Length != 0) {
        Data = other.Data;
      }
      if (other.ErrorMessage.Length != 0) {
        ErrorMessage = other.ErrorMessage;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The cast keeps numbers the enum does not name. Such a value stays in OperationResult
            // and is written back as read.
            OperationResult = (global::RwrResourceProxy.OperationResult) input.ReadEnum();
            break;
          }
          case 18: {
            Data = input.ReadBytes();
            break;
          }
          case 26: {
            ErrorMessage = input.ReadString();
            break;
          }
        }
      }
    }

  }

  public static class ResourceProxy
  {
    static readonly string __ServiceName = "rwr_resource_proxy.ResourceProxy";

    /// <summary>
    /// Messages travel as protobuf bytes: ToByteArray on send and the type's Parser on receive.
    /// </summary>
    static readonly grpc::Marshaller<global::RwrResourceProxy.ResourceRequest> __Marshaller_ResourceRequest = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::RwrResourceProxy.ResourceRequest.Parser.ParseFrom);
    static readonly grpc::Marshaller<global::RwrResourceProxy.ResourceReply> __Marshaller_ResourceReply = grpc::Marshallers.Create(arg => global::Google.Protobuf.MessageExtensions.ToByteArray(arg), global::RwrResourceProxy.ResourceReply.Parser.ParseFrom);

    /// <summary>
    /// Single unary call, one request and one reply. The full method name on the wire is
    /// "/rwr_resource_proxy.ResourceProxy/GetResource".
    /// </summary>
    static readonly grpc::Method<global::RwrResourceProxy.ResourceRequest, global::RwrResourceProxy.ResourceReply> __Method_GetResource = new grpc::Method<global::RwrResourceProxy.ResourceRequest, global::RwrResourceProxy.ResourceReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetResource",
        __Marshaller_ResourceRequest,
        __Marshaller_ResourceReply);

    /// <summary>Base class for server-side implementations of ResourceProxy</summary>
    [grpc::BindServiceMethod(typeof(ResourceProxy), "BindService")]
    public abstract class ResourceProxyBase
    {
      /// <summary>
      /// Unless overridden, every call fails with status Unimplemented and an empty detail.
      /// </summary>
      public virtual global::System.Threading.Tasks.Task<global::RwrResourceProxy.ResourceReply> GetResource(global::RwrResourceProxy.ResourceRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    public static grpc::ServerServiceDefinition BindService(ResourceProxyBase serviceImpl)
    {
      // Only GetResource is registered, and it is bound to the given instance's override.
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_GetResource, serviceImpl.GetResource).Build();
    }
  }

}

#endregion Designer generated code
