#pragma warning disable 0414, 1591
#region Designer generated code

using pb = global::Google.Protobuf;
using grpc = global::Grpc.Core;

namespace ReportingWebRenderer {
  #region 请求和响应消息定义

  /// <summary>
  /// 创建工作者池的响应消息
  /// </summary>
  public sealed class CreateWorkerPoolReply : pb::IMessage<CreateWorkerPoolReply> {
    /// <summary>
    /// One parser shared by all callers; its factory yields a fresh empty CreateWorkerPoolReply
    /// that the parser then fills through MergeFrom(CodedInputStream), so parsing never alters an
    /// existing instance.
    /// </summary>
    private static readonly pb::MessageParser<CreateWorkerPoolReply> _parser = new pb::MessageParser<CreateWorkerPoolReply>(() => new CreateWorkerPoolReply());
    /// <summary>
    /// Holds wire fields whose tags this class does not handle; it stays null until the first such
    /// field, and every method here either checks it for null or hands it to UnknownFieldSet
    /// helpers.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CreateWorkerPoolReply> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Index 12 is this message's position in the reflection descriptor's message list and must
      // match it, or reflection and the JSON text from ToString would describe a different
      // message.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[12]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface implementation, so code holding only an IMessage reaches the same
      // static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateWorkerPoolReply() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateWorkerPoolReply(CreateWorkerPoolReply other) : this() {
      // The string is immutable and the enum is a value type, so plain assignment yields an
      // independent copy; only the unknown-field set goes through Clone.
      workerPoolGuid_ = other.workerPoolGuid_;
      operationResult_ = other.operationResult_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateWorkerPoolReply Clone() {
      // Delegates to the copy constructor, so a field added to the class must also be copied there
      // for Clone to include it.
      return new CreateWorkerPoolReply(this);
    }

