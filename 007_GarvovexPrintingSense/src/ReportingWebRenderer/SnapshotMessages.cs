/*
 * Defines two protobuf messages that travel as a pair: SnapshotRequest carries the parameters for
 * one snapshot (worker pool, request id, cookies, page size, zoom, dpi, timeouts, strategy
 * settings, reload mode and sticky id), and SnapshotReply carries the outcome (format, content,
 * result code, metrics, error text). Each class follows the same cycle: the static Parser builds
 * an empty instance and fills it through MergeFrom(CodedInputStream), and WriteTo and
 * CalculateSize produce and size the same bytes. MergeFrom(other) layers one instance over
 * another. Fields holding the proto3 default (empty string, zero, null sub-message, zero enum) are
 * skipped when writing, sizing, hashing and merging. Tags that no case recognises are kept in
 * _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ReportingWebRenderer {

  #region Messages
  /// <summary>
  ///  ****************************************************
  ///  Requests
  ///  ****************************************************
  /// </summary>
  public sealed class SnapshotRequest : pb::IMessage<SnapshotRequest> {
    /// <summary>
    /// One parser shared by every caller; its factory only creates an empty SnapshotRequest, and
    /// all decoding happens in MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SnapshotRequest> _parser = new pb::MessageParser<SnapshotRequest>(() => new SnapshotRequest());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in; while null, nothing extra is
    /// written, sized or hashed.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<SnapshotRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is fetched by position in the reflection descriptor's message list, so this
      // index has to stay in step with the order of messages in that schema description.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[29]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SnapshotRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SnapshotRequest(SnapshotRequest other) : this() {
      workerPoolGuid_ = other.workerPoolGuid_;
      requestId_ = other.requestId_;
      cookies_ = other.cookies_.Clone();
      width_ = other.width_;
      height_ = other.height_;
      zoom_ = other.zoom_;
      dpi_ = other.dpi_;
      timeoutMsec_ = other.timeoutMsec_;
      timeoutJsMsec_ = other.timeoutJsMsec_;
      // A null sub-message stays null in the copy, keeping "absent" distinct from an empty
      // StrategyParam.
      strategyParam_ = other.strategyParam_ != null ? other.strategyParam_.Clone() : null;
      browserReloadType_ = other.browserReloadType_;
      browserStickyId_ = other.browserStickyId_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SnapshotRequest Clone() {
      return new SnapshotRequest(this);
    }

    /// <summary>Field number for the "worker_pool_guid" field.</summary>
    public const int WorkerPoolGuidFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string and the setter rejects null with CheckNotNull, so the Length
    /// checks in WriteTo, CalculateSize, MergeFrom and GetHashCode never see null.
    /// </summary>
    private string workerPoolGuid_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string WorkerPoolGuid {
      get { return workerPoolGuid_; }
      set {
        workerPoolGuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "request_id" field.</summary>
    public const int RequestIdFieldNumber = 2;
    private string requestId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string RequestId {
      get { return requestId_; }
      set {
        requestId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cookies" field.</summary>
    public const int CookiesFieldNumber = 3;
    /// <summary>
    /// 26 is the tag for field 3 with the length-delimited wire type ((3 &lt;&lt; 3) | 2 = 26);
    /// each cookie is written as its own tagged entry rather than as one packed block.
    /// </summary>
    private static readonly pb::FieldCodec<global::ReportingWebRenderer.Cookie> _repeated_cookies_codec
        = pb::FieldCodec.ForMessage(26, global::ReportingWebRenderer.Cookie.Parser);
    /// <summary>
    /// Read-only with no setter: callers change the list in place, and MergeFrom appends to it
    /// rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::ReportingWebRenderer.Cookie> cookies_ = new pbc::RepeatedField<global::ReportingWebRenderer.Cookie>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::ReportingWebRenderer.Cookie> Cookies {
      get { return cookies_; }
    }

    /// <summary>Field number for the "width" field.</summary>
    public const int WidthFieldNumber = 4;
    private int width_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int Width {
      get { return width_; }
      set {
        width_ = value;
      }
    }

    /// <summary>Field number for the "height" field.</summary>
    public const int HeightFieldNumber = 5;
    private int height_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int Height {
      get { return height_; }
      set {
        height_ = value;
      }
    }

    /// <summary>Field number for the "zoom" field.</summary>
    public const int ZoomFieldNumber = 6;
    /// <summary>
    /// A zoom of 0 counts as unset and is not written; -0.0 also compares equal to 0D in the checks
    /// below, so it is treated the same way.
    /// </summary>
    private double zoom_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public double Zoom {
      get { return zoom_; }
      set {
        zoom_ = value;
      }
    }

    /// <summary>Field number for the "dpi" field.</summary>
    public const int DpiFieldNumber = 7;
    private int dpi_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int Dpi {
      get { return dpi_; }
      set {
        dpi_ = value;
      }
    }

    /// <summary>Field number for the "timeout_msec" field.</summary>
    public const int TimeoutMsecFieldNumber = 8;
    private int timeoutMsec_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int TimeoutMsec {
      get { return timeoutMsec_; }
      set {
        timeoutMsec_ = value;
      }
    }

    /// <summary>Field number for the "timeout_js_msec" field.</summary>
    public const int TimeoutJsMsecFieldNumber = 9;
    private int timeoutJsMsec_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int TimeoutJsMsec {
      get { return timeoutJsMsec_; }
      set {
        timeoutJsMsec_ = value;
      }
    }

    /// <summary>Field number for the "strategy_param" field.</summary>
    public const int StrategyParamFieldNumber = 10;
    /// <summary>
    /// Null means the field is absent; a non-null but empty StrategyParam is still written, as tag
    /// 82 followed by a zero-length body.
    /// </summary>
    private global::ReportingWebRenderer.StrategyParam strategyParam_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::ReportingWebRenderer.StrategyParam StrategyParam {
      get { return strategyParam_; }
      set {
        strategyParam_ = value;
      }
    }

    /// <summary>Field number for the "browser_reload_type" field.</summary>
    public const int BrowserReloadTypeFieldNumber = 12;
    /// <summary>
    /// BrowserReloadType.NoReload is the proto3 default: it is never written to the wire, and a reader
    /// that sees no field 12 gets NoReload back.
    /// </summary>
    private global::ReportingWebRenderer.BrowserReloadType browserReloadType_ = global::ReportingWebRenderer.BrowserReloadType.NoReload;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::ReportingWebRenderer.BrowserReloadType BrowserReloadType {
      get { return browserReloadType_; }
      set {
        browserReloadType_ = value;
      }
    }

    /// <summary>Field number for the "browser_sticky_id" field.</summary>
    public const int BrowserStickyIdFieldNumber = 13;
    private string browserStickyId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string BrowserStickyId {
      get { return browserStickyId_; }
      set {
        browserStickyId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      // The `as` cast turns an object of any other type into null, which the typed overload
      // answers with false.
      return Equals(other as SnapshotRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(SnapshotRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WorkerPoolGuid != other.WorkerPoolGuid) return false;
      if (RequestId != other.RequestId) return false;
      // RepeatedField equality compares the cookies element by element in order, so the same
      // cookies in a different order make the messages unequal.
      if(!cookies_.Equals(other.cookies_)) return false;
      if (Width != other.Width) return false;
      if (Height != other.Height) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Zoom, other.Zoom)) return false;
      if (Dpi != other.Dpi) return false;
      if (TimeoutMsec != other.TimeoutMsec) return false;
      if (TimeoutJsMsec != other.TimeoutJsMsec) return false;
      // object.Equals returns true when both sides are null and false when only one is, before
      // calling StrategyParam's own Equals.
      if (!object.Equals(StrategyParam, other.StrategyParam)) return false;
      if (BrowserReloadType != other.BrowserReloadType) return false;
      if (BrowserStickyId != other.BrowserStickyId) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. XOR lets equal hashes cancel:
      // with Width = 5 and Height = 5 the result is 1 ^ 5 ^ 5 = 1, the same as with neither set.
      int hash = 1;
      if (WorkerPoolGuid.Length != 0) hash ^= WorkerPoolGuid.GetHashCode();
      if (RequestId.Length != 0) hash ^= RequestId.GetHashCode();
      hash ^= cookies_.GetHashCode();
      if (Width != 0) hash ^= Width.GetHashCode();
      if (Height != 0) hash ^= Height.GetHashCode();
      if (Zoom != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Zoom);
      if (Dpi != 0) hash ^= Dpi.GetHashCode();
      if (TimeoutMsec != 0) hash ^= TimeoutMsec.GetHashCode();
      if (TimeoutJsMsec != 0) hash ^= TimeoutJsMsec.GetHashCode();
      if (strategyParam_ != null) hash ^= StrategyParam.GetHashCode();
      if (BrowserReloadType != global::ReportingWebRenderer.BrowserReloadType.NoReload) hash ^= BrowserReloadType.GetHashCode();
      if (BrowserStickyId.Length != 0) hash ^= BrowserStickyId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      // Produces the JSON diagnostic text of the message, intended for logging rather than as a
      // wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (WorkerPoolGuid.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(WorkerPoolGuid);
      }
      if (RequestId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(RequestId);
      }
      // The repeated field writes its own tag before each cookie and writes nothing when the list
      // is empty.
      cookies_.WriteTo(output, _repeated_cookies_codec);
      if (Width != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Width);
      }
      if (Height != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Height);
      }
      if (Zoom != 0D) {
        // Zoom is written as a fixed 8-byte little-endian double, never as a varint.
        output.WriteRawTag(49);
        output.WriteDouble(Zoom);
      }
      if (Dpi != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Dpi);
      }
      if (TimeoutMsec != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(TimeoutMsec);
      }
      if (TimeoutJsMsec != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(TimeoutJsMsec);
      }
      // Presence is decided by null alone, not by whether the StrategyParam holds any data.
      if (strategyParam_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(StrategyParam);
      }
      if (BrowserReloadType != global::ReportingWebRenderer.BrowserReloadType.NoReload) {
        output.WriteRawTag(96);
        // The enum goes out as the varint of its integer value.
        output.WriteEnum((int) BrowserReloadType);
      }
      if (BrowserStickyId.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(BrowserStickyId);
      }
      // Unknown fields are always appended after the known ones, so if they were interleaved in
      // the original input, the re-encoded byte order differs even though the content is the same.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (WorkerPoolGuid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkerPoolGuid);
      }
      if (RequestId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RequestId);
      }
      size += cookies_.CalculateSize(_repeated_cookies_codec);
      if (Width != 0) {
        // ComputeInt32Size gives the varint length: Width 1024 takes 2 bytes (3 with the tag), and
        // any negative value is sign-extended to 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Width);
      }
      if (Height != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Height);
      }
      if (Zoom != 0D) {
        // 1 tag byte plus the fixed 8 bytes of the double, whatever its value.
        size += 1 + 8;
      }
      if (Dpi != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Dpi);
      }
      if (TimeoutMsec != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeoutMsec);
      }
      if (TimeoutJsMsec != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeoutJsMsec);
      }
      if (strategyParam_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StrategyParam);
      }
      if (BrowserReloadType != global::ReportingWebRenderer.BrowserReloadType.NoReload) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) BrowserReloadType);
      }
      if (BrowserStickyId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BrowserStickyId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(SnapshotRequest other) {
      if (other == null) {
        return;
      }
      if (other.WorkerPoolGuid.Length != 0) {
        WorkerPoolGuid = other.WorkerPoolGuid;
      }
      if (other.RequestId.Length != 0) {
        RequestId = other.RequestId;
      }
      cookies_.Add(other.cookies_);
      if (other.Width != 0) {
        Width = other.Width;
      }
      if (other.Height != 0) {
        Height = other.Height;
      }
      if (other.Zoom != 0D) {
        Zoom = other.Zoom;
      }
      if (other.Dpi != 0) {
        Dpi = other.Dpi;
      }
      if (other.TimeoutMsec != 0) {
        TimeoutMsec = other.TimeoutMsec;
      }
      if (other.TimeoutJsMsec != 0) {
        TimeoutJsMsec = other.TimeoutJsMsec;
      }
      if (other.strategyParam_ != null) {
        // An empty StrategyParam is created and merged into, rather than taking other's instance,
        // so the two messages never share one sub-message.
        if (strategyParam_ == null) {
          StrategyParam = new global::ReportingWebRenderer.StrategyParam();
        }
        StrategyParam.MergeFrom(other.StrategyParam);
      }
      if (other.BrowserReloadType != global::ReportingWebRenderer.BrowserReloadType.NoReload) {
        BrowserReloadType = other.BrowserReloadType;
      }
      if (other.BrowserStickyId.Length != 0) {
        BrowserStickyId = other.BrowserStickyId;
      }
      // Unknown fields from both sides are combined, and the result stays null when neither side
      // has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            WorkerPoolGuid = input.ReadString();
            break;
          }
          case 18: {
            RequestId = input.ReadString();
            break;
          }
          case 26: {
            // Each occurrence of tag 26 appends one cookie to whatever the list already holds.
            cookies_.AddEntriesFrom(input, _repeated_cookies_codec);
            break;
          }
          case 32: {
            Width = input.ReadInt32();
            break;
          }
          case 40: {
            Height = input.ReadInt32();
            break;
          }
          case 49: {
            Zoom = input.ReadDouble();
            break;
          }
          case 56: {
            Dpi = input.ReadInt32();
            break;
          }
          case 64: {
            TimeoutMsec = input.ReadInt32();
            break;
          }
          case 72: {
            TimeoutJsMsec = input.ReadInt32();
            break;
          }
          case 82: {
            // A StrategyParam already set, whether before parsing or by an earlier tag 82, is
            // merged into rather than replaced.
            if (strategyParam_ == null) {
              StrategyParam = new global::ReportingWebRenderer.StrategyParam();
            }
            input.ReadMessage(StrategyParam);
            break;
          }
          case 96: {
            // The read number is cast without checking, so a value outside the enum's named
            // members is kept as is.
            BrowserReloadType = (global::ReportingWebRenderer.BrowserReloadType) input.ReadEnum();
            break;
          }
          case 106: {
            BrowserStickyId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///  ****************************************************
  ///  Responses
  ///  ****************************************************
  /// </summary>
  public sealed class SnapshotReply : pb::IMessage<SnapshotReply> {
    /// <summary>
    /// Shared parser for replies; as with the request, decoding is done by
    /// MergeFrom(CodedInputStream) on the fresh instance.
    /// </summary>
    private static readonly pb::MessageParser<SnapshotReply> _parser = new pb::MessageParser<SnapshotReply>(() => new SnapshotReply());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<SnapshotReply> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Positional lookup in the same reflection message list as the request, so it depends on the
      // same schema ordering.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[30]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SnapshotReply() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SnapshotReply(SnapshotReply other) : this() {
      workerPoolGuid_ = other.workerPoolGuid_;
      requestId_ = other.requestId_;
      format_ = other.format_;
      content_ = other.content_ != null ? other.content_.Clone() : null;
      operationResult_ = other.operationResult_;
      snapshotMetrics_ = other.snapshotMetrics_ != null ? other.snapshotMetrics_.Clone() : null;
      errorMessage_ = other.errorMessage_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public SnapshotReply Clone() {
      return new SnapshotReply(this);
    }

    /// <summary>Field number for the "worker_pool_guid" field.</summary>
    public const int WorkerPoolGuidFieldNumber = 1;
    private string workerPoolGuid_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string WorkerPoolGuid {
      get { return workerPoolGuid_; }
      set {
        workerPoolGuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "request_id" field.</summary>
    public const int RequestIdFieldNumber = 2;
    private string requestId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string RequestId {
      get { return requestId_; }
      set {
        requestId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "format" field.</summary>
    public const int FormatFieldNumber = 3;
    private string format_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string Format {
      get { return format_; }
      set {
        format_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "content" field.</summary>
    public const int ContentFieldNumber = 4;
    /// <summary>
    /// Null means the reply carries no content; an empty Content instance is still written as tag
    /// 34 with a zero-length body.
    /// </summary>
    private global::ReportingWebRenderer.Content content_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::ReportingWebRenderer.Content Content {
      get { return content_; }
      set {
        content_ = value;
      }
    }

    /// <summary>Field number for the "operation_result" field.</summary>
    public const int OperationResultFieldNumber = 5;
    /// <summary>
    /// OperationResult.UnknownResult is the zero value of the enum, so a reply that never sets the
    /// result, or a sender that omits field 5, reads back as UnknownResult rather than success.
    /// </summary>
    private global::ReportingWebRenderer.OperationResult operationResult_ = global::ReportingWebRenderer.OperationResult.UnknownResult;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::ReportingWebRenderer.OperationResult OperationResult {
      get { return operationResult_; }
      set {
        operationResult_ = value;
      }
    }

    /// <summary>Field number for the "snapshotMetrics" field.</summary>
    public const int SnapshotMetricsFieldNumber = 6;
    /// <summary>
    /// Null when no metrics were sent; presence is decided by null in every method below.
    /// </summary>
    private global::ReportingWebRenderer.SnapshotMetrics snapshotMetrics_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::ReportingWebRenderer.SnapshotMetrics SnapshotMetrics {
      get { return snapshotMetrics_; }
      set {
        snapshotMetrics_ = value;
      }
    }

    /// <summary>Field number for the "error_message" field.</summary>
    public const int ErrorMessageFieldNumber = 7;
    /// <summary>
    /// Never null, because the setter rejects null; empty means no error text is written.
    /// </summary>
    private string errorMessage_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string ErrorMessage {
      get { return errorMessage_; }
      set {
        errorMessage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as SnapshotReply);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(SnapshotReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WorkerPoolGuid != other.WorkerPoolGuid) return false;
      if (RequestId != other.RequestId) return false;
      if (Format != other.Format) return false;
      if (!object.Equals(Content, other.Content)) return false;
      if (OperationResult != other.OperationResult) return false;
      if (!object.Equals(SnapshotMetrics, other.SnapshotMetrics)) return false;
      if (ErrorMessage != other.ErrorMessage) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Same XOR scheme as the request: start at 1 and fold in only the fields holding non-default
      // values, so equal hashes from two fields can cancel.
      int hash = 1;
      if (WorkerPoolGuid.Length != 0) hash ^= WorkerPoolGuid.GetHashCode();
      if (RequestId.Length != 0) hash ^= RequestId.GetHashCode();
      if (Format.Length != 0) hash ^= Format.GetHashCode();
      if (content_ != null) hash ^= Content.GetHashCode();
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) hash ^= OperationResult.GetHashCode();
      if (snapshotMetrics_ != null) hash ^= SnapshotMetrics.GetHashCode();
      if (ErrorMessage.Length != 0) hash ^= ErrorMessage.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (WorkerPoolGuid.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(WorkerPoolGuid);
      }
      if (RequestId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(RequestId);
      }
      if (Format.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Format);
      }
      // Presence is decided by null only, not by the Content's own data.
      if (content_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Content);
      }
      // UnknownResult is the default and is not written, so a reply carrying only an error message has
      // no field 5 on the wire at all; readers must treat its absence as UnknownResult.
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        output.WriteRawTag(40);
        output.WriteEnum((int) OperationResult);
      }
      if (snapshotMetrics_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(SnapshotMetrics);
      }
      if (ErrorMessage.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(ErrorMessage);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (WorkerPoolGuid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkerPoolGuid);
      }
      if (RequestId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RequestId);
      }
      if (Format.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Format);
      }
      if (content_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Content);
      }
      if (OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) OperationResult);
      }
      if (snapshotMetrics_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SnapshotMetrics);
      }
      if (ErrorMessage.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ErrorMessage);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(SnapshotReply other) {
      if (other == null) {
        return;
      }
      if (other.WorkerPoolGuid.Length != 0) {
        WorkerPoolGuid = other.WorkerPoolGuid;
      }
      if (other.RequestId.Length != 0) {
        RequestId = other.RequestId;
      }
      if (other.Format.Length != 0) {
        Format = other.Format;
      }
      if (other.content_ != null) {
        // A fresh Content is created and merged into, so after the merge this reply does not hold
        // other's instance.
        if (content_ == null) {
          Content = new global::ReportingWebRenderer.Content();
        }
        Content.MergeFrom(other.Content);
      }
      if (other.OperationResult != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        OperationResult = other.OperationResult;
      }
      if (other.snapshotMetrics_ != null) {
        if (snapshotMetrics_ == null) {
          SnapshotMetrics = new global::ReportingWebRenderer.SnapshotMetrics();
        }
        SnapshotMetrics.MergeFrom(other.SnapshotMetrics);
      }
      if (other.ErrorMessage.Length != 0) {
        ErrorMessage = other.ErrorMessage;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            WorkerPoolGuid = input.ReadString();
            break;
          }
          case 18: {
            RequestId = input.ReadString();
            break;
          }
          case 26: {
            Format = input.ReadString();
            break;
          }
          case 34: {
            // If Content is already present, a second tag 34 merges into it field by field rather
            // than starting a new one.
            if (content_ == null) {
              Content = new global::ReportingWebRenderer.Content();
            }
            input.ReadMessage(Content);
            break;
          }
          case 40: {
            // An undefined result number is cast as is and kept, not mapped to UnknownResult.
            OperationResult = (global::ReportingWebRenderer.OperationResult) input.ReadEnum();
            break;
          }
          case 50: {
            // SnapshotMetrics follows the same rule: create it on the first tag 50, then merge any
            // later occurrences into that instance.
            if (snapshotMetrics_ == null) {
              SnapshotMetrics = new global::ReportingWebRenderer.SnapshotMetrics();
            }
            input.ReadMessage(SnapshotMetrics);
            break;
          }
          case 58: {
            ErrorMessage = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
