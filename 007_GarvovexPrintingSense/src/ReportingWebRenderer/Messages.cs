// Messages of the reporting web renderer contract that the other files of this folder leave out, one revision with Request.cs's enums.
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace ReportingWebRenderer {

  /// <summary>
  /// Asks the renderer for a pool of browser workers that load one page and answer snapshot requests.
  /// </summary>
  public sealed partial class CreateWorkerPoolRequest : pb::IMessage<CreateWorkerPoolRequest> {
    /// <summary>
    /// One parser is shared by every caller; its factory gives each parse a new empty message to
    /// fill.
    /// </summary>
    private static readonly pb::MessageParser<CreateWorkerPoolRequest> _parser = new pb::MessageParser<CreateWorkerPoolRequest>(() => new CreateWorkerPoolRequest());
    /// <summary>
    /// Fields read from the wire that this revision does not know. They are kept so that WriteTo
    /// sends them on unchanged, and they take part in Equals and GetHashCode.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CreateWorkerPoolRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 4 is this message's position in the descriptor's message list; it has to follow any
      // reordering of the messages there.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateWorkerPoolRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateWorkerPoolRequest(CreateWorkerPoolRequest other) : this() {
      // Strings are immutable, so the copy shares them. The cookie list and the Strategy and
      // ResourceRouting messages are cloned, so changing the copy never touches the original.
      url_ = other.url_;
      // Cloning a repeated field of messages clones each cookie as well, not only the list.
      cookies_ = other.cookies_.Clone();
      // A null Strategy stays null in the copy: an absent sub-message is not turned into an empty
      // one.
      strategy_ = other.strategy_ != null ? other.strategy_.Clone() : null;
      minWorkerNumber_ = other.minWorkerNumber_;
      maxWorkerNumber_ = other.maxWorkerNumber_;
      maxPendingRequest_ = other.maxPendingRequest_;
      slidingTimeoutSec_ = other.slidingTimeoutSec_;
      strategyVersion_ = other.strategyVersion_;
      shutdownMode_ = other.shutdownMode_;
      resourceRouting_ = other.resourceRouting_ != null ? other.resourceRouting_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateWorkerPoolRequest Clone() {
      return new CreateWorkerPoolRequest(this);
    }

    /// <summary>Field number for the "Url" field.</summary>
    public const int UrlFieldNumber = 1;
    /// <summary>
    /// String fields start as "" and never hold null. Proto3 keeps no separate unset state for
    /// them, so "" is both the default and what a missing field reads as.
    /// </summary>
    private string url_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Url {
      get { return url_; }
      set {
        // CheckNotNull throws ArgumentNullException for null; a caller clears the field by
        // assigning "".
        url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Cookies" field.</summary>
    public const int CookiesFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2 (2 &lt;&lt; 3 | 2 = 18), so each cookie goes on the wire
    /// as its own length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::ReportingWebRenderer.Cookie> _repeated_cookies__codec
        = pb::FieldCodec.ForMessage(18, global::ReportingWebRenderer.Cookie.Parser);
    /// <summary>
    /// The list is readonly and has no setter: callers add to it or clear it but cannot replace it.
    /// </summary>
    private readonly pbc::RepeatedField<global::ReportingWebRenderer.Cookie> cookies_ = new pbc::RepeatedField<global::ReportingWebRenderer.Cookie>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ReportingWebRenderer.Cookie> Cookies {
      get { return cookies_; }
    }

    /// <summary>Field number for the "Strategy" field.</summary>
    public const int StrategyFieldNumber = 3;
    /// <summary>
    /// Null means no strategy was sent. Unlike the scalar fields, a sub-message keeps the
    /// difference between absent and present but empty.
    /// </summary>
    private global::ReportingWebRenderer.WorkerPoolStrategy strategy_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.WorkerPoolStrategy Strategy {
      get { return strategy_; }
      set {
        strategy_ = value;
      }
    }

    /// <summary>Field number for the "MinWorkerNumber" field.</summary>
    public const int MinWorkerNumberFieldNumber = 4;
    /// <summary>
    /// Unsigned, so a negative count cannot be set. 0 is the default and is never written, so a
    /// reader cannot tell 0 from a missing field.
    /// </summary>
    private uint minWorkerNumber_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MinWorkerNumber {
      get { return minWorkerNumber_; }
      set {
        minWorkerNumber_ = value;
      }
    }

    /// <summary>Field number for the "MaxWorkerNumber" field.</summary>
    public const int MaxWorkerNumberFieldNumber = 5;
    private uint maxWorkerNumber_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaxWorkerNumber {
      get { return maxWorkerNumber_; }
      set {
        maxWorkerNumber_ = value;
      }
    }

    /// <summary>Field number for the "MaxPendingRequest" field.</summary>
    public const int MaxPendingRequestFieldNumber = 6;
    /// <summary>
    /// This field is signed. A negative value is still sent, but as a 10-byte varint, because int32
    /// values are sign-extended to 64 bits on the wire.
    /// </summary>
    private int maxPendingRequest_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxPendingRequest {
      get { return maxPendingRequest_; }
      set {
        maxPendingRequest_ = value;
      }
    }

    /// <summary>Field number for the "SlidingTimeoutSec" field.</summary>
    public const int SlidingTimeoutSecFieldNumber = 7;
    private int slidingTimeoutSec_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SlidingTimeoutSec {
      get { return slidingTimeoutSec_; }
      set {
        slidingTimeoutSec_ = value;
      }
    }

    /// <summary>Field number for the "StrategyVersion" field.</summary>
    public const int StrategyVersionFieldNumber = 8;
    private int strategyVersion_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StrategyVersion {
      get { return strategyVersion_; }
      set {
        strategyVersion_ = value;
      }
    }

    /// <summary>Field number for the "ShutdownMode" field.</summary>
    public const int ShutdownModeFieldNumber = 9;
    /// <summary>
    /// OnDemand is the only named value and also the default, so WriteTo leaves out field 9 for it.
    /// A different number received from a sender is kept and written back.
    /// </summary>
    private global::ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode shutdownMode_ = global::ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode.OnDemand;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode ShutdownMode {
      get { return shutdownMode_; }
      set {
        shutdownMode_ = value;
      }
    }

    /// <summary>Field number for the "ResourceRouting" field.</summary>
    public const int ResourceRoutingFieldNumber = 10;
    /// <summary>
    /// Null means no routing was sent; it is written only when set.
    /// </summary>
    private global::ReportingWebRenderer.ResourceRouting resourceRouting_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ResourceRouting ResourceRouting {
      get { return resourceRouting_; }
      set {
        resourceRouting_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any other type, and null, compare unequal through the as cast.
      return Equals(other as CreateWorkerPoolRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CreateWorkerPoolRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String comparison here is ordinal and by content.
      if (Url != other.Url) return false;
      // Repeated fields compare element by element in order, so the same cookies in another order
      // make the messages unequal.
      if(!cookies_.Equals(other.cookies_)) return false;
      // object.Equals treats two absent strategies as equal, but an absent one and an empty one as
      // unequal.
      if (!object.Equals(Strategy, other.Strategy)) return false;
      if (MinWorkerNumber != other.MinWorkerNumber) return false;
      if (MaxWorkerNumber != other.MaxWorkerNumber) return false;
      if (MaxPendingRequest != other.MaxPendingRequest) return false;
      if (SlidingTimeoutSec != other.SlidingTimeoutSec) return false;
      if (StrategyVersion != other.StrategyVersion) return false;
      if (ShutdownMode != other.ShutdownMode) return false;
      if (!object.Equals(ResourceRouting, other.ResourceRouting)) return false;
      // Unknown fields count as well, so two messages that differ only in fields this revision
      // cannot see still compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1, and each field is XORed in only when it is not at its default. A
      // field at its default therefore adds nothing, and messages that Equals calls equal hash
      // alike.
      int hash = 1;
      if (Url.Length != 0) hash ^= Url.GetHashCode();
      // The cookie list is hashed even when empty. An empty list always gives the same value, so
      // this keeps equal messages equal.
      hash ^= cookies_.GetHashCode();
      if (strategy_ != null) hash ^= Strategy.GetHashCode();
      if (MinWorkerNumber != 0) hash ^= MinWorkerNumber.GetHashCode();
      if (MaxWorkerNumber != 0) hash ^= MaxWorkerNumber.GetHashCode();
      if (MaxPendingRequest != 0) hash ^= MaxPendingRequest.GetHashCode();
      if (SlidingTimeoutSec != 0) hash ^= SlidingTimeoutSec.GetHashCode();
      if (StrategyVersion != 0) hash ^= StrategyVersion.GetHashCode();
      if (ShutdownMode != global::ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode.OnDemand) hash ^= ShutdownMode.GetHashCode();
      if (resourceRouting_ != null) hash ^= ResourceRouting.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // The diagnostic JSON is for logs and debugging; it is not the wire form and is not meant to
      // be parsed back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Proto3 leaves a field at its default out of the output entirely; the reader sees "" or 0
      // as if it had been sent.
      if (Url.Length != 0) {
        // Raw tag 10 is field 1 with wire type 2, length-delimited: 1 << 3 | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(Url);
      }
      // One tag-18 entry is written per cookie; an empty list writes nothing.
      cookies_.WriteTo(output, _repeated_cookies__codec);
      // A Strategy that is set is written even when all of its fields are default, as tag 26 (3 <<
      // 3 | 2) with length 0.
      if (strategy_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Strategy);
      }
      if (MinWorkerNumber != 0) {
        // 32 is field 4 with wire type 0, varint: 4 << 3 = 32.
        output.WriteRawTag(32);
        output.WriteUInt32(MinWorkerNumber);
      }
      if (MaxWorkerNumber != 0) {
        // 40 is field 5, varint.
        output.WriteRawTag(40);
        output.WriteUInt32(MaxWorkerNumber);
      }
      if (MaxPendingRequest != 0) {
        // 48 is field 6, varint.
        output.WriteRawTag(48);
        output.WriteInt32(MaxPendingRequest);
      }
      if (SlidingTimeoutSec != 0) {
        // 56 is field 7, varint.
        output.WriteRawTag(56);
        output.WriteInt32(SlidingTimeoutSec);
      }
      if (StrategyVersion != 0) {
        // 64 is field 8, varint.
        output.WriteRawTag(64);
        output.WriteInt32(StrategyVersion);
      }
      if (ShutdownMode != global::ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode.OnDemand) {
        // 72 is field 9, varint. An enum goes on the wire as its number.
        output.WriteRawTag(72);
        output.WriteEnum((int) ShutdownMode);
      }
      if (resourceRouting_ != null) {
        // 82 is field 10, length-delimited: 10 << 3 | 2 = 82.
        output.WriteRawTag(82);
        output.WriteMessage(ResourceRouting);
      }
      if (_unknownFields != null) {
        // Unknown fields are always written after the known ones, so their place among the known
        // fields is not kept.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // This must match WriteTo byte for byte, because a parent writes this number as the length
      // prefix of the nested message.
      int size = 0;
      if (Url.Length != 0) {
        // The tag takes one byte, which holds for field numbers 1 to 15. ComputeStringSize adds
        // the length prefix and the UTF-8 bytes: "abc" gives 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Url);
      }
      // Covers the tag, length and body of every cookie; an empty list adds 0.
      size += cookies_.CalculateSize(_repeated_cookies__codec);
      if (strategy_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Strategy);
      }
      if (MinWorkerNumber != 0) {
        // A varint takes 1 byte for 0 to 127 and 2 bytes for 128 to 16383, so MinWorkerNumber 200
        // takes 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MinWorkerNumber);
      }
      if (MaxWorkerNumber != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MaxWorkerNumber);
      }
      if (MaxPendingRequest != 0) {
        // ComputeInt32Size gives 10 for any negative value, so -1 takes 1 + 10 = 11 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxPendingRequest);
      }
      if (SlidingTimeoutSec != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SlidingTimeoutSec);
      }
      if (StrategyVersion != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StrategyVersion);
      }
      if (ShutdownMode != global::ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode.OnDemand) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ShutdownMode);
      }
      if (resourceRouting_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResourceRouting);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CreateWorkerPoolRequest other) {
      // Merging null changes nothing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite. Merging a message whose Url is "" keeps this Url, so a
      // merge can never reset a field to its default.
      if (other.Url.Length != 0) {
        Url = other.Url;
      }
      // Cookies are appended after the existing ones, so merging the same message twice doubles
      // them.
      cookies_.Add(other.cookies_);
      if (other.strategy_ != null) {
        // Sub-messages are merged field by field instead of replaced; a missing one is created
        // first so there is something to merge into.
        if (strategy_ == null) {
          Strategy = new global::ReportingWebRenderer.WorkerPoolStrategy();
        }
        Strategy.MergeFrom(other.Strategy);
      }
      if (other.MinWorkerNumber != 0) {
        MinWorkerNumber = other.MinWorkerNumber;
      }
      if (other.MaxWorkerNumber != 0) {
        MaxWorkerNumber = other.MaxWorkerNumber;
      }
      if (other.MaxPendingRequest != 0) {
        MaxPendingRequest = other.MaxPendingRequest;
      }
      if (other.SlidingTimeoutSec != 0) {
        SlidingTimeoutSec = other.SlidingTimeoutSec;
      }
      if (other.StrategyVersion != 0) {
        StrategyVersion = other.StrategyVersion;
      }
      if (other.ShutdownMode != global::ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode.OnDemand) {
        ShutdownMode = other.ShutdownMode;
      }
      if (other.resourceRouting_ != null) {
        if (resourceRouting_ == null) {
          ResourceRouting = new global::ReportingWebRenderer.ResourceRouting();
        }
        ResourceRouting.MergeFrom(other.ResourceRouting);
      }
      // The unknown fields of both messages are kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the end of the current nested message's
      // length, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tags not listed are stored, not rejected. This includes a known field number arriving
          // with another wire type, for example field 1 as tag 8.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // When a field appears more than once, the last value wins.
            Url = input.ReadString();
            break;
          }
          case 18: {
            // Each occurrence of tag 18 appends one cookie.
            cookies_.AddEntriesFrom(input, _repeated_cookies__codec);
            break;
          }
          case 26: {
            // A second occurrence of field 3 merges into the Strategy read so far instead of
            // replacing it.
            if (strategy_ == null) {
              Strategy = new global::ReportingWebRenderer.WorkerPoolStrategy();
            }
            input.ReadMessage(Strategy);
            break;
          }
          case 32: {
            MinWorkerNumber = input.ReadUInt32();
            break;
          }
          case 40: {
            MaxWorkerNumber = input.ReadUInt32();
            break;
          }
          case 48: {
            MaxPendingRequest = input.ReadInt32();
            break;
          }
          case 56: {
            SlidingTimeoutSec = input.ReadInt32();
            break;
          }
          case 64: {
            StrategyVersion = input.ReadInt32();
            break;
          }
          case 72: {
            // A number without a named member is kept as it is, cast to the enum.
            ShutdownMode = (global::ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode) input.ReadEnum();
            break;
          }
          case 82: {
            if (resourceRouting_ == null) {
              ResourceRouting = new global::ReportingWebRenderer.ResourceRouting();
            }
            input.ReadMessage(ResourceRouting);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the CreateWorkerPoolRequest message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// The numbers are the wire values. Renumbering a member changes the meaning of what existing
      /// senders already send.
      /// </summary>
      public enum ShutdownMode {
        /// <summary>
        /// OriginalName keeps the contract's name for the JSON form, so the diagnostic JSON shows
        /// ON_DEMAND.
        /// </summary>
        [pbr::OriginalName("ON_DEMAND")] OnDemand = 0,
      }

    }
    #endregion

  }

  /// <summary>
  /// Where the workers' browsers get the resources the page asks for.
  /// </summary>
  public sealed partial class ResourceRouting : pb::IMessage<ResourceRouting> {
    /// <summary>
    /// Shared parser; each parse gets a new empty routing.
    /// </summary>
    private static readonly pb::MessageParser<ResourceRouting> _parser = new pb::MessageParser<ResourceRouting>(() => new ResourceRouting());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResourceRouting> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRouting() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRouting(ResourceRouting other) : this() {
      // Both the route list and the target map are deep-cloned, each route and target included.
      routes_ = other.routes_.Clone();
      resourceTargetsById_ = other.resourceTargetsById_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRouting Clone() {
      return new ResourceRouting(this);
    }

    /// <summary>Field number for the "Routes" field.</summary>
    public const int RoutesFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1, length-delimited: one entry per route, in list order.
    /// </summary>
    private static readonly pb::FieldCodec<global::ReportingWebRenderer.ResourceRoute> _repeated_routes__codec
        = pb::FieldCodec.ForMessage(10, global::ReportingWebRenderer.ResourceRoute.Parser);
    /// <summary>
    /// Route order is kept on the wire and is also checked by Equals.
    /// </summary>
    private readonly pbc::RepeatedField<global::ReportingWebRenderer.ResourceRoute> routes_ = new pbc::RepeatedField<global::ReportingWebRenderer.ResourceRoute>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ReportingWebRenderer.ResourceRoute> Routes {
      get { return routes_; }
    }

    /// <summary>Field number for the "ResourceTargetsById" field.</summary>
    public const int ResourceTargetsByIdFieldNumber = 2;
    /// <summary>
    /// Each map entry goes as a small nested message: the key as field 1 (tag 10, default ""), the
    /// value as field 2 (tag 18), and the entry itself as field 2 of this message (tag 18).
    /// </summary>
    private static readonly pbc::MapField<string, global::ReportingWebRenderer.ResourceTarget>.Codec _map_resourceTargetsById__codec
        = new pbc::MapField<string, global::ReportingWebRenderer.ResourceTarget>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForMessage(18, global::ReportingWebRenderer.ResourceTarget.Parser), 18);
    /// <summary>
    /// Keys are unique, and MapField rejects a null key.
    /// </summary>
    private readonly pbc::MapField<string, global::ReportingWebRenderer.ResourceTarget> resourceTargetsById_ = new pbc::MapField<string, global::ReportingWebRenderer.ResourceTarget>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, global::ReportingWebRenderer.ResourceTarget> ResourceTargetsById {
      get { return resourceTargetsById_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResourceRouting);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResourceRouting other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!routes_.Equals(other.routes_)) return false;
      // Maps compare as dictionaries, so the order of their entries does not matter.
      if(!resourceTargetsById_.Equals(other.resourceTargetsById_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Collections are hashed even when empty; an empty collection always hashes the same, so
      // equal routings hash alike.
      hash ^= routes_.GetHashCode();
      hash ^= resourceTargetsById_.GetHashCode();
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
      routes_.WriteTo(output, _repeated_routes__codec);
      // One entry is written per key; an empty map writes nothing.
      resourceTargetsById_.WriteTo(output, _map_resourceTargetsById__codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += routes_.CalculateSize(_repeated_routes__codec);
      // Adds the tag, length, key and value of every entry.
      size += resourceTargetsById_.CalculateSize(_map_resourceTargetsById__codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResourceRouting other) {
      if (other == null) {
        return;
      }
      // Routes from other are appended after this routing's own.
      routes_.Add(other.routes_);
      // Entries of other are added to this map.
      resourceTargetsById_.Add(other.resourceTargetsById_);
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
            // Each occurrence of tag 10 appends one route.
            routes_.AddEntriesFrom(input, _repeated_routes__codec);
            break;
          }
          case 18: {
            // A key that appears twice on the wire keeps the later value.
            resourceTargetsById_.AddEntriesFrom(input, _map_resourceTargetsById__codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Resources served from a folder.
  /// </summary>
  public sealed partial class FileSystemResource : pb::IMessage<FileSystemResource> {
    /// <summary>
    /// Shared parser for folder resources.
    /// </summary>
    private static readonly pb::MessageParser<FileSystemResource> _parser = new pb::MessageParser<FileSystemResource>(() => new FileSystemResource());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FileSystemResource> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 6 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileSystemResource() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileSystemResource(FileSystemResource other) : this() {
      // There is only Path and the unknown fields to copy.
      path_ = other.path_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileSystemResource Clone() {
      return new FileSystemResource(this);
    }

    /// <summary>Field number for the "Path" field.</summary>
    public const int PathFieldNumber = 1;
    /// <summary>
    /// An empty path is not sent, so a reader cannot tell it from a path that was never given.
    /// </summary>
    private string path_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Path {
      get { return path_; }
      set {
        path_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FileSystemResource);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FileSystemResource other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Paths compare ordinally, case included.
      if (Path != other.Path) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Path.Length != 0) hash ^= Path.GetHashCode();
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
      if (Path.Length != 0) {
        // Tag 10 is field 1, a length-delimited string.
        output.WriteRawTag(10);
        output.WriteString(Path);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Path.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Path);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FileSystemResource other) {
      if (other == null) {
        return;
      }
      // Merging an empty path keeps the current one.
      if (other.Path.Length != 0) {
        Path = other.Path;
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
            // When the field appears twice, the last path wins.
            Path = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Resources asked from a gRPC resource proxy target.
  /// </summary>
  public sealed partial class GrpcResource : pb::IMessage<GrpcResource> {
    /// <summary>
    /// Shared parser for gRPC resources.
    /// </summary>
    private static readonly pb::MessageParser<GrpcResource> _parser = new pb::MessageParser<GrpcResource>(() => new GrpcResource());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GrpcResource> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 7 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GrpcResource() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GrpcResource(GrpcResource other) : this() {
      resourceType_ = other.resourceType_;
      targetId_ = other.targetId_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GrpcResource Clone() {
      return new GrpcResource(this);
    }

    /// <summary>Field number for the "ResourceType" field.</summary>
    public const int ResourceTypeFieldNumber = 1;
    /// <summary>
    /// Defaults to "" and is left out of the output when empty.
    /// </summary>
    private string resourceType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ResourceType {
      get { return resourceType_; }
      set {
        resourceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TargetId" field.</summary>
    public const int TargetIdFieldNumber = 2;
    /// <summary>
    /// Defaults to "" and is left out of the output when empty. The id is compared ordinally, case
    /// included.
    /// </summary>
    private string targetId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetId {
      get { return targetId_; }
      set {
        targetId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as GrpcResource);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(GrpcResource other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ResourceType != other.ResourceType) return false;
      if (TargetId != other.TargetId) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ResourceType.Length != 0) hash ^= ResourceType.GetHashCode();
      if (TargetId.Length != 0) hash ^= TargetId.GetHashCode();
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
      if (ResourceType.Length != 0) {
        // Tag 10 is field 1, a string.
        output.WriteRawTag(10);
        output.WriteString(ResourceType);
      }
      if (TargetId.Length != 0) {
        // Tag 18 is field 2, a string: 2 << 3 | 2 = 18.
        output.WriteRawTag(18);
        output.WriteString(TargetId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ResourceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResourceType);
      }
      if (TargetId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(GrpcResource other) {
      if (other == null) {
        return;
      }
      // Each field is taken from other only when it is not empty.
      if (other.ResourceType.Length != 0) {
        ResourceType = other.ResourceType;
      }
      if (other.TargetId.Length != 0) {
        TargetId = other.TargetId;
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
            ResourceType = input.ReadString();
            break;
          }
          case 18: {
            TargetId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// The provider of a route.
  /// </summary>
  public sealed partial class ResourceProvider : pb::IMessage<ResourceProvider> {
    /// <summary>
    /// Shared parser for providers.
    /// </summary>
    private static readonly pb::MessageParser<ResourceProvider> _parser = new pb::MessageParser<ResourceProvider>(() => new ResourceProvider());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResourceProvider> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 8 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceProvider() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceProvider(ResourceProvider other) : this() {
      // Only the member that ResourceCase names is cloned; with case None both members stay null.
      switch (other.ResourceCase) {
        case ResourceOneofCase.FilesystemResource:
          FilesystemResource = other.FilesystemResource.Clone();
          break;
        case ResourceOneofCase.GrpcResource:
          GrpcResource = other.GrpcResource.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceProvider Clone() {
      return new ResourceProvider(this);
    }

    /// <summary>Field number for the "FilesystemResource" field.</summary>
    public const int FilesystemResourceFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.FileSystemResource FilesystemResource {
      // resource_ is read only when the case matches, so the member not chosen reads as null.
      get { return resourceCase_ == ResourceOneofCase.FilesystemResource ? (global::ReportingWebRenderer.FileSystemResource) resource_ : null; }
      set {
        // resource_ holds a single object, so setting one member drops the other.
        resource_ = value;
        // Assigning null clears the whole oneof, even when it was the other member that was set.
        resourceCase_ = value == null ? ResourceOneofCase.None : ResourceOneofCase.FilesystemResource;
      }
    }

    /// <summary>Field number for the "GrpcResource" field.</summary>
    public const int GrpcResourceFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.GrpcResource GrpcResource {
      get { return resourceCase_ == ResourceOneofCase.GrpcResource ? (global::ReportingWebRenderer.GrpcResource) resource_ : null; }
      set {
        resource_ = value;
        resourceCase_ = value == null ? ResourceOneofCase.None : ResourceOneofCase.GrpcResource;
      }
    }

    /// <summary>
    /// Holds whichever member ResourceCase names, as an object.
    /// </summary>
    private object resource_;
    /// <summary>Enum of possible cases for the "Resource" oneof.</summary>
    public enum ResourceOneofCase {
      /// <summary>
      /// None is the state of a new provider and of one whose member was set to null.
      /// </summary>
      None = 0,
      FilesystemResource = 1,
      GrpcResource = 2,
    }
    private ResourceOneofCase resourceCase_ = ResourceOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceOneofCase ResourceCase {
      get { return resourceCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearResource() {
      // This has the same effect as assigning null to whichever member is set.
      resourceCase_ = ResourceOneofCase.None;
      resource_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResourceProvider);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResourceProvider other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(FilesystemResource, other.FilesystemResource)) return false;
      if (!object.Equals(GrpcResource, other.GrpcResource)) return false;
      // The case is compared as well as both members.
      if (ResourceCase != other.ResourceCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (resourceCase_ == ResourceOneofCase.FilesystemResource) hash ^= FilesystemResource.GetHashCode();
      if (resourceCase_ == ResourceOneofCase.GrpcResource) hash ^= GrpcResource.GetHashCode();
      // The case number is XORed in even for None, where it adds 0.
      hash ^= (int) resourceCase_;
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
      // The member is written according to the case, not its content, so an empty
      // FileSystemResource that is set still goes out as tag 10 with length 0.
      if (resourceCase_ == ResourceOneofCase.FilesystemResource) {
        output.WriteRawTag(10);
        output.WriteMessage(FilesystemResource);
      }
      if (resourceCase_ == ResourceOneofCase.GrpcResource) {
        // Tag 18 is field 2, length-delimited.
        output.WriteRawTag(18);
        output.WriteMessage(GrpcResource);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (resourceCase_ == ResourceOneofCase.FilesystemResource) {
        // Sizes follow the case in the same way as WriteTo.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FilesystemResource);
      }
      if (resourceCase_ == ResourceOneofCase.GrpcResource) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GrpcResource);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResourceProvider other) {
      if (other == null) {
        return;
      }
      // A member of the same case merges field by field. A member of the other case replaces this
      // one, because the null check creates a new member and its setter switches the case.
      switch (other.ResourceCase) {
        case ResourceOneofCase.FilesystemResource:
          if (FilesystemResource == null) {
            FilesystemResource = new global::ReportingWebRenderer.FileSystemResource();
          }
          FilesystemResource.MergeFrom(other.FilesystemResource);
          break;
        case ResourceOneofCase.GrpcResource:
          if (GrpcResource == null) {
            GrpcResource = new global::ReportingWebRenderer.GrpcResource();
          }
          GrpcResource.MergeFrom(other.GrpcResource);
          break;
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
            // The read starts from the current member when the case already is FilesystemResource,
            // so two occurrences merge. Otherwise the value read replaces the other member.
            global::ReportingWebRenderer.FileSystemResource subBuilder = new global::ReportingWebRenderer.FileSystemResource();
            if (resourceCase_ == ResourceOneofCase.FilesystemResource) {
              subBuilder.MergeFrom(FilesystemResource);
            }
            input.ReadMessage(subBuilder);
            // The member is assigned only after the read succeeds, so a read that throws leaves
            // the current member in place.
            FilesystemResource = subBuilder;
            break;
          }
          case 18: {
            // The same rule applies to field 2: it merges with an existing GrpcResource and
            // replaces a FilesystemResource.
            global::ReportingWebRenderer.GrpcResource subBuilder = new global::ReportingWebRenderer.GrpcResource();
            if (resourceCase_ == ResourceOneofCase.GrpcResource) {
              subBuilder.MergeFrom(GrpcResource);
            }
            input.ReadMessage(subBuilder);
            GrpcResource = subBuilder;
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A route: URL prefixes and the provider that answers them.
  /// </summary>
  public sealed partial class ResourceRoute : pb::IMessage<ResourceRoute> {
    /// <summary>
    /// Shared parser for routes.
    /// </summary>
    private static readonly pb::MessageParser<ResourceRoute> _parser = new pb::MessageParser<ResourceRoute>(() => new ResourceRoute());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResourceRoute> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 9 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRoute() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRoute(ResourceRoute other) : this() {
      // Prefixes are copied into a new list; the Provider is cloned when set.
      prefixes_ = other.prefixes_.Clone();
      provider_ = other.provider_ != null ? other.provider_.Clone() : null;
      rewriteMode_ = other.rewriteMode_;
      defaultContentType_ = other.defaultContentType_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceRoute Clone() {
      return new ResourceRoute(this);
    }

    /// <summary>Field number for the "Prefixes" field.</summary>
    public const int PrefixesFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1; each prefix is written as its own string entry.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_prefixes__codec
        = pb::FieldCodec.ForString(10);
    /// <summary>
    /// Prefix order is kept on the wire and checked by Equals.
    /// </summary>
    private readonly pbc::RepeatedField<string> prefixes_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Prefixes {
      get { return prefixes_; }
    }

    /// <summary>Field number for the "Provider" field.</summary>
    public const int ProviderFieldNumber = 2;
    /// <summary>
    /// Null means the route names no provider.
    /// </summary>
    private global::ReportingWebRenderer.ResourceProvider provider_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ResourceProvider Provider {
      get { return provider_; }
      set {
        provider_ = value;
      }
    }

    /// <summary>Field number for the "RewriteMode" field.</summary>
    public const int RewriteModeFieldNumber = 3;
    /// <summary>
    /// NoRewrite is the default and is never written; a route without field 3 reads as NoRewrite.
    /// </summary>
    private global::ReportingWebRenderer.ResourceRoute.Types.RewriteMode rewriteMode_ = global::ReportingWebRenderer.ResourceRoute.Types.RewriteMode.NoRewrite;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ResourceRoute.Types.RewriteMode RewriteMode {
      get { return rewriteMode_; }
      set {
        rewriteMode_ = value;
      }
    }

    /// <summary>Field number for the "DefaultContentType" field.</summary>
    public const int DefaultContentTypeFieldNumber = 4;
    /// <summary>
    /// Left out when empty, so "" and a missing content type read the same.
    /// </summary>
    private string defaultContentType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DefaultContentType {
      get { return defaultContentType_; }
      set {
        defaultContentType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResourceRoute);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResourceRoute other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The same prefixes in another order make the routes unequal.
      if(!prefixes_.Equals(other.prefixes_)) return false;
      if (!object.Equals(Provider, other.Provider)) return false;
      if (RewriteMode != other.RewriteMode) return false;
      if (DefaultContentType != other.DefaultContentType) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= prefixes_.GetHashCode();
      if (provider_ != null) hash ^= Provider.GetHashCode();
      if (RewriteMode != global::ReportingWebRenderer.ResourceRoute.Types.RewriteMode.NoRewrite) hash ^= RewriteMode.GetHashCode();
      if (DefaultContentType.Length != 0) hash ^= DefaultContentType.GetHashCode();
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
      // Writes one tag-10 entry per prefix.
      prefixes_.WriteTo(output, _repeated_prefixes__codec);
      if (provider_ != null) {
        output.WriteRawTag(18);
        // A Provider that is set is written even when its oneof is None, as tag 18 with length 0.
        output.WriteMessage(Provider);
      }
      if (RewriteMode != global::ReportingWebRenderer.ResourceRoute.Types.RewriteMode.NoRewrite) {
        // Tag 24 is field 3, varint: 3 << 3 = 24.
        output.WriteRawTag(24);
        output.WriteEnum((int) RewriteMode);
      }
      if (DefaultContentType.Length != 0) {
        // Tag 34 is field 4, a string: 4 << 3 | 2 = 34.
        output.WriteRawTag(34);
        output.WriteString(DefaultContentType);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += prefixes_.CalculateSize(_repeated_prefixes__codec);
      if (provider_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Provider);
      }
      if (RewriteMode != global::ReportingWebRenderer.ResourceRoute.Types.RewriteMode.NoRewrite) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) RewriteMode);
      }
      if (DefaultContentType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DefaultContentType);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResourceRoute other) {
      if (other == null) {
        return;
      }
      // Prefixes from other are appended, duplicates included.
      prefixes_.Add(other.prefixes_);
      if (other.provider_ != null) {
        if (provider_ == null) {
          // An existing Provider merges with the other's; a missing one is created first.
          Provider = new global::ReportingWebRenderer.ResourceProvider();
        }
        Provider.MergeFrom(other.Provider);
      }
      if (other.RewriteMode != global::ReportingWebRenderer.ResourceRoute.Types.RewriteMode.NoRewrite) {
        RewriteMode = other.RewriteMode;
      }
      if (other.DefaultContentType.Length != 0) {
        DefaultContentType = other.DefaultContentType;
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
            // Each occurrence of tag 10 appends one prefix.
            prefixes_.AddEntriesFrom(input, _repeated_prefixes__codec);
            break;
          }
          case 18: {
            if (provider_ == null) {
              Provider = new global::ReportingWebRenderer.ResourceProvider();
            }
            // Repeated occurrences of field 2 merge into one Provider.
            input.ReadMessage(Provider);
            break;
          }
          case 24: {
            RewriteMode = (global::ReportingWebRenderer.ResourceRoute.Types.RewriteMode) input.ReadEnum();
            break;
          }
          case 34: {
            DefaultContentType = input.ReadString();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the ResourceRoute message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// The numbers are the wire values; renumbering a member changes what existing routes mean.
      /// </summary>
      public enum RewriteMode {
        /// <summary>
        /// 0 is the default, which is never written.
        /// </summary>
        [pbr::OriginalName("NO_REWRITE")] NoRewrite = 0,
        [pbr::OriginalName("EXCLUDE_BEFORE_INCLUDE_MATCH")] ExcludeBeforeIncludeMatch = 1,
        [pbr::OriginalName("EXCLUDE_BEFORE_EXCLUDE_MATCH")] ExcludeBeforeExcludeMatch = 2,
      }

    }
    #endregion

  }

  /// <summary>
  /// A target a route can point at.
  /// </summary>
  public sealed partial class ResourceTarget : pb::IMessage<ResourceTarget> {
    /// <summary>
    /// Shared parser for targets.
    /// </summary>
    private static readonly pb::MessageParser<ResourceTarget> _parser = new pb::MessageParser<ResourceTarget>(() => new ResourceTarget());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResourceTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 10 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceTarget(ResourceTarget other) : this() {
      // GrpcTarget is the only member, so only it is ever cloned.
      switch (other.TargetCase) {
        case TargetOneofCase.GrpcTarget:
          GrpcTarget = other.GrpcTarget.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResourceTarget Clone() {
      return new ResourceTarget(this);
    }

    /// <summary>Field number for the "GrpcTarget" field.</summary>
    public const int GrpcTargetFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.GrpcTarget GrpcTarget {
      // Reads as null unless the case is GrpcTarget.
      get { return targetCase_ == TargetOneofCase.GrpcTarget ? (global::ReportingWebRenderer.GrpcTarget) target_ : null; }
      set {
        target_ = value;
        // Assigning null sets the case back to None.
        targetCase_ = value == null ? TargetOneofCase.None : TargetOneofCase.GrpcTarget;
      }
    }

    private object target_;
    /// <summary>Enum of possible cases for the "Target" oneof.</summary>
    public enum TargetOneofCase {
      /// <summary>
      /// None is the state of a new target and of one that was cleared.
      /// </summary>
      None = 0,
      GrpcTarget = 1,
    }
    private TargetOneofCase targetCase_ = TargetOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TargetOneofCase TargetCase {
      get { return targetCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearTarget() {
      targetCase_ = TargetOneofCase.None;
      target_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResourceTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResourceTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(GrpcTarget, other.GrpcTarget)) return false;
      // The case is compared as well as the member.
      if (TargetCase != other.TargetCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (targetCase_ == TargetOneofCase.GrpcTarget) hash ^= GrpcTarget.GetHashCode();
      hash ^= (int) targetCase_;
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
      // Written according to the case, so an empty GrpcTarget that is set is still sent, as tag 10
      // with length 0.
      if (targetCase_ == TargetOneofCase.GrpcTarget) {
        output.WriteRawTag(10);
        output.WriteMessage(GrpcTarget);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (targetCase_ == TargetOneofCase.GrpcTarget) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GrpcTarget);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResourceTarget other) {
      if (other == null) {
        return;
      }
      // Merging a set GrpcTarget merges field by field into this one, creating it first when
      // missing.
      switch (other.TargetCase) {
        case TargetOneofCase.GrpcTarget:
          if (GrpcTarget == null) {
            GrpcTarget = new global::ReportingWebRenderer.GrpcTarget();
          }
          GrpcTarget.MergeFrom(other.GrpcTarget);
          break;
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
            // The read starts from the current GrpcTarget, so two occurrences of field 1 merge.
            global::ReportingWebRenderer.GrpcTarget subBuilder = new global::ReportingWebRenderer.GrpcTarget();
            if (targetCase_ == TargetOneofCase.GrpcTarget) {
              subBuilder.MergeFrom(GrpcTarget);
            }
            input.ReadMessage(subBuilder);
            // Assigned only after a successful read, which keeps the old value when the read
            // throws.
            GrpcTarget = subBuilder;
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Address of a gRPC resource proxy.
  /// </summary>
  public sealed partial class GrpcTarget : pb::IMessage<GrpcTarget> {
    /// <summary>
    /// Shared parser for gRPC targets.
    /// </summary>
    private static readonly pb::MessageParser<GrpcTarget> _parser = new pb::MessageParser<GrpcTarget>(() => new GrpcTarget());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GrpcTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 11 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GrpcTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GrpcTarget(GrpcTarget other) : this() {
      address_ = other.address_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GrpcTarget Clone() {
      return new GrpcTarget(this);
    }

    /// <summary>Field number for the "Address" field.</summary>
    public const int AddressFieldNumber = 1;
    /// <summary>
    /// An empty address is not sent and reads back as "".
    /// </summary>
    private string address_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Address {
      get { return address_; }
      set {
        address_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as GrpcTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(GrpcTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Address != other.Address) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Address.Length != 0) hash ^= Address.GetHashCode();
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
      if (Address.Length != 0) {
        // Tag 10 is field 1, a string.
        output.WriteRawTag(10);
        output.WriteString(Address);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Address.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Address);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(GrpcTarget other) {
      if (other == null) {
        return;
      }
      // Merging an empty address keeps the current one.
      if (other.Address.Length != 0) {
        Address = other.Address;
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
            Address = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Engine web socket the online page connects to.
  /// </summary>
  public sealed partial class SenseOnlineWsParam : pb::IMessage<SenseOnlineWsParam> {
    /// <summary>
    /// Shared parser for web socket parameters.
    /// </summary>
    private static readonly pb::MessageParser<SenseOnlineWsParam> _parser = new pb::MessageParser<SenseOnlineWsParam>(() => new SenseOnlineWsParam());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SenseOnlineWsParam> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 17 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineWsParam() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineWsParam(SenseOnlineWsParam other) : this() {
      host_ = other.host_;
      port_ = other.port_;
      secure_ = other.secure_;
      prefix_ = other.prefix_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineWsParam Clone() {
      return new SenseOnlineWsParam(this);
    }

    /// <summary>Field number for the "Host" field.</summary>
    public const int HostFieldNumber = 1;
    private string host_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Host {
      get { return host_; }
      set {
        host_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Port" field.</summary>
    public const int PortFieldNumber = 2;
    /// <summary>
    /// Nothing checks the range: 0 is the default and is not sent, and a negative port goes out as
    /// a 10-byte varint.
    /// </summary>
    private int port_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Port {
      get { return port_; }
      set {
        port_ = value;
      }
    }

    /// <summary>Field number for the "Secure" field.</summary>
    public const int SecureFieldNumber = 3;
    /// <summary>
    /// false is the default and is never written.
    /// </summary>
    private bool secure_ = false;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Secure {
      get { return secure_; }
      set {
        secure_ = value;
      }
    }

    /// <summary>Field number for the "Prefix" field.</summary>
    public const int PrefixFieldNumber = 4;
    private string prefix_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Prefix {
      get { return prefix_; }
      set {
        prefix_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SenseOnlineWsParam);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SenseOnlineWsParam other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Host != other.Host) return false;
      // Port, Secure and the strings are compared field by field; host text is compared ordinally,
      // case included.
      if (Port != other.Port) return false;
      if (Secure != other.Secure) return false;
      if (Prefix != other.Prefix) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Host.Length != 0) hash ^= Host.GetHashCode();
      if (Port != 0) hash ^= Port.GetHashCode();
      // XORed in only when true, false being the default.
      if (Secure != false) hash ^= Secure.GetHashCode();
      if (Prefix.Length != 0) hash ^= Prefix.GetHashCode();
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
      if (Host.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Host);
      }
      if (Port != 0) {
        // Tag 16 is field 2, varint: 2 << 3 = 16.
        output.WriteRawTag(16);
        output.WriteInt32(Port);
      }
      if (Secure != false) {
        // Tag 24 is field 3, varint. A bool takes one byte, holding 1 here.
        output.WriteRawTag(24);
        output.WriteBool(Secure);
      }
      if (Prefix.Length != 0) {
        // Tag 34 is field 4, a string.
        output.WriteRawTag(34);
        output.WriteString(Prefix);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Host.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Host);
      }
      if (Port != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Port);
      }
      if (Secure != false) {
        // A bool costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (Prefix.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Prefix);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SenseOnlineWsParam other) {
      if (other == null) {
        return;
      }
      if (other.Host.Length != 0) {
        Host = other.Host;
      }
      if (other.Port != 0) {
        Port = other.Port;
      }
      // Merging can set Secure to true but never back to false.
      if (other.Secure != false) {
        Secure = other.Secure;
      }
      if (other.Prefix.Length != 0) {
        Prefix = other.Prefix;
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
            Host = input.ReadString();
            break;
          }
          case 16: {
            Port = input.ReadInt32();
            break;
          }
          case 24: {
            // When the field appears twice, the last value wins.
            Secure = input.ReadBool();
            break;
          }
          case 34: {
            Prefix = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One HTTP header.
  /// </summary>
  public sealed partial class HttpHeader : pb::IMessage<HttpHeader> {
    /// <summary>
    /// Shared parser for one header.
    /// </summary>
    private static readonly pb::MessageParser<HttpHeader> _parser = new pb::MessageParser<HttpHeader>(() => new HttpHeader());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HttpHeader> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 18 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HttpHeader() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HttpHeader(HttpHeader other) : this() {
      key_ = other.key_;
      value_ = other.value_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HttpHeader Clone() {
      return new HttpHeader(this);
    }

    /// <summary>Field number for the "Key" field.</summary>
    public const int KeyFieldNumber = 1;
    /// <summary>
    /// Defaults to "" and is left out of the output when empty.
    /// </summary>
    private string key_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Key {
      get { return key_; }
      set {
        key_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Value" field.</summary>
    public const int ValueFieldNumber = 2;
    private string value_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Value {
      get { return value_; }
      set {
        value_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as HttpHeader);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(HttpHeader other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Ordinal comparison, so "Accept" and "accept" are different keys here even though HTTP
      // treats header names alike.
      if (Key != other.Key) return false;
      if (Value != other.Value) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Key.Length != 0) hash ^= Key.GetHashCode();
      if (Value.Length != 0) hash ^= Value.GetHashCode();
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
      if (Key.Length != 0) {
        // Tag 10 is field 1, a string.
        output.WriteRawTag(10);
        output.WriteString(Key);
      }
      if (Value.Length != 0) {
        // Tag 18 is field 2, a string.
        output.WriteRawTag(18);
        output.WriteString(Value);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Key.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Key);
      }
      if (Value.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Value);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(HttpHeader other) {
      if (other == null) {
        return;
      }
      if (other.Key.Length != 0) {
        Key = other.Key;
      }
      // An empty value in other keeps this message's value.
      if (other.Value.Length != 0) {
        Value = other.Value;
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
            Key = input.ReadString();
            break;
          }
          case 18: {
            Value = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// HTTP headers sent with the requests to one URL.
  /// </summary>
  public sealed partial class HttpHeaders : pb::IMessage<HttpHeaders> {
    /// <summary>
    /// Shared parser for header lists.
    /// </summary>
    private static readonly pb::MessageParser<HttpHeaders> _parser = new pb::MessageParser<HttpHeaders>(() => new HttpHeaders());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HttpHeaders> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 19 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[19]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HttpHeaders() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HttpHeaders(HttpHeaders other) : this() {
      // Deep clone: every header is copied too.
      httpHeaders_ = other.httpHeaders_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HttpHeaders Clone() {
      return new HttpHeaders(this);
    }

    /// <summary>Field number for the "HttpHeaders_" field.</summary>
    public const int HttpHeadersFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1; each header is written as its own length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::ReportingWebRenderer.HttpHeader> _repeated_httpHeaders__codec
        = pb::FieldCodec.ForMessage(10, global::ReportingWebRenderer.HttpHeader.Parser);
    private readonly pbc::RepeatedField<global::ReportingWebRenderer.HttpHeader> httpHeaders_ = new pbc::RepeatedField<global::ReportingWebRenderer.HttpHeader>();
    /// <summary>
    /// The trailing underscore is there because a member cannot have the name of the class that
    /// contains it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ReportingWebRenderer.HttpHeader> HttpHeaders_ {
      get { return httpHeaders_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as HttpHeaders);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(HttpHeaders other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Header order counts in Equals.
      if(!httpHeaders_.Equals(other.httpHeaders_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= httpHeaders_.GetHashCode();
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
      httpHeaders_.WriteTo(output, _repeated_httpHeaders__codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += httpHeaders_.CalculateSize(_repeated_httpHeaders__codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(HttpHeaders other) {
      if (other == null) {
        return;
      }
      // Headers from other are appended, so a header present in both appears twice.
      httpHeaders_.Add(other.httpHeaders_);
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
            // Each occurrence of tag 10 appends one header.
            httpHeaders_.AddEntriesFrom(input, _repeated_httpHeaders__codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Text answer of a snapshot.
  /// </summary>
  public sealed partial class TextContent : pb::IMessage<TextContent> {
    /// <summary>
    /// Shared parser for text answers.
    /// </summary>
    private static readonly pb::MessageParser<TextContent> _parser = new pb::MessageParser<TextContent>(() => new TextContent());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TextContent> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 20 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[20]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TextContent() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TextContent(TextContent other) : this() {
      encoding_ = other.encoding_;
      format_ = other.format_;
      data_ = other.data_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TextContent Clone() {
      return new TextContent(this);
    }

    /// <summary>Field number for the "Encoding" field.</summary>
    public const int EncodingFieldNumber = 1;
    /// <summary>
    /// Utf8 is the default, so it is never written, and a text answer without field 1 reads as
    /// Utf8.
    /// </summary>
    private global::ReportingWebRenderer.TextEncoding encoding_ = global::ReportingWebRenderer.TextEncoding.Utf8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.TextEncoding Encoding {
      get { return encoding_; }
      set {
        encoding_ = value;
      }
    }

    /// <summary>Field number for the "Format" field.</summary>
    public const int FormatFieldNumber = 2;
    /// <summary>
    /// UndefinedTextFormat is the default and is left out.
    /// </summary>
    private global::ReportingWebRenderer.TextFormat format_ = global::ReportingWebRenderer.TextFormat.UndefinedTextFormat;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.TextFormat Format {
      get { return format_; }
      set {
        format_ = value;
      }
    }

    /// <summary>Field number for the "Data" field.</summary>
    public const int DataFieldNumber = 3;
    /// <summary>
    /// Protobuf strings always go on the wire as UTF-8; Encoding is only a value carried with them.
    /// </summary>
    private string data_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Data {
      get { return data_; }
      set {
        data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TextContent);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TextContent other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Encoding != other.Encoding) return false;
      if (Format != other.Format) return false;
      if (Data != other.Data) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Encoding != global::ReportingWebRenderer.TextEncoding.Utf8) hash ^= Encoding.GetHashCode();
      if (Format != global::ReportingWebRenderer.TextFormat.UndefinedTextFormat) hash ^= Format.GetHashCode();
      if (Data.Length != 0) hash ^= Data.GetHashCode();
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
      if (Encoding != global::ReportingWebRenderer.TextEncoding.Utf8) {
        // Tag 8 is field 1, varint: 1 << 3 = 8.
        output.WriteRawTag(8);
        output.WriteEnum((int) Encoding);
      }
      if (Format != global::ReportingWebRenderer.TextFormat.UndefinedTextFormat) {
        // Tag 16 is field 2, varint.
        output.WriteRawTag(16);
        output.WriteEnum((int) Format);
      }
      if (Data.Length != 0) {
        // Tag 26 is field 3, a string: 3 << 3 | 2 = 26.
        output.WriteRawTag(26);
        output.WriteString(Data);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Encoding != global::ReportingWebRenderer.TextEncoding.Utf8) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Encoding);
      }
      if (Format != global::ReportingWebRenderer.TextFormat.UndefinedTextFormat) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Format);
      }
      if (Data.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Data);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TextContent other) {
      if (other == null) {
        return;
      }
      // Merging cannot set Encoding back to Utf8 or Format back to UndefinedTextFormat.
      if (other.Encoding != global::ReportingWebRenderer.TextEncoding.Utf8) {
        Encoding = other.Encoding;
      }
      if (other.Format != global::ReportingWebRenderer.TextFormat.UndefinedTextFormat) {
        Format = other.Format;
      }
      if (other.Data.Length != 0) {
        Data = other.Data;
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
            Encoding = (global::ReportingWebRenderer.TextEncoding) input.ReadEnum();
            break;
          }
          case 16: {
            Format = (global::ReportingWebRenderer.TextFormat) input.ReadEnum();
            break;
          }
          case 26: {
            Data = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Image answer of a snapshot.
  /// </summary>
  public sealed partial class ImageContent : pb::IMessage<ImageContent> {
    /// <summary>
    /// Shared parser for image answers.
    /// </summary>
    private static readonly pb::MessageParser<ImageContent> _parser = new pb::MessageParser<ImageContent>(() => new ImageContent());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ImageContent> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 21 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[21]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ImageContent() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ImageContent(ImageContent other) : this() {
      format_ = other.format_;
      // ByteString is immutable, so the copy shares the bytes.
      data_ = other.data_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ImageContent Clone() {
      return new ImageContent(this);
    }

    /// <summary>Field number for the "Format" field.</summary>
    public const int FormatFieldNumber = 1;
    /// <summary>
    /// None is the default and is never written.
    /// </summary>
    private global::ReportingWebRenderer.ImageFormat format_ = global::ReportingWebRenderer.ImageFormat.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ImageFormat Format {
      get { return format_; }
      set {
        format_ = value;
      }
    }

    /// <summary>Field number for the "Data" field.</summary>
    public const int DataFieldNumber = 2;
    /// <summary>
    /// Starts as ByteString.Empty, never null.
    /// </summary>
    private pb::ByteString data_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Data {
      get { return data_; }
      set {
        // null is rejected; clear the data by assigning ByteString.Empty.
        data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ImageContent);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ImageContent other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Format != other.Format) return false;
      // ByteString compares by content, not by reference.
      if (Data != other.Data) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Format != global::ReportingWebRenderer.ImageFormat.None) hash ^= Format.GetHashCode();
      if (Data.Length != 0) hash ^= Data.GetHashCode();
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
      if (Format != global::ReportingWebRenderer.ImageFormat.None) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Format);
      }
      if (Data.Length != 0) {
        output.WriteRawTag(18);
        // Tag 18 is field 2, length-delimited; the length goes first, then the raw bytes.
        output.WriteBytes(Data);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Format != global::ReportingWebRenderer.ImageFormat.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Format);
      }
      if (Data.Length != 0) {
        // For 300 bytes this is 1 tag byte + 2 length bytes + 300 = 303.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Data);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ImageContent other) {
      if (other == null) {
        return;
      }
      if (other.Format != global::ReportingWebRenderer.ImageFormat.None) {
        Format = other.Format;
      }
      // Empty data in other keeps this message's data.
      if (other.Data.Length != 0) {
        Data = other.Data;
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
            Format = (global::ReportingWebRenderer.ImageFormat) input.ReadEnum();
            break;
          }
          case 18: {
            // When the field appears twice, the last bytes win.
            Data = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Format asked of a snapshot.
  /// </summary>
  public sealed partial class OutputFormat : pb::IMessage<OutputFormat> {
    /// <summary>
    /// Shared parser for output formats.
    /// </summary>
    private static readonly pb::MessageParser<OutputFormat> _parser = new pb::MessageParser<OutputFormat>(() => new OutputFormat());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OutputFormat> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 22 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[22]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OutputFormat() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OutputFormat(OutputFormat other) : this() {
      // Both members are enums, so they are copied as values and need no clone.
      switch (other.ParamCase) {
        case ParamOneofCase.ImageFormat:
          ImageFormat = other.ImageFormat;
          break;
        case ParamOneofCase.TextFormat:
          TextFormat = other.TextFormat;
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OutputFormat Clone() {
      return new OutputFormat(this);
    }

    /// <summary>Field number for the "ImageFormat" field.</summary>
    public const int ImageFormatFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ImageFormat ImageFormat {
      // When the other member is chosen, this reads as ImageFormat.None rather than null.
      get { return paramCase_ == ParamOneofCase.ImageFormat ? (global::ReportingWebRenderer.ImageFormat) param_ : global::ReportingWebRenderer.ImageFormat.None; }
      set {
        param_ = value;
        // Any value, None included, selects this member. Only ClearParam goes back to case None.
        paramCase_ = ParamOneofCase.ImageFormat;
      }
    }

    /// <summary>Field number for the "TextFormat" field.</summary>
    public const int TextFormatFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.TextFormat TextFormat {
      // When the other member is chosen, this reads as UndefinedTextFormat.
      get { return paramCase_ == ParamOneofCase.TextFormat ? (global::ReportingWebRenderer.TextFormat) param_ : global::ReportingWebRenderer.TextFormat.UndefinedTextFormat; }
      set {
        param_ = value;
        // Setting TextFormat drops an ImageFormat that was set before.
        paramCase_ = ParamOneofCase.TextFormat;
      }
    }

    /// <summary>
    /// Holds the chosen enum value, boxed.
    /// </summary>
    private object param_;
    /// <summary>Enum of possible cases for the "Param" oneof.</summary>
    public enum ParamOneofCase {
      None = 0,
      ImageFormat = 1,
      TextFormat = 2,
    }
    private ParamOneofCase paramCase_ = ParamOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ParamOneofCase ParamCase {
      get { return paramCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearParam() {
      paramCase_ = ParamOneofCase.None;
      param_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OutputFormat);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OutputFormat other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The getters fall back to defaults, so the case check is what separates ImageFormat None
      // being chosen from nothing being chosen.
      if (ImageFormat != other.ImageFormat) return false;
      if (TextFormat != other.TextFormat) return false;
      if (ParamCase != other.ParamCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (paramCase_ == ParamOneofCase.ImageFormat) hash ^= ImageFormat.GetHashCode();
      if (paramCase_ == ParamOneofCase.TextFormat) hash ^= TextFormat.GetHashCode();
      // The case number is mixed in, so a chosen default and no choice at all usually hash
      // differently.
      hash ^= (int) paramCase_;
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
      // Written whenever this member is chosen, even with value 0, as tag 8 followed by 0.
      if (paramCase_ == ParamOneofCase.ImageFormat) {
        output.WriteRawTag(8);
        output.WriteEnum((int) ImageFormat);
      }
      if (paramCase_ == ParamOneofCase.TextFormat) {
        // Tag 16 is field 2, varint.
        output.WriteRawTag(16);
        output.WriteEnum((int) TextFormat);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (paramCase_ == ParamOneofCase.ImageFormat) {
        // A chosen value 0 still costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ImageFormat);
      }
      if (paramCase_ == ParamOneofCase.TextFormat) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) TextFormat);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(OutputFormat other) {
      if (other == null) {
        return;
      }
      // The member chosen in other replaces this one, whichever case this message had.
      switch (other.ParamCase) {
        case ParamOneofCase.ImageFormat:
          ImageFormat = other.ImageFormat;
          break;
        case ParamOneofCase.TextFormat:
          TextFormat = other.TextFormat;
          break;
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
            // The raw number is stored boxed as an int; the getter's cast unboxes it as the enum,
            // whose underlying type is int.
            param_ = input.ReadEnum();
            // A later occurrence of either field replaces an earlier one, so the last one wins.
            paramCase_ = ParamOneofCase.ImageFormat;
            break;
          }
          case 16: {
            param_ = input.ReadEnum();
            paramCase_ = ParamOneofCase.TextFormat;
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Content of a snapshot reply.
  /// </summary>
  public sealed partial class Content : pb::IMessage<Content> {
    /// <summary>
    /// Shared parser for snapshot contents.
    /// </summary>
    private static readonly pb::MessageParser<Content> _parser = new pb::MessageParser<Content>(() => new Content());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Content> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 23 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[23]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Content() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Content(Content other) : this() {
      // Only the chosen member is cloned.
      switch (other.ParamCase) {
        case ParamOneofCase.Text:
          Text = other.Text.Clone();
          break;
        case ParamOneofCase.Image:
          Image = other.Image.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Content Clone() {
      return new Content(this);
    }

    /// <summary>Field number for the "Text" field.</summary>
    public const int TextFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.TextContent Text {
      // Reads as null unless Text is the chosen member.
      get { return paramCase_ == ParamOneofCase.Text ? (global::ReportingWebRenderer.TextContent) param_ : null; }
      set {
        param_ = value;
        // Assigning null clears the oneof, even when Image was set.
        paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.Text;
      }
    }

    /// <summary>Field number for the "Image" field.</summary>
    public const int ImageFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ImageContent Image {
      get { return paramCase_ == ParamOneofCase.Image ? (global::ReportingWebRenderer.ImageContent) param_ : null; }
      set {
        param_ = value;
        // Setting Image drops a Text that was set before.
        paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.Image;
      }
    }

    private object param_;
    /// <summary>Enum of possible cases for the "Param" oneof.</summary>
    public enum ParamOneofCase {
      None = 0,
      Text = 1,
      Image = 2,
    }
    private ParamOneofCase paramCase_ = ParamOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ParamOneofCase ParamCase {
      get { return paramCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearParam() {
      paramCase_ = ParamOneofCase.None;
      param_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Content);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Content other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Text, other.Text)) return false;
      if (!object.Equals(Image, other.Image)) return false;
      // The case is compared as well as both members.
      if (ParamCase != other.ParamCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (paramCase_ == ParamOneofCase.Text) hash ^= Text.GetHashCode();
      if (paramCase_ == ParamOneofCase.Image) hash ^= Image.GetHashCode();
      hash ^= (int) paramCase_;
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
      if (paramCase_ == ParamOneofCase.Text) {
        // Tag 10 is field 1, written by case, so an empty TextContent that is set is still sent.
        output.WriteRawTag(10);
        output.WriteMessage(Text);
      }
      if (paramCase_ == ParamOneofCase.Image) {
        // Tag 18 is field 2.
        output.WriteRawTag(18);
        output.WriteMessage(Image);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (paramCase_ == ParamOneofCase.Text) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Text);
      }
      if (paramCase_ == ParamOneofCase.Image) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Image);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Content other) {
      if (other == null) {
        return;
      }
      // A member of the same case merges field by field; a member of the other case replaces this
      // one.
      switch (other.ParamCase) {
        case ParamOneofCase.Text:
          if (Text == null) {
            Text = new global::ReportingWebRenderer.TextContent();
          }
          Text.MergeFrom(other.Text);
          break;
        case ParamOneofCase.Image:
          if (Image == null) {
            Image = new global::ReportingWebRenderer.ImageContent();
          }
          Image.MergeFrom(other.Image);
          break;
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
            // The read starts from the current Text when it is chosen, so two occurrences of field
            // 1 merge; an Image is replaced.
            global::ReportingWebRenderer.TextContent subBuilder = new global::ReportingWebRenderer.TextContent();
            if (paramCase_ == ParamOneofCase.Text) {
              subBuilder.MergeFrom(Text);
            }
            input.ReadMessage(subBuilder);
            // Assigned only after a successful read.
            Text = subBuilder;
            break;
          }
          case 18: {
            global::ReportingWebRenderer.ImageContent subBuilder = new global::ReportingWebRenderer.ImageContent();
            if (paramCase_ == ParamOneofCase.Image) {
              subBuilder.MergeFrom(Image);
            }
            // The same rule applies to field 2: it merges with an existing Image and replaces a
            // Text.
            input.ReadMessage(subBuilder);
            Image = subBuilder;
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Offline (snapshot data) rendering parameters.
  /// </summary>
  public sealed partial class SenseOfflineParam : pb::IMessage<SenseOfflineParam> {
    /// <summary>
    /// Shared parser for offline parameters.
    /// </summary>
    private static readonly pb::MessageParser<SenseOfflineParam> _parser = new pb::MessageParser<SenseOfflineParam>(() => new SenseOfflineParam());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SenseOfflineParam> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 24 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[24]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOfflineParam() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOfflineParam(SenseOfflineParam other) : this() {
      data_ = other.data_;
      jsOpts_ = other.jsOpts_;
      imageFormat_ = other.imageFormat_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOfflineParam Clone() {
      return new SenseOfflineParam(this);
    }

    /// <summary>Field number for the "Data" field.</summary>
    public const int DataFieldNumber = 1;
    /// <summary>
    /// Empty strings are not sent and read back as "".
    /// </summary>
    private string data_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Data {
      get { return data_; }
      set {
        data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "JsOpts" field.</summary>
    public const int JsOptsFieldNumber = 2;
    private string jsOpts_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string JsOpts {
      get { return jsOpts_; }
      set {
        jsOpts_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ImageFormat" field.</summary>
    public const int ImageFormatFieldNumber = 3;
    /// <summary>
    /// None is the default and is never written.
    /// </summary>
    private global::ReportingWebRenderer.ImageFormat imageFormat_ = global::ReportingWebRenderer.ImageFormat.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ImageFormat ImageFormat {
      get { return imageFormat_; }
      set {
        imageFormat_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SenseOfflineParam);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SenseOfflineParam other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Data != other.Data) return false;
      if (JsOpts != other.JsOpts) return false;
      if (ImageFormat != other.ImageFormat) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Data.Length != 0) hash ^= Data.GetHashCode();
      if (JsOpts.Length != 0) hash ^= JsOpts.GetHashCode();
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) hash ^= ImageFormat.GetHashCode();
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
      if (Data.Length != 0) {
        // Tag 10 is field 1, a string.
        output.WriteRawTag(10);
        output.WriteString(Data);
      }
      if (JsOpts.Length != 0) {
        // Tag 18 is field 2, a string.
        output.WriteRawTag(18);
        output.WriteString(JsOpts);
      }
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        // Tag 24 is field 3, varint.
        output.WriteRawTag(24);
        output.WriteEnum((int) ImageFormat);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Data.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Data);
      }
      if (JsOpts.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(JsOpts);
      }
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ImageFormat);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SenseOfflineParam other) {
      if (other == null) {
        return;
      }
      // Each string is taken from other only when it is not empty.
      if (other.Data.Length != 0) {
        Data = other.Data;
      }
      if (other.JsOpts.Length != 0) {
        JsOpts = other.JsOpts;
      }
      if (other.ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        ImageFormat = other.ImageFormat;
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
            Data = input.ReadString();
            break;
          }
          case 18: {
            JsOpts = input.ReadString();
            break;
          }
          case 24: {
            ImageFormat = (global::ReportingWebRenderer.ImageFormat) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Online rendering parameters (first revision).
  /// </summary>
  public sealed partial class SenseOnlineParam : pb::IMessage<SenseOnlineParam> {
    /// <summary>
    /// Shared parser for the first revision of online parameters.
    /// </summary>
    private static readonly pb::MessageParser<SenseOnlineParam> _parser = new pb::MessageParser<SenseOnlineParam>(() => new SenseOnlineParam());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SenseOnlineParam> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 25 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[25]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineParam() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineParam(SenseOnlineParam other) : this() {
      appId_ = other.appId_;
      identity_ = other.identity_;
      typeId_ = other.typeId_;
      objectId_ = other.objectId_;
      transparentBackground_ = other.transparentBackground_;
      navRequestId_ = other.navRequestId_;
      // WsParam is cloned when set; all other fields are values or immutable strings.
      wsParam_ = other.wsParam_ != null ? other.wsParam_.Clone() : null;
      imageFormat_ = other.imageFormat_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineParam Clone() {
      return new SenseOnlineParam(this);
    }

    /// <summary>Field number for the "AppId" field.</summary>
    public const int AppIdFieldNumber = 1;
    private string appId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AppId {
      get { return appId_; }
      set {
        appId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Identity" field.</summary>
    public const int IdentityFieldNumber = 2;
    private string identity_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Identity {
      get { return identity_; }
      set {
        identity_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TypeId" field.</summary>
    public const int TypeIdFieldNumber = 3;
    private string typeId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TypeId {
      get { return typeId_; }
      set {
        typeId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ObjectId" field.</summary>
    public const int ObjectIdFieldNumber = 4;
    private string objectId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ObjectId {
      get { return objectId_; }
      set {
        objectId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TransparentBackground" field.</summary>
    public const int TransparentBackgroundFieldNumber = 5;
    /// <summary>
    /// false is the default and is never written.
    /// </summary>
    private bool transparentBackground_ = false;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TransparentBackground {
      get { return transparentBackground_; }
      set {
        transparentBackground_ = value;
      }
    }

    /// <summary>Field number for the "NavRequestId" field.</summary>
    public const int NavRequestIdFieldNumber = 6;
    /// <summary>
    /// In this revision NavRequestId is field 6. In SenseOnlineParamV1 field 6 is JsOpts and
    /// NavRequestId is field 5, so bytes of one revision read as the other put values into the
    /// wrong fields.
    /// </summary>
    private string navRequestId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NavRequestId {
      get { return navRequestId_; }
      set {
        navRequestId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "WsParam" field.</summary>
    public const int WsParamFieldNumber = 7;
    /// <summary>
    /// Null means no web socket parameters were sent.
    /// </summary>
    private global::ReportingWebRenderer.SenseOnlineWsParam wsParam_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.SenseOnlineWsParam WsParam {
      get { return wsParam_; }
      set {
        wsParam_ = value;
      }
    }

    /// <summary>Field number for the "ImageFormat" field.</summary>
    public const int ImageFormatFieldNumber = 8;
    private global::ReportingWebRenderer.ImageFormat imageFormat_ = global::ReportingWebRenderer.ImageFormat.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ImageFormat ImageFormat {
      get { return imageFormat_; }
      set {
        imageFormat_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SenseOnlineParam);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SenseOnlineParam other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AppId != other.AppId) return false;
      if (Identity != other.Identity) return false;
      if (TypeId != other.TypeId) return false;
      if (ObjectId != other.ObjectId) return false;
      if (TransparentBackground != other.TransparentBackground) return false;
      if (NavRequestId != other.NavRequestId) return false;
      if (!object.Equals(WsParam, other.WsParam)) return false;
      if (ImageFormat != other.ImageFormat) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (AppId.Length != 0) hash ^= AppId.GetHashCode();
      if (Identity.Length != 0) hash ^= Identity.GetHashCode();
      if (TypeId.Length != 0) hash ^= TypeId.GetHashCode();
      if (ObjectId.Length != 0) hash ^= ObjectId.GetHashCode();
      if (TransparentBackground != false) hash ^= TransparentBackground.GetHashCode();
      if (NavRequestId.Length != 0) hash ^= NavRequestId.GetHashCode();
      if (wsParam_ != null) hash ^= WsParam.GetHashCode();
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) hash ^= ImageFormat.GetHashCode();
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
      if (AppId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(AppId);
      }
      if (Identity.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Identity);
      }
      if (TypeId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TypeId);
      }
      if (ObjectId.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ObjectId);
      }
      if (TransparentBackground != false) {
        // Tag 40 is field 5, varint. SenseOnlineParamV1 sends its NavRequestId as field 5 with tag
        // 42, which this revision keeps in its unknown fields.
        output.WriteRawTag(40);
        output.WriteBool(TransparentBackground);
      }
      if (NavRequestId.Length != 0) {
        // Tag 50 is field 6, a string: 6 << 3 | 2 = 50.
        output.WriteRawTag(50);
        output.WriteString(NavRequestId);
      }
      if (wsParam_ != null) {
        // Tag 58 is field 7, length-delimited; it is written even when the WsParam that is set is
        // empty.
        output.WriteRawTag(58);
        output.WriteMessage(WsParam);
      }
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        // Tag 64 is field 8, varint.
        output.WriteRawTag(64);
        output.WriteEnum((int) ImageFormat);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AppId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppId);
      }
      if (Identity.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Identity);
      }
      if (TypeId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TypeId);
      }
      if (ObjectId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectId);
      }
      if (TransparentBackground != false) {
        // A bool costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (NavRequestId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NavRequestId);
      }
      if (wsParam_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WsParam);
      }
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ImageFormat);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SenseOnlineParam other) {
      if (other == null) {
        return;
      }
      if (other.AppId.Length != 0) {
        AppId = other.AppId;
      }
      if (other.Identity.Length != 0) {
        Identity = other.Identity;
      }
      if (other.TypeId.Length != 0) {
        TypeId = other.TypeId;
      }
      if (other.ObjectId.Length != 0) {
        ObjectId = other.ObjectId;
      }
      // Merging can set TransparentBackground to true but never back to false.
      if (other.TransparentBackground != false) {
        TransparentBackground = other.TransparentBackground;
      }
      if (other.NavRequestId.Length != 0) {
        NavRequestId = other.NavRequestId;
      }
      if (other.wsParam_ != null) {
        // An existing WsParam merges with the other's; a missing one is created first.
        if (wsParam_ == null) {
          WsParam = new global::ReportingWebRenderer.SenseOnlineWsParam();
        }
        WsParam.MergeFrom(other.WsParam);
      }
      if (other.ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        ImageFormat = other.ImageFormat;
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
            AppId = input.ReadString();
            break;
          }
          case 18: {
            Identity = input.ReadString();
            break;
          }
          case 26: {
            TypeId = input.ReadString();
            break;
          }
          case 34: {
            ObjectId = input.ReadString();
            break;
          }
          case 40: {
            TransparentBackground = input.ReadBool();
            break;
          }
          case 50: {
            NavRequestId = input.ReadString();
            break;
          }
          case 58: {
            if (wsParam_ == null) {
              WsParam = new global::ReportingWebRenderer.SenseOnlineWsParam();
            }
            // Repeated occurrences of field 7 merge into one WsParam.
            input.ReadMessage(WsParam);
            break;
          }
          case 64: {
            ImageFormat = (global::ReportingWebRenderer.ImageFormat) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Online rendering parameters (second revision).
  /// </summary>
  public sealed partial class SenseOnlineParamV1 : pb::IMessage<SenseOnlineParamV1> {
    /// <summary>
    /// Shared parser for the second revision of online parameters.
    /// </summary>
    private static readonly pb::MessageParser<SenseOnlineParamV1> _parser = new pb::MessageParser<SenseOnlineParamV1>(() => new SenseOnlineParamV1());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SenseOnlineParamV1> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 26 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[26]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineParamV1() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineParamV1(SenseOnlineParamV1 other) : this() {
      appId_ = other.appId_;
      identity_ = other.identity_;
      typeId_ = other.typeId_;
      objectId_ = other.objectId_;
      navRequestId_ = other.navRequestId_;
      jsOpts_ = other.jsOpts_;
      // The header map is deep-cloned, the header lists included.
      httpHeadersByUrl_ = other.httpHeadersByUrl_.Clone();
      imageFormat_ = other.imageFormat_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SenseOnlineParamV1 Clone() {
      return new SenseOnlineParamV1(this);
    }

    /// <summary>Field number for the "AppId" field.</summary>
    public const int AppIdFieldNumber = 1;
    private string appId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AppId {
      get { return appId_; }
      set {
        appId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Identity" field.</summary>
    public const int IdentityFieldNumber = 2;
    private string identity_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Identity {
      get { return identity_; }
      set {
        identity_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TypeId" field.</summary>
    public const int TypeIdFieldNumber = 3;
    private string typeId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TypeId {
      get { return typeId_; }
      set {
        typeId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ObjectId" field.</summary>
    public const int ObjectIdFieldNumber = 4;
    private string objectId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ObjectId {
      get { return objectId_; }
      set {
        objectId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "NavRequestId" field.</summary>
    public const int NavRequestIdFieldNumber = 5;
    /// <summary>
    /// Field 5 here, sent with tag 42. The first revision expects a bool under tag 40 for field 5,
    /// so it does not read this value.
    /// </summary>
    private string navRequestId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NavRequestId {
      get { return navRequestId_; }
      set {
        navRequestId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "JsOpts" field.</summary>
    public const int JsOptsFieldNumber = 6;
    /// <summary>
    /// Field 6, sent with tag 50, the tag that the first revision reads as NavRequestId.
    /// </summary>
    private string jsOpts_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string JsOpts {
      get { return jsOpts_; }
      set {
        jsOpts_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "HttpHeadersByUrl" field.</summary>
    public const int HttpHeadersByUrlFieldNumber = 7;
    /// <summary>
    /// Key as tag 10 (default ""), value as tag 18, and the whole entry as field 7 with tag 58 (7
    /// &lt;&lt; 3 | 2 = 58), the tag that the first revision reads as WsParam.
    /// </summary>
    private static readonly pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders>.Codec _map_httpHeadersByUrl__codec
        = new pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForMessage(18, global::ReportingWebRenderer.HttpHeaders.Parser), 58);
    /// <summary>
    /// One header list per URL key. Keys are compared as exact strings, case included.
    /// </summary>
    private readonly pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders> httpHeadersByUrl_ = new pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders> HttpHeadersByUrl {
      get { return httpHeadersByUrl_; }
    }

    /// <summary>Field number for the "ImageFormat" field.</summary>
    public const int ImageFormatFieldNumber = 8;
    private global::ReportingWebRenderer.ImageFormat imageFormat_ = global::ReportingWebRenderer.ImageFormat.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.ImageFormat ImageFormat {
      get { return imageFormat_; }
      set {
        imageFormat_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SenseOnlineParamV1);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SenseOnlineParamV1 other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AppId != other.AppId) return false;
      if (Identity != other.Identity) return false;
      if (TypeId != other.TypeId) return false;
      if (ObjectId != other.ObjectId) return false;
      if (NavRequestId != other.NavRequestId) return false;
      if (JsOpts != other.JsOpts) return false;
      // Maps compare as dictionaries, regardless of entry order.
      if(!httpHeadersByUrl_.Equals(other.httpHeadersByUrl_)) return false;
      if (ImageFormat != other.ImageFormat) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (AppId.Length != 0) hash ^= AppId.GetHashCode();
      if (Identity.Length != 0) hash ^= Identity.GetHashCode();
      if (TypeId.Length != 0) hash ^= TypeId.GetHashCode();
      if (ObjectId.Length != 0) hash ^= ObjectId.GetHashCode();
      if (NavRequestId.Length != 0) hash ^= NavRequestId.GetHashCode();
      if (JsOpts.Length != 0) hash ^= JsOpts.GetHashCode();
      // Hashed even when empty, which keeps equal messages hashing alike.
      hash ^= httpHeadersByUrl_.GetHashCode();
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) hash ^= ImageFormat.GetHashCode();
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
      if (AppId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(AppId);
      }
      if (Identity.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Identity);
      }
      if (TypeId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TypeId);
      }
      if (ObjectId.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ObjectId);
      }
      if (NavRequestId.Length != 0) {
        // Tag 42 is field 5, a string: 5 << 3 | 2 = 42.
        output.WriteRawTag(42);
        output.WriteString(NavRequestId);
      }
      if (JsOpts.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(JsOpts);
      }
      // Entries are written in field order, between JsOpts and ImageFormat; an empty map writes
      // nothing.
      httpHeadersByUrl_.WriteTo(output, _map_httpHeadersByUrl__codec);
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        output.WriteRawTag(64);
        output.WriteEnum((int) ImageFormat);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AppId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppId);
      }
      if (Identity.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Identity);
      }
      if (TypeId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TypeId);
      }
      if (ObjectId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectId);
      }
      if (NavRequestId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NavRequestId);
      }
      if (JsOpts.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(JsOpts);
      }
      size += httpHeadersByUrl_.CalculateSize(_map_httpHeadersByUrl__codec);
      if (ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ImageFormat);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SenseOnlineParamV1 other) {
      if (other == null) {
        return;
      }
      if (other.AppId.Length != 0) {
        AppId = other.AppId;
      }
      if (other.Identity.Length != 0) {
        Identity = other.Identity;
      }
      if (other.TypeId.Length != 0) {
        TypeId = other.TypeId;
      }
      if (other.ObjectId.Length != 0) {
        ObjectId = other.ObjectId;
      }
      if (other.NavRequestId.Length != 0) {
        NavRequestId = other.NavRequestId;
      }
      if (other.JsOpts.Length != 0) {
        JsOpts = other.JsOpts;
      }
      // Entries of other are added to this map.
      httpHeadersByUrl_.Add(other.httpHeadersByUrl_);
      if (other.ImageFormat != global::ReportingWebRenderer.ImageFormat.None) {
        ImageFormat = other.ImageFormat;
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
            AppId = input.ReadString();
            break;
          }
          case 18: {
            Identity = input.ReadString();
            break;
          }
          case 26: {
            TypeId = input.ReadString();
            break;
          }
          case 34: {
            ObjectId = input.ReadString();
            break;
          }
          case 42: {
            NavRequestId = input.ReadString();
            break;
          }
          case 50: {
            JsOpts = input.ReadString();
            break;
          }
          case 58: {
            // A URL key that appears twice on the wire keeps the later header list.
            httpHeadersByUrl_.AddEntriesFrom(input, _map_httpHeadersByUrl__codec);
            break;
          }
          case 64: {
            ImageFormat = (global::ReportingWebRenderer.ImageFormat) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// What a snapshot cost the renderer.
  /// </summary>
  public sealed partial class SnapshotMetrics : pb::IMessage<SnapshotMetrics> {
    /// <summary>
    /// Shared parser for snapshot metrics.
    /// </summary>
    private static readonly pb::MessageParser<SnapshotMetrics> _parser = new pb::MessageParser<SnapshotMetrics>(() => new SnapshotMetrics());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SnapshotMetrics> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 31 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[31]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnapshotMetrics() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnapshotMetrics(SnapshotMetrics other) : this() {
      pixels_ = other.pixels_;
      browserDurationMsec_ = other.browserDurationMsec_;
      jsDurationMsec_ = other.jsDurationMsec_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnapshotMetrics Clone() {
      return new SnapshotMetrics(this);
    }

    /// <summary>Field number for the "Pixels" field.</summary>
    public const int PixelsFieldNumber = 1;
    /// <summary>
    /// 0 is the default and is not sent, so a reader cannot tell a measured 0 from a missing value.
    /// </summary>
    private long pixels_ = 0L;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Pixels {
      get { return pixels_; }
      set {
        pixels_ = value;
      }
    }

    /// <summary>Field number for the "BrowserDurationMsec" field.</summary>
    public const int BrowserDurationMsecFieldNumber = 2;
    private long browserDurationMsec_ = 0L;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long BrowserDurationMsec {
      get { return browserDurationMsec_; }
      set {
        browserDurationMsec_ = value;
      }
    }

    /// <summary>Field number for the "JsDurationMsec" field.</summary>
    public const int JsDurationMsecFieldNumber = 3;
    private long jsDurationMsec_ = 0L;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long JsDurationMsec {
      get { return jsDurationMsec_; }
      set {
        jsDurationMsec_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SnapshotMetrics);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SnapshotMetrics other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Pixels != other.Pixels) return false;
      if (BrowserDurationMsec != other.BrowserDurationMsec) return false;
      if (JsDurationMsec != other.JsDurationMsec) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Pixels != 0L) hash ^= Pixels.GetHashCode();
      if (BrowserDurationMsec != 0L) hash ^= BrowserDurationMsec.GetHashCode();
      if (JsDurationMsec != 0L) hash ^= JsDurationMsec.GetHashCode();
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
      if (Pixels != 0L) {
        // Tag 8 is field 1, varint.
        output.WriteRawTag(8);
        // Plain varint: a negative value takes 10 bytes.
        output.WriteInt64(Pixels);
      }
      if (BrowserDurationMsec != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(BrowserDurationMsec);
      }
      if (JsDurationMsec != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(JsDurationMsec);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Pixels != 0L) {
        // 1,000,000 pixels fits in a 3-byte varint (16384 up to 2097151), so it costs 1 + 3 = 4
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Pixels);
      }
      if (BrowserDurationMsec != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(BrowserDurationMsec);
      }
      if (JsDurationMsec != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(JsDurationMsec);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SnapshotMetrics other) {
      if (other == null) {
        return;
      }
      // Merging a 0 keeps the current value.
      if (other.Pixels != 0L) {
        Pixels = other.Pixels;
      }
      if (other.BrowserDurationMsec != 0L) {
        BrowserDurationMsec = other.BrowserDurationMsec;
      }
      if (other.JsDurationMsec != 0L) {
        JsDurationMsec = other.JsDurationMsec;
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
            Pixels = input.ReadInt64();
            break;
          }
          case 16: {
            BrowserDurationMsec = input.ReadInt64();
            break;
          }
          case 24: {
            JsDurationMsec = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Names one snapshot request of a pool.
  /// </summary>
  public sealed partial class RequestId : pb::IMessage<RequestId> {
    /// <summary>
    /// Shared parser for request ids.
    /// </summary>
    private static readonly pb::MessageParser<RequestId> _parser = new pb::MessageParser<RequestId>(() => new RequestId());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RequestId> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 32 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[32]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RequestId() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RequestId(RequestId other) : this() {
      workerPoolGuid_ = other.workerPoolGuid_;
      requestId_ = other.requestId_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RequestId Clone() {
      return new RequestId(this);
    }

    /// <summary>Field number for the "WorkerPoolGuid" field.</summary>
    public const int WorkerPoolGuidFieldNumber = 1;
    /// <summary>
    /// Held as text, not as a Guid, so any string is accepted. Two spellings of one GUID, such as
    /// upper and lower case, make unequal ids.
    /// </summary>
    private string workerPoolGuid_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string WorkerPoolGuid {
      get { return workerPoolGuid_; }
      set {
        workerPoolGuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RequestId_" field.</summary>
    public const int RequestIdFieldNumber = 2;
    private string requestId_ = "";
    /// <summary>
    /// The trailing underscore is there because a member cannot have the name of the class that
    /// contains it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RequestId_ {
      get { return requestId_; }
      set {
        requestId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RequestId);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RequestId other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WorkerPoolGuid != other.WorkerPoolGuid) return false;
      if (RequestId_ != other.RequestId_) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (WorkerPoolGuid.Length != 0) hash ^= WorkerPoolGuid.GetHashCode();
      if (RequestId_.Length != 0) hash ^= RequestId_.GetHashCode();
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
      if (WorkerPoolGuid.Length != 0) {
        // Tag 10 is field 1, a string.
        output.WriteRawTag(10);
        output.WriteString(WorkerPoolGuid);
      }
      if (RequestId_.Length != 0) {
        // Tag 18 is field 2, a string.
        output.WriteRawTag(18);
        output.WriteString(RequestId_);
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
      if (RequestId_.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RequestId_);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RequestId other) {
      if (other == null) {
        return;
      }
      // Each part is taken from other only when it is not empty.
      if (other.WorkerPoolGuid.Length != 0) {
        WorkerPoolGuid = other.WorkerPoolGuid;
      }
      if (other.RequestId_.Length != 0) {
        RequestId_ = other.RequestId_;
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
            WorkerPoolGuid = input.ReadString();
            break;
          }
          case 18: {
            RequestId_ = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Result of an operation.
  /// </summary>
  public sealed partial class OperationResultReply : pb::IMessage<OperationResultReply> {
    /// <summary>
    /// Shared parser for operation results.
    /// </summary>
    private static readonly pb::MessageParser<OperationResultReply> _parser = new pb::MessageParser<OperationResultReply>(() => new OperationResultReply());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OperationResultReply> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 33 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[33]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OperationResultReply() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OperationResultReply(OperationResultReply other) : this() {
      result_ = other.result_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OperationResultReply Clone() {
      return new OperationResultReply(this);
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 1;
    /// <summary>
    /// UnknownResult is the default and is never written, so a reply without field 1 reads as
    /// UnknownResult.
    /// </summary>
    private global::ReportingWebRenderer.OperationResult result_ = global::ReportingWebRenderer.OperationResult.UnknownResult;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.OperationResult Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OperationResultReply);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OperationResultReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Result != other.Result) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Result != global::ReportingWebRenderer.OperationResult.UnknownResult) hash ^= Result.GetHashCode();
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
      if (Result != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        // Tag 8 is field 1, varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) Result);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Result != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(OperationResultReply other) {
      if (other == null) {
        return;
      }
      // Merging can never set the result back to UnknownResult.
      if (other.Result != global::ReportingWebRenderer.OperationResult.UnknownResult) {
        Result = other.Result;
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
            // A number without a named member is kept, cast to the enum.
            Result = (global::ReportingWebRenderer.OperationResult) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A UTC time split into its fields.
  /// </summary>
  public sealed partial class Timestamp : pb::IMessage<Timestamp> {
    /// <summary>
    /// Shared parser for timestamps.
    /// </summary>
    private static readonly pb::MessageParser<Timestamp> _parser = new pb::MessageParser<Timestamp>(() => new Timestamp());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Timestamp> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 34 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[34]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Timestamp() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Timestamp(Timestamp other) : this() {
      // All fields are plain ints, copied by value.
      year_ = other.year_;
      month_ = other.month_;
      dayOfWeek_ = other.dayOfWeek_;
      dayOfMonth_ = other.dayOfMonth_;
      hour_ = other.hour_;
      minute_ = other.minute_;
      second_ = other.second_;
      millisecond_ = other.millisecond_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Timestamp Clone() {
      return new Timestamp(this);
    }

    /// <summary>Field number for the "Year" field.</summary>
    public const int YearFieldNumber = 1;
    /// <summary>
    /// Nothing checks ranges: a Month of 13 or an Hour of -1 is accepted and sent.
    /// </summary>
    private int year_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Year {
      get { return year_; }
      set {
        year_ = value;
      }
    }

    /// <summary>Field number for the "Month" field.</summary>
    public const int MonthFieldNumber = 2;
    private int month_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Month {
      get { return month_; }
      set {
        month_ = value;
      }
    }

    /// <summary>Field number for the "DayOfWeek" field.</summary>
    public const int DayOfWeekFieldNumber = 3;
    /// <summary>
    /// 0 is the default and is not sent; it reads back as 0. Nothing checks it against the date
    /// fields.
    /// </summary>
    private int dayOfWeek_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DayOfWeek {
      get { return dayOfWeek_; }
      set {
        dayOfWeek_ = value;
      }
    }

    /// <summary>Field number for the "DayOfMonth" field.</summary>
    public const int DayOfMonthFieldNumber = 4;
    private int dayOfMonth_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DayOfMonth {
      get { return dayOfMonth_; }
      set {
        dayOfMonth_ = value;
      }
    }

    /// <summary>Field number for the "Hour" field.</summary>
    public const int HourFieldNumber = 5;
    private int hour_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Hour {
      get { return hour_; }
      set {
        hour_ = value;
      }
    }

    /// <summary>Field number for the "Minute" field.</summary>
    public const int MinuteFieldNumber = 6;
    private int minute_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Minute {
      get { return minute_; }
      set {
        minute_ = value;
      }
    }

    /// <summary>Field number for the "Second" field.</summary>
    public const int SecondFieldNumber = 7;
    private int second_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Second {
      get { return second_; }
      set {
        second_ = value;
      }
    }

    /// <summary>Field number for the "Millisecond" field.</summary>
    public const int MillisecondFieldNumber = 8;
    private int millisecond_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Millisecond {
      get { return millisecond_; }
      set {
        millisecond_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Timestamp);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Timestamp other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Field by field, so two timestamps for the same day that differ only in DayOfWeek compare
      // unequal.
      if (Year != other.Year) return false;
      if (Month != other.Month) return false;
      if (DayOfWeek != other.DayOfWeek) return false;
      if (DayOfMonth != other.DayOfMonth) return false;
      if (Hour != other.Hour) return false;
      if (Minute != other.Minute) return false;
      if (Second != other.Second) return false;
      if (Millisecond != other.Millisecond) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Year != 0) hash ^= Year.GetHashCode();
      if (Month != 0) hash ^= Month.GetHashCode();
      if (DayOfWeek != 0) hash ^= DayOfWeek.GetHashCode();
      if (DayOfMonth != 0) hash ^= DayOfMonth.GetHashCode();
      if (Hour != 0) hash ^= Hour.GetHashCode();
      if (Minute != 0) hash ^= Minute.GetHashCode();
      if (Second != 0) hash ^= Second.GetHashCode();
      if (Millisecond != 0) hash ^= Millisecond.GetHashCode();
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
      if (Year != 0) {
        output.WriteRawTag(8);
        // Tags 8 to 64 are fields 1 to 8, all varint: field n has tag n << 3.
        output.WriteInt32(Year);
      }
      if (Month != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Month);
      }
      if (DayOfWeek != 0) {
        output.WriteRawTag(24);
        // Tag 24 is field 3, varint.
        output.WriteInt32(DayOfWeek);
      }
      if (DayOfMonth != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(DayOfMonth);
      }
      if (Hour != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Hour);
      }
      if (Minute != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Minute);
      }
      if (Second != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Second);
      }
      if (Millisecond != 0) {
        output.WriteRawTag(64);
        // Tag 64 is field 8: 8 << 3 = 64.
        output.WriteInt32(Millisecond);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Year != 0) {
        // A Year from 128 to 16383 takes a 2-byte varint, 3 bytes with its tag.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Year);
      }
      if (Month != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Month);
      }
      if (DayOfWeek != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DayOfWeek);
      }
      if (DayOfMonth != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DayOfMonth);
      }
      if (Hour != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Hour);
      }
      if (Minute != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Minute);
      }
      if (Second != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Second);
      }
      if (Millisecond != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Millisecond);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Timestamp other) {
      if (other == null) {
        return;
      }
      // Only nonzero fields overwrite, so merging can mix fields from both timestamps.
      if (other.Year != 0) {
        Year = other.Year;
      }
      if (other.Month != 0) {
        Month = other.Month;
      }
      if (other.DayOfWeek != 0) {
        DayOfWeek = other.DayOfWeek;
      }
      if (other.DayOfMonth != 0) {
        DayOfMonth = other.DayOfMonth;
      }
      if (other.Hour != 0) {
        Hour = other.Hour;
      }
      if (other.Minute != 0) {
        Minute = other.Minute;
      }
      if (other.Second != 0) {
        Second = other.Second;
      }
      if (other.Millisecond != 0) {
        Millisecond = other.Millisecond;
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
            Year = input.ReadInt32();
            break;
          }
          case 16: {
            Month = input.ReadInt32();
            break;
          }
          case 24: {
            DayOfWeek = input.ReadInt32();
            break;
          }
          case 32: {
            DayOfMonth = input.ReadInt32();
            break;
          }
          case 40: {
            Hour = input.ReadInt32();
            break;
          }
          case 48: {
            Minute = input.ReadInt32();
            break;
          }
          case 56: {
            Second = input.ReadInt32();
            break;
          }
          case 64: {
            Millisecond = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A browser cookie.
  /// </summary>
  public sealed partial class Cookie : pb::IMessage<Cookie> {
    /// <summary>
    /// Shared parser for cookies.
    /// </summary>
    private static readonly pb::MessageParser<Cookie> _parser = new pb::MessageParser<Cookie>(() => new Cookie());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Cookie> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 35 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[35]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Cookie() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Cookie(Cookie other) : this() {
      // The three timestamps are cloned when set; all other fields are values or immutable
      // strings.
      creation_ = other.creation_ != null ? other.creation_.Clone() : null;
      domain_ = other.domain_;
      expires_ = other.expires_ != null ? other.expires_.Clone() : null;
      thereIsExpires_ = other.thereIsExpires_;
      httponly_ = other.httponly_;
      lastAccess_ = other.lastAccess_ != null ? other.lastAccess_.Clone() : null;
      name_ = other.name_;
      path_ = other.path_;
      secure_ = other.secure_;
      value_ = other.value_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Cookie Clone() {
      return new Cookie(this);
    }

    /// <summary>Field number for the "Creation" field.</summary>
    public const int CreationFieldNumber = 1;
    /// <summary>
    /// Null means no creation time was sent.
    /// </summary>
    private global::ReportingWebRenderer.Timestamp creation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.Timestamp Creation {
      get { return creation_; }
      set {
        creation_ = value;
      }
    }

    /// <summary>Field number for the "Domain" field.</summary>
    public const int DomainFieldNumber = 2;
    private string domain_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Domain {
      get { return domain_; }
      set {
        domain_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Expires" field.</summary>
    public const int ExpiresFieldNumber = 3;
    /// <summary>
    /// Expires and ThereIsExpires are kept and sent separately; nothing here ties one to the other.
    /// </summary>
    private global::ReportingWebRenderer.Timestamp expires_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.Timestamp Expires {
      get { return expires_; }
      set {
        expires_ = value;
      }
    }

    /// <summary>Field number for the "ThereIsExpires" field.</summary>
    public const int ThereIsExpiresFieldNumber = 4;
    /// <summary>
    /// false is the default and is never written.
    /// </summary>
    private bool thereIsExpires_ = false;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ThereIsExpires {
      get { return thereIsExpires_; }
      set {
        thereIsExpires_ = value;
      }
    }

    /// <summary>Field number for the "Httponly" field.</summary>
    public const int HttponlyFieldNumber = 5;
    /// <summary>
    /// false is the default and is never written.
    /// </summary>
    private bool httponly_ = false;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Httponly {
      get { return httponly_; }
      set {
        httponly_ = value;
      }
    }

    /// <summary>Field number for the "LastAccess" field.</summary>
    public const int LastAccessFieldNumber = 6;
    private global::ReportingWebRenderer.Timestamp lastAccess_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.Timestamp LastAccess {
      get { return lastAccess_; }
      set {
        lastAccess_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 7;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Path" field.</summary>
    public const int PathFieldNumber = 8;
    private string path_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Path {
      get { return path_; }
      set {
        path_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Secure" field.</summary>
    public const int SecureFieldNumber = 9;
    /// <summary>
    /// false is the default and is never written.
    /// </summary>
    private bool secure_ = false;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Secure {
      get { return secure_; }
      set {
        secure_ = value;
      }
    }

    /// <summary>Field number for the "Value" field.</summary>
    public const int ValueFieldNumber = 10;
    private string value_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Value {
      get { return value_; }
      set {
        value_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Cookie);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Cookie other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Timestamps compare as messages: two absent ones are equal, but an absent one and an empty
      // one are not.
      if (!object.Equals(Creation, other.Creation)) return false;
      if (Domain != other.Domain) return false;
      if (!object.Equals(Expires, other.Expires)) return false;
      if (ThereIsExpires != other.ThereIsExpires) return false;
      if (Httponly != other.Httponly) return false;
      if (!object.Equals(LastAccess, other.LastAccess)) return false;
      if (Name != other.Name) return false;
      if (Path != other.Path) return false;
      if (Secure != other.Secure) return false;
      if (Value != other.Value) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (creation_ != null) hash ^= Creation.GetHashCode();
      if (Domain.Length != 0) hash ^= Domain.GetHashCode();
      if (expires_ != null) hash ^= Expires.GetHashCode();
      if (ThereIsExpires != false) hash ^= ThereIsExpires.GetHashCode();
      if (Httponly != false) hash ^= Httponly.GetHashCode();
      if (lastAccess_ != null) hash ^= LastAccess.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (Path.Length != 0) hash ^= Path.GetHashCode();
      if (Secure != false) hash ^= Secure.GetHashCode();
      if (Value.Length != 0) hash ^= Value.GetHashCode();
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
      if (creation_ != null) {
        // Tag 10 is field 1, length-delimited.
        output.WriteRawTag(10);
        output.WriteMessage(Creation);
      }
      if (Domain.Length != 0) {
        // Tag 18 is field 2, a string.
        output.WriteRawTag(18);
        output.WriteString(Domain);
      }
      if (expires_ != null) {
        // Tag 26 is field 3, a message.
        output.WriteRawTag(26);
        output.WriteMessage(Expires);
      }
      if (ThereIsExpires != false) {
        // Tag 32 is field 4, varint.
        output.WriteRawTag(32);
        output.WriteBool(ThereIsExpires);
      }
      if (Httponly != false) {
        // Tag 40 is field 5, varint.
        output.WriteRawTag(40);
        output.WriteBool(Httponly);
      }
      if (lastAccess_ != null) {
        // Tag 50 is field 6, a message.
        output.WriteRawTag(50);
        output.WriteMessage(LastAccess);
      }
      if (Name.Length != 0) {
        // Tag 58 is field 7, a string.
        output.WriteRawTag(58);
        output.WriteString(Name);
      }
      if (Path.Length != 0) {
        // Tag 66 is field 8, a string: 8 << 3 | 2 = 66.
        output.WriteRawTag(66);
        output.WriteString(Path);
      }
      if (Secure != false) {
        // Tag 72 is field 9, varint.
        output.WriteRawTag(72);
        output.WriteBool(Secure);
      }
      if (Value.Length != 0) {
        // Tag 82 is field 10, a string.
        output.WriteRawTag(82);
        output.WriteString(Value);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (creation_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Creation);
      }
      if (Domain.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Domain);
      }
      if (expires_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Expires);
      }
      if (ThereIsExpires != false) {
        // A bool costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (Httponly != false) {
        size += 1 + 1;
      }
      if (lastAccess_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastAccess);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Path.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Path);
      }
      if (Secure != false) {
        size += 1 + 1;
      }
      if (Value.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Value);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Cookie other) {
      if (other == null) {
        return;
      }
      if (other.creation_ != null) {
        if (creation_ == null) {
          Creation = new global::ReportingWebRenderer.Timestamp();
        }
        // Timestamps merge field by field. A merged Expires whose Hour is 0 keeps this cookie's
        // Hour.
        Creation.MergeFrom(other.Creation);
      }
      if (other.Domain.Length != 0) {
        Domain = other.Domain;
      }
      if (other.expires_ != null) {
        if (expires_ == null) {
          Expires = new global::ReportingWebRenderer.Timestamp();
        }
        Expires.MergeFrom(other.Expires);
      }
      // Merging can set a flag to true but never back to false.
      if (other.ThereIsExpires != false) {
        ThereIsExpires = other.ThereIsExpires;
      }
      if (other.Httponly != false) {
        Httponly = other.Httponly;
      }
      if (other.lastAccess_ != null) {
        if (lastAccess_ == null) {
          LastAccess = new global::ReportingWebRenderer.Timestamp();
        }
        LastAccess.MergeFrom(other.LastAccess);
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.Path.Length != 0) {
        Path = other.Path;
      }
      if (other.Secure != false) {
        Secure = other.Secure;
      }
      if (other.Value.Length != 0) {
        Value = other.Value;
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
            if (creation_ == null) {
              Creation = new global::ReportingWebRenderer.Timestamp();
            }
            // Repeated occurrences of field 1 merge into one Creation.
            input.ReadMessage(Creation);
            break;
          }
          case 18: {
            Domain = input.ReadString();
            break;
          }
          case 26: {
            if (expires_ == null) {
              Expires = new global::ReportingWebRenderer.Timestamp();
            }
            input.ReadMessage(Expires);
            break;
          }
          case 32: {
            ThereIsExpires = input.ReadBool();
            break;
          }
          case 40: {
            Httponly = input.ReadBool();
            break;
          }
          case 50: {
            if (lastAccess_ == null) {
              LastAccess = new global::ReportingWebRenderer.Timestamp();
            }
            input.ReadMessage(LastAccess);
            break;
          }
          case 58: {
            Name = input.ReadString();
            break;
          }
          case 66: {
            Path = input.ReadString();
            break;
          }
          case 72: {
            Secure = input.ReadBool();
            break;
          }
          case 82: {
            Value = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Asks whether the renderer serves.
  /// </summary>
  public sealed partial class HealthCheckRequest : pb::IMessage<HealthCheckRequest> {
    /// <summary>
    /// Shared parser for health check requests.
    /// </summary>
    private static readonly pb::MessageParser<HealthCheckRequest> _parser = new pb::MessageParser<HealthCheckRequest>(() => new HealthCheckRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HealthCheckRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 36 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[36]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HealthCheckRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HealthCheckRequest(HealthCheckRequest other) : this() {
      // There are no known fields; only unknown ones are copied.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HealthCheckRequest Clone() {
      return new HealthCheckRequest(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as HealthCheckRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(HealthCheckRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Only unknown fields are compared, so any two plain requests are equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Stays 1 for every request without unknown fields.
      int hash = 1;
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
      // A plain request writes no bytes at all.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(HealthCheckRequest other) {
      if (other == null) {
        return;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Every tag ends up in the unknown fields.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
        }
      }
    }

  }

  /// <summary>
  /// Whether the renderer serves.
  /// </summary>
  public sealed partial class HealthCheckReply : pb::IMessage<HealthCheckReply> {
    /// <summary>
    /// Shared parser for health check replies.
    /// </summary>
    private static readonly pb::MessageParser<HealthCheckReply> _parser = new pb::MessageParser<HealthCheckReply>(() => new HealthCheckReply());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HealthCheckReply> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 37 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[37]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HealthCheckReply() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HealthCheckReply(HealthCheckReply other) : this() {
      status_ = other.status_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HealthCheckReply Clone() {
      return new HealthCheckReply(this);
    }

    /// <summary>Field number for the "Status" field.</summary>
    public const int StatusFieldNumber = 1;
    /// <summary>
    /// Unknown is the default and is never written, so a reply without field 1 reads as Unknown.
    /// </summary>
    private global::ReportingWebRenderer.HealthCheckReply.Types.ServiceStatus status_ = global::ReportingWebRenderer.HealthCheckReply.Types.ServiceStatus.Unknown;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.HealthCheckReply.Types.ServiceStatus Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as HealthCheckReply);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(HealthCheckReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Status != other.Status) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Status != global::ReportingWebRenderer.HealthCheckReply.Types.ServiceStatus.Unknown) hash ^= Status.GetHashCode();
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
      if (Status != global::ReportingWebRenderer.HealthCheckReply.Types.ServiceStatus.Unknown) {
        // Tag 8 is field 1, varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) Status);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Status != global::ReportingWebRenderer.HealthCheckReply.Types.ServiceStatus.Unknown) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(HealthCheckReply other) {
      if (other == null) {
        return;
      }
      // Merging can never set the status back to Unknown.
      if (other.Status != global::ReportingWebRenderer.HealthCheckReply.Types.ServiceStatus.Unknown) {
        Status = other.Status;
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
            Status = (global::ReportingWebRenderer.HealthCheckReply.Types.ServiceStatus) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the HealthCheckReply message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// The numbers are the wire values; keep them when adding members.
      /// </summary>
      public enum ServiceStatus {
        /// <summary>
        /// 0 is also what a reply without a status reads as.
        /// </summary>
        [pbr::OriginalName("UNKNOWN")] Unknown = 0,
        [pbr::OriginalName("SERVING")] Serving = 1,
        [pbr::OriginalName("NOT_SERVING")] NotServing = 2,
      }

    }
    #endregion

  }

  /// <summary>
  /// Asks for the current or default settings of one kind.
  /// </summary>
  public sealed partial class SettingsTypeRequest : pb::IMessage<SettingsTypeRequest> {
    /// <summary>
    /// Shared parser for settings-type requests.
    /// </summary>
    private static readonly pb::MessageParser<SettingsTypeRequest> _parser = new pb::MessageParser<SettingsTypeRequest>(() => new SettingsTypeRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SettingsTypeRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 38 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[38]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsTypeRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsTypeRequest(SettingsTypeRequest other) : this() {
      version_ = other.version_;
      type_ = other.type_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsTypeRequest Clone() {
      return new SettingsTypeRequest(this);
    }

    /// <summary>Field number for the "Version" field.</summary>
    public const int VersionFieldNumber = 1;
    /// <summary>
    /// Current is the default and is never written.
    /// </summary>
    private global::ReportingWebRenderer.SettingsTypeRequest.Types.Version version_ = global::ReportingWebRenderer.SettingsTypeRequest.Types.Version.Current;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.SettingsTypeRequest.Types.Version Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    /// <summary>Field number for the "Type" field.</summary>
    public const int TypeFieldNumber = 2;
    /// <summary>
    /// Logger is the default and is never written, so a request with no Type field reads as Logger.
    /// </summary>
    private global::ReportingWebRenderer.SettingsType type_ = global::ReportingWebRenderer.SettingsType.Logger;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.SettingsType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SettingsTypeRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SettingsTypeRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Version != other.Version) return false;
      if (Type != other.Type) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Version != global::ReportingWebRenderer.SettingsTypeRequest.Types.Version.Current) hash ^= Version.GetHashCode();
      if (Type != global::ReportingWebRenderer.SettingsType.Logger) hash ^= Type.GetHashCode();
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
      if (Version != global::ReportingWebRenderer.SettingsTypeRequest.Types.Version.Current) {
        // Tag 8 is field 1, varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) Version);
      }
      if (Type != global::ReportingWebRenderer.SettingsType.Logger) {
        // Tag 16 is field 2, varint.
        output.WriteRawTag(16);
        output.WriteEnum((int) Type);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Version != global::ReportingWebRenderer.SettingsTypeRequest.Types.Version.Current) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Version);
      }
      if (Type != global::ReportingWebRenderer.SettingsType.Logger) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SettingsTypeRequest other) {
      if (other == null) {
        return;
      }
      // Merging can set neither Version back to Current nor Type back to Logger.
      if (other.Version != global::ReportingWebRenderer.SettingsTypeRequest.Types.Version.Current) {
        Version = other.Version;
      }
      if (other.Type != global::ReportingWebRenderer.SettingsType.Logger) {
        Type = other.Type;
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
            Version = (global::ReportingWebRenderer.SettingsTypeRequest.Types.Version) input.ReadEnum();
            break;
          }
          case 16: {
            Type = (global::ReportingWebRenderer.SettingsType) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the SettingsTypeRequest message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// The numbers are the wire values; Current is 0 and therefore the default.
      /// </summary>
      public enum Version {
        [pbr::OriginalName("CURRENT")] Current = 0,
        [pbr::OriginalName("DEFAULT")] Default = 1,
      }

    }
    #endregion

  }

  /// <summary>
  /// The renderer's log settings.
  /// </summary>
  public sealed partial class LogSettings : pb::IMessage<LogSettings> {
    /// <summary>
    /// Shared parser for log settings.
    /// </summary>
    private static readonly pb::MessageParser<LogSettings> _parser = new pb::MessageParser<LogSettings>(() => new LogSettings());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LogSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 39 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[39]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogSettings(LogSettings other) : this() {
      logAppender_ = other.logAppender_;
      logLevel_ = other.logLevel_;
      filePath_ = other.filePath_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogSettings Clone() {
      return new LogSettings(this);
    }

    /// <summary>Field number for the "LogAppender" field.</summary>
    public const int LogAppenderFieldNumber = 1;
    /// <summary>
    /// File is the only named appender and the default, so it is never written.
    /// </summary>
    private global::ReportingWebRenderer.LogSettings.Types.LogAppender logAppender_ = global::ReportingWebRenderer.LogSettings.Types.LogAppender.File;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.LogSettings.Types.LogAppender LogAppender {
      get { return logAppender_; }
      set {
        logAppender_ = value;
      }
    }

    /// <summary>Field number for the "LogLevel" field.</summary>
    public const int LogLevelFieldNumber = 2;
    /// <summary>
    /// Trace is the default and is never written, so a LogSettings without a level reads as Trace.
    /// </summary>
    private global::ReportingWebRenderer.LogLevel logLevel_ = global::ReportingWebRenderer.LogLevel.Trace;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.LogLevel LogLevel {
      get { return logLevel_; }
      set {
        logLevel_ = value;
      }
    }

    /// <summary>Field number for the "FilePath" field.</summary>
    public const int FilePathFieldNumber = 3;
    /// <summary>
    /// An empty path is not sent and reads back as "".
    /// </summary>
    private string filePath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FilePath {
      get { return filePath_; }
      set {
        filePath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LogSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LogSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (LogAppender != other.LogAppender) return false;
      if (LogLevel != other.LogLevel) return false;
      if (FilePath != other.FilePath) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (LogAppender != global::ReportingWebRenderer.LogSettings.Types.LogAppender.File) hash ^= LogAppender.GetHashCode();
      if (LogLevel != global::ReportingWebRenderer.LogLevel.Trace) hash ^= LogLevel.GetHashCode();
      if (FilePath.Length != 0) hash ^= FilePath.GetHashCode();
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
      if (LogAppender != global::ReportingWebRenderer.LogSettings.Types.LogAppender.File) {
        // Tag 8 is field 1, varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) LogAppender);
      }
      if (LogLevel != global::ReportingWebRenderer.LogLevel.Trace) {
        // Tag 16 is field 2, varint.
        output.WriteRawTag(16);
        output.WriteEnum((int) LogLevel);
      }
      if (FilePath.Length != 0) {
        // Tag 26 is field 3, a string.
        output.WriteRawTag(26);
        output.WriteString(FilePath);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (LogAppender != global::ReportingWebRenderer.LogSettings.Types.LogAppender.File) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) LogAppender);
      }
      if (LogLevel != global::ReportingWebRenderer.LogLevel.Trace) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) LogLevel);
      }
      if (FilePath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FilePath);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LogSettings other) {
      if (other == null) {
        return;
      }
      if (other.LogAppender != global::ReportingWebRenderer.LogSettings.Types.LogAppender.File) {
        LogAppender = other.LogAppender;
      }
      // Merging can never set the level back to Trace.
      if (other.LogLevel != global::ReportingWebRenderer.LogLevel.Trace) {
        LogLevel = other.LogLevel;
      }
      if (other.FilePath.Length != 0) {
        FilePath = other.FilePath;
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
            LogAppender = (global::ReportingWebRenderer.LogSettings.Types.LogAppender) input.ReadEnum();
            break;
          }
          case 16: {
            LogLevel = (global::ReportingWebRenderer.LogLevel) input.ReadEnum();
            break;
          }
          case 26: {
            FilePath = input.ReadString();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the LogSettings message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// The numbers are the wire values; File is 0 and therefore the default.
      /// </summary>
      public enum LogAppender {
        [pbr::OriginalName("FILE")] File = 0,
      }

    }
    #endregion

  }

  /// <summary>
  /// One kind of settings.
  /// </summary>
  public sealed partial class Settings : pb::IMessage<Settings> {
    /// <summary>
    /// Shared parser for settings.
    /// </summary>
    private static readonly pb::MessageParser<Settings> _parser = new pb::MessageParser<Settings>(() => new Settings());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Settings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 40 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[40]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Settings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Settings(Settings other) : this() {
      // LogSettings is the only member, cloned when chosen.
      switch (other.ParamCase) {
        case ParamOneofCase.LogSettings:
          LogSettings = other.LogSettings.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Settings Clone() {
      return new Settings(this);
    }

    /// <summary>Field number for the "LogSettings" field.</summary>
    public const int LogSettingsFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.LogSettings LogSettings {
      // Reads as null unless LogSettings is chosen.
      get { return paramCase_ == ParamOneofCase.LogSettings ? (global::ReportingWebRenderer.LogSettings) param_ : null; }
      set {
        param_ = value;
        // Assigning null sets the case back to None.
        paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.LogSettings;
      }
    }

    private object param_;
    /// <summary>Enum of possible cases for the "Param" oneof.</summary>
    public enum ParamOneofCase {
      None = 0,
      LogSettings = 1,
    }
    private ParamOneofCase paramCase_ = ParamOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ParamOneofCase ParamCase {
      get { return paramCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearParam() {
      paramCase_ = ParamOneofCase.None;
      param_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Settings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Settings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(LogSettings, other.LogSettings)) return false;
      // The case is compared as well as the member.
      if (ParamCase != other.ParamCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (paramCase_ == ParamOneofCase.LogSettings) hash ^= LogSettings.GetHashCode();
      hash ^= (int) paramCase_;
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
      if (paramCase_ == ParamOneofCase.LogSettings) {
        // Tag 10 is field 1, written by case, so an empty LogSettings that is set is still sent.
        output.WriteRawTag(10);
        output.WriteMessage(LogSettings);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (paramCase_ == ParamOneofCase.LogSettings) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LogSettings);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Settings other) {
      if (other == null) {
        return;
      }
      switch (other.ParamCase) {
        case ParamOneofCase.LogSettings:
          // A set LogSettings merges field by field, created first when missing.
          if (LogSettings == null) {
            LogSettings = new global::ReportingWebRenderer.LogSettings();
          }
          LogSettings.MergeFrom(other.LogSettings);
          break;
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
            // The read starts from the current LogSettings, so two occurrences of field 1 merge.
            global::ReportingWebRenderer.LogSettings subBuilder = new global::ReportingWebRenderer.LogSettings();
            if (paramCase_ == ParamOneofCase.LogSettings) {
              subBuilder.MergeFrom(LogSettings);
            }
            input.ReadMessage(subBuilder);
            // Assigned only after a successful read.
            LogSettings = subBuilder;
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Settings asked for.
  /// </summary>
  public sealed partial class SettingsReply : pb::IMessage<SettingsReply> {
    /// <summary>
    /// Shared parser for settings replies.
    /// </summary>
    private static readonly pb::MessageParser<SettingsReply> _parser = new pb::MessageParser<SettingsReply>(() => new SettingsReply());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SettingsReply> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 41 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[41]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsReply() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsReply(SettingsReply other) : this() {
      // Deep clone: each Settings is copied too.
      settings_ = other.settings_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsReply Clone() {
      return new SettingsReply(this);
    }

    /// <summary>Field number for the "Settings" field.</summary>
    public const int SettingsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1; each Settings is written as its own entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::ReportingWebRenderer.Settings> _repeated_settings__codec
        = pb::FieldCodec.ForMessage(10, global::ReportingWebRenderer.Settings.Parser);
    private readonly pbc::RepeatedField<global::ReportingWebRenderer.Settings> settings_ = new pbc::RepeatedField<global::ReportingWebRenderer.Settings>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ReportingWebRenderer.Settings> Settings {
      get { return settings_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SettingsReply);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SettingsReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Order counts in Equals.
      if(!settings_.Equals(other.settings_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= settings_.GetHashCode();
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
      settings_.WriteTo(output, _repeated_settings__codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += settings_.CalculateSize(_repeated_settings__codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SettingsReply other) {
      if (other == null) {
        return;
      }
      // Entries from other are appended, so settings of one kind can appear twice.
      settings_.Add(other.settings_);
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
            // Each occurrence of tag 10 appends one Settings.
            settings_.AddEntriesFrom(input, _repeated_settings__codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Changes the renderer's log level.
  /// </summary>
  public sealed partial class LogSettingsRequest : pb::IMessage<LogSettingsRequest> {
    /// <summary>
    /// Shared parser for log settings requests.
    /// </summary>
    private static readonly pb::MessageParser<LogSettingsRequest> _parser = new pb::MessageParser<LogSettingsRequest>(() => new LogSettingsRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LogSettingsRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 42 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[42]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogSettingsRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogSettingsRequest(LogSettingsRequest other) : this() {
      logLevel_ = other.logLevel_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogSettingsRequest Clone() {
      return new LogSettingsRequest(this);
    }

    /// <summary>Field number for the "LogLevel" field.</summary>
    public const int LogLevelFieldNumber = 1;
    /// <summary>
    /// Trace is the default. Asking for Trace sends nothing, and the receiver reads the missing
    /// field as Trace.
    /// </summary>
    private global::ReportingWebRenderer.LogLevel logLevel_ = global::ReportingWebRenderer.LogLevel.Trace;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.LogLevel LogLevel {
      get { return logLevel_; }
      set {
        logLevel_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LogSettingsRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LogSettingsRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (LogLevel != other.LogLevel) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (LogLevel != global::ReportingWebRenderer.LogLevel.Trace) hash ^= LogLevel.GetHashCode();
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
      if (LogLevel != global::ReportingWebRenderer.LogLevel.Trace) {
        // Tag 8 is field 1, varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) LogLevel);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (LogLevel != global::ReportingWebRenderer.LogLevel.Trace) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) LogLevel);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LogSettingsRequest other) {
      if (other == null) {
        return;
      }
      // Merging can never set the level back to Trace.
      if (other.LogLevel != global::ReportingWebRenderer.LogLevel.Trace) {
        LogLevel = other.LogLevel;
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
            LogLevel = (global::ReportingWebRenderer.LogLevel) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Changes one kind of settings.
  /// </summary>
  public sealed partial class SettingsRequest : pb::IMessage<SettingsRequest> {
    /// <summary>
    /// Shared parser for settings requests.
    /// </summary>
    private static readonly pb::MessageParser<SettingsRequest> _parser = new pb::MessageParser<SettingsRequest>(() => new SettingsRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SettingsRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 43 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[43]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsRequest(SettingsRequest other) : this() {
      // LogSettingsRequest is the only member, cloned when chosen.
      switch (other.ParamCase) {
        case ParamOneofCase.LogSettingsRequest:
          LogSettingsRequest = other.LogSettingsRequest.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsRequest Clone() {
      return new SettingsRequest(this);
    }

    /// <summary>Field number for the "LogSettingsRequest" field.</summary>
    public const int LogSettingsRequestFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.LogSettingsRequest LogSettingsRequest {
      // Reads as null unless LogSettingsRequest is chosen.
      get { return paramCase_ == ParamOneofCase.LogSettingsRequest ? (global::ReportingWebRenderer.LogSettingsRequest) param_ : null; }
      set {
        param_ = value;
        // Assigning null sets the case back to None.
        paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.LogSettingsRequest;
      }
    }

    private object param_;
    /// <summary>Enum of possible cases for the "Param" oneof.</summary>
    public enum ParamOneofCase {
      None = 0,
      LogSettingsRequest = 1,
    }
    private ParamOneofCase paramCase_ = ParamOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ParamOneofCase ParamCase {
      get { return paramCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearParam() {
      paramCase_ = ParamOneofCase.None;
      param_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SettingsRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SettingsRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(LogSettingsRequest, other.LogSettingsRequest)) return false;
      if (ParamCase != other.ParamCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (paramCase_ == ParamOneofCase.LogSettingsRequest) hash ^= LogSettingsRequest.GetHashCode();
      hash ^= (int) paramCase_;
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
      if (paramCase_ == ParamOneofCase.LogSettingsRequest) {
        // Tag 10 is field 1, written by case, so an empty request that is set is still sent. An
        // empty one asks for Trace, per LogSettingsRequest's default.
        output.WriteRawTag(10);
        output.WriteMessage(LogSettingsRequest);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (paramCase_ == ParamOneofCase.LogSettingsRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LogSettingsRequest);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SettingsRequest other) {
      if (other == null) {
        return;
      }
      switch (other.ParamCase) {
        case ParamOneofCase.LogSettingsRequest:
          // A set request merges field by field, created first when missing.
          if (LogSettingsRequest == null) {
            LogSettingsRequest = new global::ReportingWebRenderer.LogSettingsRequest();
          }
          LogSettingsRequest.MergeFrom(other.LogSettingsRequest);
          break;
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
            // The read starts from the current request, so two occurrences of field 1 merge.
            global::ReportingWebRenderer.LogSettingsRequest subBuilder = new global::ReportingWebRenderer.LogSettingsRequest();
            if (paramCase_ == ParamOneofCase.LogSettingsRequest) {
              subBuilder.MergeFrom(LogSettingsRequest);
            }
            input.ReadMessage(subBuilder);
            LogSettingsRequest = subBuilder;
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Resets one kind of settings to its defaults.
  /// </summary>
  public sealed partial class SettingsTypeEnvRequest : pb::IMessage<SettingsTypeEnvRequest> {
    /// <summary>
    /// Shared parser for settings reset requests.
    /// </summary>
    private static readonly pb::MessageParser<SettingsTypeEnvRequest> _parser = new pb::MessageParser<SettingsTypeEnvRequest>(() => new SettingsTypeEnvRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SettingsTypeEnvRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 44 in the descriptor's message list.
      get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[44]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsTypeEnvRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsTypeEnvRequest(SettingsTypeEnvRequest other) : this() {
      type_ = other.type_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SettingsTypeEnvRequest Clone() {
      return new SettingsTypeEnvRequest(this);
    }

    /// <summary>Field number for the "Type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Logger is the default and is never written, so a request with no Type reads as Logger.
    /// </summary>
    private global::ReportingWebRenderer.SettingsType type_ = global::ReportingWebRenderer.SettingsType.Logger;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ReportingWebRenderer.SettingsType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SettingsTypeEnvRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SettingsTypeEnvRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Type != other.Type) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Type != global::ReportingWebRenderer.SettingsType.Logger) hash ^= Type.GetHashCode();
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
      if (Type != global::ReportingWebRenderer.SettingsType.Logger) {
        // Tag 8 is field 1, varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) Type);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Type != global::ReportingWebRenderer.SettingsType.Logger) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SettingsTypeEnvRequest other) {
      if (other == null) {
        return;
      }
      // Merging can never set Type back to Logger.
      if (other.Type != global::ReportingWebRenderer.SettingsType.Logger) {
        Type = other.Type;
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
            Type = (global::ReportingWebRenderer.SettingsType) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