    /// <summary>Field number for the "WorkerPoolGuid" field.</summary>
    public const int WorkerPoolGuidFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string and can never become null because the setter rejects null; the
    /// Length checks in hashing, writing, sizing and merging rely on that.
    /// </summary>
    private string workerPoolGuid_ = "";
    /// <summary>
    /// 工作者池的唯一标识符
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string WorkerPoolGuid {
      get { return workerPoolGuid_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so assign "" to clear the GUID.
        workerPoolGuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "OperationResult" field.</summary>
    public const int OperationResultFieldNumber = 2;
    /// <summary>
    /// UnknownResult is the initial value and the one every hash, size, write and merge check below
    /// compares against.
    /// </summary>
    private global::ReportingWebRenderer.OperationResult operationResult_ = global::ReportingWebRenderer.OperationResult.UnknownResult;
    /// <summary>
    /// 操作结果
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.OperationResult OperationResult {
      get { return operationResult_; }
      set {
        operationResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns an object of any other type into null, which the typed overload then
      // reports as unequal.
      return Equals(other as CreateWorkerPoolReply);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CreateWorkerPoolReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The string == operator compares ordinally, so GUIDs that differ only in letter case count
      // as different.
      if (WorkerPoolGuid != other.WorkerPoolGuid) return false;
      if (OperationResult != other.OperationResult) return false;
      // The static object.Equals returns true when both sides are null, so two replies without
      // unknown fields compare equal on their known fields alone.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only fields away from their initial values; fields at those values
      // match in Equals as well, so equal messages still get equal hashes.
      int hash = 1;
      if (WorkerPoolGuid.Length != 0) hash ^= WorkerPoolGuid.GetHashCode();
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) hash ^= OperationResult.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A field equal to its initial value is not written at all. Empty GUID and UnknownResult
      // therefore cost zero bytes, and a reader cannot tell "unset" from "set to the initial
      // value".
      if (WorkerPoolGuid.Length != 0) {
        // Raw tag 10 is (field 1 << 3) | wire type 2, a length-prefixed value; WriteString puts
        // the UTF-8 byte length before the bytes.
        output.WriteRawTag(10);
        output.WriteString(WorkerPoolGuid);
      }
      // UnknownResult is the initial value, so a reply that sets no result serialises with no
      // OperationResult bytes. Success and failure results appear on the wire.
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        // Raw tag 16 is (field 2 << 3) | wire type 0, a varint, and the enum is sent as its
        // integer value.
        output.WriteRawTag(16);
        output.WriteEnum((int) OperationResult);
      }
      // Unknown fields kept from parsing are appended after the known ones, so a message passed
      // through this class keeps fields it cannot interpret.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (WorkerPoolGuid.Length != 0) {
        // The 1 is the tag byte; ComputeStringSize counts the length prefix plus the UTF-8 bytes,
        // so a GUID of "abc" adds 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkerPoolGuid);
      }
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        // Tag byte plus the enum value as a varint; a value below 128 fits in one byte, so it adds
        // 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) OperationResult);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CreateWorkerPoolReply other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Merging only copies fields that differ from their initial values. A merge can therefore
      // never reset a field back to "" or UnknownResult; assign the property directly for that.
      if (other.WorkerPoolGuid.Length != 0) {
        WorkerPoolGuid = other.WorkerPoolGuid;
      }
      if (other.OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        OperationResult = other.OperationResult;
      }
      // The unknown fields of both messages are combined rather than the target's being replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is exhausted, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including field 1 or 2 arriving with an unexpected wire type
            // such as tag 8, is stored untouched in the unknown-field set.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If field 1 appears more than once, each read overwrites the previous one, so the
            // last occurrence wins.
            WorkerPoolGuid = input.ReadString();
            break;
          }
          case 16: {
            // The cast accepts any integer, so a number naming no OperationResult member is kept
            // as that number and written back unchanged.
            OperationResult = (global::ReportingWebRenderer.OperationResult) input.ReadEnum();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 关闭工作者池的请求消息
  /// </summary>
  public sealed class ShutdownWorkerPoolRequest : pb::IMessage<ShutdownWorkerPoolRequest> {
    /// <summary>
    /// Shared parser for this request; each parse starts from a new instance holding an empty GUID,
    /// false and 0.
    /// </summary>
    private static readonly pb::MessageParser<ShutdownWorkerPoolRequest> _parser = new pb::MessageParser<ShutdownWorkerPoolRequest>(() => new ShutdownWorkerPoolRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShutdownWorkerPoolRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Index 13 must stay equal to this message's position in the reflection descriptor's message
      // list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownWorkerPoolRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownWorkerPoolRequest(ShutdownWorkerPoolRequest other) : this() {
      // All three fields are immutable or value types, so assignment copies them fully; the
      // unknown-field set is cloned.
      workerPoolGuid_ = other.workerPoolGuid_;
      waitForPendingRequest_ = other.waitForPendingRequest_;
      timeoutSec_ = other.timeoutSec_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownWorkerPoolRequest Clone() {
      return new ShutdownWorkerPoolRequest(this);
    }

    /// <summary>Field number for the "WorkerPoolGuid" field.</summary>
    public const int WorkerPoolGuidFieldNumber = 1;
    /// <summary>
    /// Never null because the setter enforces it, which lets WriteTo, CalculateSize and MergeFrom
    /// read Length without a null check.
    /// </summary>
    private string workerPoolGuid_ = "";
    /// <summary>
    /// 要关闭的工作者池GUID
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string WorkerPoolGuid {
      get { return workerPoolGuid_; }
      set {
        workerPoolGuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "WaitForPendingRequest" field.</summary>
    public const int WaitForPendingRequestFieldNumber = 2;
    /// <summary>
    /// false is the initial value and is never written, so a request that leaves the flag false
    /// carries no bytes for it.
    /// </summary>
    private bool waitForPendingRequest_;
    /// <summary>
    /// 是否等待正在处理的请求完成后再关闭
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool WaitForPendingRequest {
      get { return waitForPendingRequest_; }
      set {
        waitForPendingRequest_ = value;
      }
    }

    /// <summary>Field number for the "TimeoutSec" field.</summary>
    public const int TimeoutSecFieldNumber = 3;
    /// <summary>
    /// Sent as a plain int32 varint rather than zigzag-encoded, so 0 is omitted while a negative
    /// value costs ten bytes on the wire.
    /// </summary>
    private int timeoutSec_;
    /// <summary>
    /// 等待超时时间（秒）
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TimeoutSec {
      get { return timeoutSec_; }
      set {
        timeoutSec_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShutdownWorkerPoolRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShutdownWorkerPoolRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The GUID is compared ordinally, then the flag and the timeout by value.
      if (WorkerPoolGuid != other.WorkerPoolGuid) return false;
      if (WaitForPendingRequest != other.WaitForPendingRequest) return false;
      if (TimeoutSec != other.TimeoutSec) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A true flag or a non-zero timeout changes the hash, while false and 0 leave it as it was.
      if (WorkerPoolGuid.Length != 0) hash ^= WorkerPoolGuid.GetHashCode();
      if (WaitForPendingRequest != false) hash ^= WaitForPendingRequest.GetHashCode();
      if (TimeoutSec != 0) hash ^= TimeoutSec.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Example: GUID "p" with flag false and timeout 0 writes three bytes, tag 10, length 1 and
      // the character, because false and 0 are skipped.
      if (WorkerPoolGuid.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(WorkerPoolGuid);
      }
      if (WaitForPendingRequest != false) {
        // Tag 16 is field 2 as a varint; a true bool is written as the single byte 1.
        output.WriteRawTag(16);
        output.WriteBool(WaitForPendingRequest);
      }
      if (TimeoutSec != 0) {
        // Tag 24 is (field 3 << 3) | wire type 0; WriteInt32 sign-extends negatives, so -1 becomes
        // a ten-byte varint.
        output.WriteRawTag(24);
        output.WriteInt32(TimeoutSec);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (WorkerPoolGuid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkerPoolGuid);
      }
      if (WaitForPendingRequest != false) {
        // A bool costs its tag byte plus one value byte, hence the fixed 1 + 1 instead of a size
        // call.
        size += 1 + 1;
      }
      if (TimeoutSec != 0) {
        // Tag byte plus the varint: 30 adds 1 + 1 = 2, 300 adds 1 + 2 = 3, and any negative value
        // adds 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeoutSec);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShutdownWorkerPoolRequest other) {
      if (other == null) {
        return;
      }
      // Only non-initial values are copied, so a source with the flag false cannot turn a true
      // flag off, nor can a timeout of 0 clear an existing one.
      if (other.WorkerPoolGuid.Length != 0) {
        WorkerPoolGuid = other.WorkerPoolGuid;
      }
      if (other.WaitForPendingRequest != false) {
        WaitForPendingRequest = other.WaitForPendingRequest;
      }
      if (other.TimeoutSec != 0) {
        TimeoutSec = other.TimeoutSec;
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
          case 10: {
            // Tag 10 is field 1 as a length-prefixed string; the assignment goes through the
            // setter that rejects null.
            WorkerPoolGuid = input.ReadString();
            break;
          }
          // Tag 16 means the bool here but the timeout in ShutdownRequest, so tag cases must be
          // edited for each message on its own.
          case 16: {
            WaitForPendingRequest = input.ReadBool();
            break;
          }
          case 24: {
            // ReadInt32 reads a varint and keeps its low 32 bits, undoing the sign extension
            // WriteInt32 applied to negatives.
            TimeoutSec = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 关闭工作者池的响应消息
  /// </summary>
  public sealed class ShutdownWorkerPoolReply : pb::IMessage<ShutdownWorkerPoolReply> {
    /// <summary>
    /// Same field layout as CreateWorkerPoolReply, GUID as field 1 and result as field 2, so for
    /// equal values the two write identical bytes and either can parse the other's output.
    /// </summary>
    private static readonly pb::MessageParser<ShutdownWorkerPoolReply> _parser = new pb::MessageParser<ShutdownWorkerPoolReply>(() => new ShutdownWorkerPoolReply());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShutdownWorkerPoolReply> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Index 14 ties this class to its entry in the reflection descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownWorkerPoolReply() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownWorkerPoolReply(ShutdownWorkerPoolReply other) : this() {
      // Immutable string and value-type enum are assigned directly; only the unknown-field set is
      // cloned.
      workerPoolGuid_ = other.workerPoolGuid_;
      operationResult_ = other.operationResult_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownWorkerPoolReply Clone() {
      return new ShutdownWorkerPoolReply(this);
    }

    /// <summary>Field number for the "WorkerPoolGuid" field.</summary>
    public const int WorkerPoolGuidFieldNumber = 1;
    /// <summary>
    /// Never null; the empty string is the unset state, and it is left off the wire.
    /// </summary>
    private string workerPoolGuid_ = "";
    /// <summary>
    /// 工作者池的唯一标识符
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string WorkerPoolGuid {
      get { return workerPoolGuid_; }
      set {
        workerPoolGuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "OperationResult" field.</summary>
    public const int OperationResultFieldNumber = 2;
    /// <summary>
    /// A parsed reply still holds UnknownResult when the input carried no tag 16.
    /// </summary>
    private global::ReportingWebRenderer.OperationResult operationResult_ = global::ReportingWebRenderer.OperationResult.UnknownResult;
    /// <summary>
    /// 操作结果
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.OperationResult OperationResult {
      get { return operationResult_; }
      set {
        operationResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShutdownWorkerPoolReply);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShutdownWorkerPoolReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // An empty GUID is the same state whether assigned or never set, so such replies compare
      // equal when their results match.
      if (WorkerPoolGuid != other.WorkerPoolGuid) return false;
      if (OperationResult != other.OperationResult) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (WorkerPoolGuid.Length != 0) hash ^= WorkerPoolGuid.GetHashCode();
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) hash ^= OperationResult.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in field-number order, though the reader loops over tags and accepts them in
      // any order.
      if (WorkerPoolGuid.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(WorkerPoolGuid);
      }
      // As in CreateWorkerPoolReply, an unset (unknown) result writes nothing and only other results
      // reach the wire.
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        output.WriteRawTag(16);
        output.WriteEnum((int) OperationResult);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (WorkerPoolGuid.Length != 0) {
        // Mirrors WriteTo term by term; when a write condition changes, this must change with it
        // so the computed size matches the bytes written.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkerPoolGuid);
      }
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) OperationResult);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShutdownWorkerPoolReply other) {
      if (other == null) {
        return;
      }
      // An empty source GUID leaves the current GUID in place.
      if (other.WorkerPoolGuid.Length != 0) {
        WorkerPoolGuid = other.WorkerPoolGuid;
      }
      // A source holding UnknownResult never overwrites an existing result during a
      // merge.
      if (other.OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        OperationResult = other.OperationResult;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, such as field 2 sent as a length-prefixed value, go into the
            // unknown-field set rather than being rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            WorkerPoolGuid = input.ReadString();
            break;
          }
          case 16: {
            OperationResult = (global::ReportingWebRenderer.OperationResult) input.ReadEnum();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 关闭服务的请求消息
  /// </summary>
  public sealed class ShutdownRequest : pb::IMessage<ShutdownRequest> {
    /// <summary>
    /// Parser for the service-wide shutdown request; it has no GUID, so the flag is field 1 and the
    /// timeout field 2.
    /// </summary>
    private static readonly pb::MessageParser<ShutdownRequest> _parser = new pb::MessageParser<ShutdownRequest>(() => new ShutdownRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShutdownRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Index 15 in the reflection descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[15]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownRequest(ShutdownRequest other) : this() {
      waitForPendingRequests_ = other.waitForPendingRequests_;
      timeoutSec_ = other.timeoutSec_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownRequest Clone() {
      return new ShutdownRequest(this);
    }

    /// <summary>Field number for the "WaitForPendingRequests" field.</summary>
    public const int WaitForPendingRequestsFieldNumber = 1;
    /// <summary>
    /// The name is plural here and singular in ShutdownWorkerPoolRequest; both are bools, but they
    /// sit at different field numbers.
    /// </summary>
    private bool waitForPendingRequests_;
    /// <summary>
    /// 是否等待正在处理的请求完成后再关闭
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool WaitForPendingRequests {
      get { return waitForPendingRequests_; }
      set {
        waitForPendingRequests_ = value;
      }
    }

    /// <summary>Field number for the "TimeoutSec" field.</summary>
    public const int TimeoutSecFieldNumber = 2;
    /// <summary>
    /// The tags in WriteTo and MergeFrom are written as literals, so changing this constant alone
    /// does not change the wire format.
    /// </summary>
    private int timeoutSec_;
    /// <summary>
    /// 等待超时时间（秒）
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TimeoutSec {
      get { return timeoutSec_; }
      set {
        timeoutSec_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShutdownRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShutdownRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WaitForPendingRequests != other.WaitForPendingRequests) return false;
      if (TimeoutSec != other.TimeoutSec) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (WaitForPendingRequests != false) hash ^= WaitForPendingRequests.GetHashCode();
      if (TimeoutSec != 0) hash ^= TimeoutSec.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (WaitForPendingRequests != false) {
        // Tag 8 is (field 1 << 3) | wire type 0; with the flag false and timeout 0 the message
        // writes no bytes at all.
        output.WriteRawTag(8);
        output.WriteBool(WaitForPendingRequests);
      }
      if (TimeoutSec != 0) {
        // Tag 16 carries the timeout here, whereas in ShutdownWorkerPoolRequest the same tag
        // carries the bool, so the bytes of one do not parse correctly as the other.
        output.WriteRawTag(16);
        output.WriteInt32(TimeoutSec);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (WaitForPendingRequests != false) {
        // Tag byte plus one value byte; with the flag true and TimeoutSec 10 the whole message is
        // 2 + 2 = 4 bytes.
        size += 1 + 1;
      }
      if (TimeoutSec != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeoutSec);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShutdownRequest other) {
      if (other == null) {
        return;
      }
      // Only a true flag is copied, so merging can set the flag but never clear it.
      if (other.WaitForPendingRequests != false) {
        WaitForPendingRequests = other.WaitForPendingRequests;
      }
      if (other.TimeoutSec != 0) {
        TimeoutSec = other.TimeoutSec;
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
          // Field 1 as a varint; a field 1 sent as a length-prefixed value (tag 10) falls to the
          // default case instead.
          case 8: {
            WaitForPendingRequests = input.ReadBool();
            break;
          }
          case 16: {
            TimeoutSec = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 关闭服务的响应消息
  /// </summary>
  public sealed class ShutdownReply : pb::IMessage<ShutdownReply> {
    /// <summary>
    /// Carries only the result, as field 1, so its tag is 8 rather than the 16 used for the result
    /// in the pool replies.
    /// </summary>
    private static readonly pb::MessageParser<ShutdownReply> _parser = new pb::MessageParser<ShutdownReply>(() => new ShutdownReply());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShutdownReply> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Index 16 in the reflection descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[16]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownReply() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownReply(ShutdownReply other) : this() {
      // The value-type result is copied by assignment and the unknown fields are cloned.
      operationResult_ = other.operationResult_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShutdownReply Clone() {
      return new ShutdownReply(this);
    }

    /// <summary>Field number for the "OperationResult" field.</summary>
    public const int OperationResultFieldNumber = 1;
    /// <summary>
    /// A reply parsed from empty input keeps this initial UnknownResult.
    /// </summary>
    private global::ReportingWebRenderer.OperationResult operationResult_ = global::ReportingWebRenderer.OperationResult.UnknownResult;
    /// <summary>
    /// 操作结果
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.OperationResult OperationResult {
      get { return operationResult_; }
      set {
        operationResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShutdownReply);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShutdownReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Only the result and the unknown fields decide equality.
      if (OperationResult != other.OperationResult) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An unset reply without unknown fields hashes to the starting value 1.
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) hash ^= OperationResult.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A shutdown reply with no result set serialises to an empty message when there are no unknown fields.
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        output.WriteRawTag(8);
        output.WriteEnum((int) OperationResult);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        // Tag byte plus the varint enum value; an unset reply without unknown fields has size 0.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) OperationResult);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShutdownReply other) {
      if (other == null) {
        return;
      }
      // A merge never overwrites an earlier result with UnknownResult.
      if (other.OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        OperationResult = other.OperationResult;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag 16 taken from a pool reply's result lands here, because this message handles
            // only field 1.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Tag 8 is field 1 as a varint; the cast keeps numbers that name no OperationResult
            // member.
            OperationResult = (global::ReportingWebRenderer.OperationResult) input.ReadEnum();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
