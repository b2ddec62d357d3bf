/*
 * Defines two protocol buffer messages that the renderer serializes in the standard binary wire
 * format. SenseOnlineParamV2 holds six string fields, an optional nested OutputFormat message and
 * a map from string keys to HttpHeaders messages. StrategyParam holds at most one of four
 * parameter messages; a shared object slot and a case marker track which one is set. Each class
 * encodes itself with WriteTo, reports the encoded length with CalculateSize, decodes with
 * MergeFrom(CodedInputStream) and combines with another instance through MergeFrom(other). Fields
 * whose tags are not recognized are kept in _unknownFields and written back out, so they survive a
 * decode and re-encode round trip.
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
/// Each string field defaults to the empty string, which counts as "not set". Empty strings are
/// never written, are skipped by the hash, and never overwrite a value during a merge.
/// </summary>
public sealed class SenseOnlineParamV2 : pb::IMessage<SenseOnlineParamV2>, pb::IDeepCloneable<SenseOnlineParamV2> {
  /// <summary>
  /// Stays null until decoding meets an unrecognized tag. It takes part in Equals, GetHashCode,
  /// WriteTo and CalculateSize, so unknown data is compared and re-emitted along with the known
  /// fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SenseOnlineParamV2> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the descriptor up by position 27 in the file descriptor's message list, so this index
    // must stay in step with the order of messages in that descriptor.
    get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[27]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// The factory creates an empty instance for each parse, and the parser then fills it through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<SenseOnlineParamV2> _parser = new pb::MessageParser<SenseOnlineParamV2>(() => new SenseOnlineParamV2());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SenseOnlineParamV2() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SenseOnlineParamV2(SenseOnlineParamV2 other) : this() {
    // Strings are immutable, so the copy can share them with the source. The nested OutputFormat
    // is cloned so that changing it on one copy does not affect the other, and null stays null.
    appId_ = other.appId_;
    identity_ = other.identity_;
    typeId_ = other.typeId_;
    objectId_ = other.objectId_;
    navRequestId_ = other.navRequestId_;
    outputFormat_ = other.outputFormat_ != null ? other.outputFormat_.Clone() : null;
    jsOpts_ = other.jsOpts_;
    // The map is cloned into a separate MapField instance, so adding or removing entries on the
    // copy leaves the source's map untouched.
    httpHeadersByUrl_ = other.httpHeadersByUrl_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SenseOnlineParamV2 Clone() {
    return new SenseOnlineParamV2(this);
  }

  /// <summary>Field number for the "AppId" field.</summary>
  public const int AppIdFieldNumber = 1;
  /// <summary>
  /// CheckNotNull makes the setter throw ArgumentNullException on null. The field therefore is
  /// never null, which keeps the bare Length checks in WriteTo, CalculateSize and MergeFrom safe.
  /// </summary>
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
  private string navRequestId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string NavRequestId {
    get { return navRequestId_; }
    set {
      navRequestId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OutputFormat" field.</summary>
  public const int OutputFormatFieldNumber = 6;
  /// <summary>
  /// Unlike the string fields, null is allowed here and means absent. Assigning null clears the
  /// nested message, and WriteTo then skips field 6.
  /// </summary>
  private global::ReportingWebRenderer.OutputFormat outputFormat_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ReportingWebRenderer.OutputFormat OutputFormat {
    get { return outputFormat_; }
    set {
      outputFormat_ = value;
    }
  }

  /// <summary>Field number for the "JsOpts" field.</summary>
  public const int JsOptsFieldNumber = 7;
  private string jsOpts_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string JsOpts {
    get { return jsOpts_; }
    set {
      jsOpts_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "HttpHeadersByUrl" field.</summary>
  public const int HttpHeadersByUrlFieldNumber = 8;
  /// <summary>
  /// Keys use tag 10 (entry field 1) and values use tag 18 (entry field 2). Each entry is a
  /// length-delimited record under tag 66, which is (8 &lt;&lt; 3) | 2.
  /// </summary>
  private static readonly pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders>.Codec _map_httpHeadersByUrl_codec
      = new pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::ReportingWebRenderer.HttpHeaders.Parser), 66);
  /// <summary>
  /// The field is readonly and the property has no setter, so callers edit the map's contents
  /// rather than replace it; copy, merge and parse all go through this one instance.
  /// </summary>
  private readonly pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders> httpHeadersByUrl_ = new pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<string, global::ReportingWebRenderer.HttpHeaders> HttpHeadersByUrl {
    get { return httpHeadersByUrl_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SenseOnlineParamV2);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SenseOnlineParamV2 other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // String == is an ordinal comparison, so values that differ only in case or Unicode
    // normalization count as unequal.
    if (AppId != other.AppId) return false;
    if (Identity != other.Identity) return false;
    if (TypeId != other.TypeId) return false;
    if (ObjectId != other.ObjectId) return false;
    if (NavRequestId != other.NavRequestId) return false;
    // object.Equals allows null on either side. Two absent OutputFormats are equal; one absent and
    // one present are not; otherwise the nested message's own Equals decides.
    if (!object.Equals(OutputFormat, other.OutputFormat)) return false;
    if (JsOpts != other.JsOpts) return false;
    // The maps are compared entry by entry, by key and value.
    if (!HttpHeadersByUrl.Equals(other.HttpHeadersByUrl)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Hashes are combined with XOR starting from 1. Empty strings and a null OutputFormat are
    // skipped, so two default instances hash the same, in line with Equals.
    int hash = 1;
    if (AppId.Length != 0) hash ^= AppId.GetHashCode();
    if (Identity.Length != 0) hash ^= Identity.GetHashCode();
    if (TypeId.Length != 0) hash ^= TypeId.GetHashCode();
    if (ObjectId.Length != 0) hash ^= ObjectId.GetHashCode();
    if (NavRequestId.Length != 0) hash ^= NavRequestId.GetHashCode();
    if (outputFormat_ != null) hash ^= OutputFormat.GetHashCode();
    if (JsOpts.Length != 0) hash ^= JsOpts.GetHashCode();
    hash ^= HttpHeadersByUrl.GetHashCode();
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
    // Each tag byte is (field number << 3) | 2, the length-delimited wire type; for example AppId
    // is field 1, giving (1 << 3) | 2 = 10. Fields go out in field-number order and empty ones are
    // omitted.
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
      output.WriteRawTag(42);
      output.WriteString(NavRequestId);
    }
    if (outputFormat_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(OutputFormat);
    }
    if (JsOpts.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(JsOpts);
    }
    // Writes one tagged entry record per map entry; an empty map writes nothing.
    httpHeadersByUrl_.WriteTo(output, _map_httpHeadersByUrl_codec);
    // Unknown fields are appended after all known fields, in the form in which they were read.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // The total must equal the byte count WriteTo produces. Each tag costs 1 byte because every
    // tag here is below 128, and ComputeStringSize adds the length varint plus the UTF-8 bytes.
    // For example, AppId "abc" adds 1 + 1 + 3 = 5.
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
    if (outputFormat_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(OutputFormat);
    }
    if (JsOpts.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(JsOpts);
    }
    // The map's size includes the tag, length prefix, key and value of each entry.
    size += httpHeadersByUrl_.CalculateSize(_map_httpHeadersByUrl_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SenseOnlineParamV2 other) {
    // A null source leaves this instance unchanged.
    if (other == null) {
      return;
    }
    // Only non-empty source strings overwrite. For example, if this.AppId is "a" and other.AppId
    // is "", the result keeps "a". So a merge cannot clear a string back to empty.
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
    // The nested message is merged field by field rather than replaced, and an empty instance is
    // created first if this side has none.
    if (other.outputFormat_ != null) {
      if (outputFormat_ == null) {
        OutputFormat = new global::ReportingWebRenderer.OutputFormat();
      }
      OutputFormat.MergeFrom(other.OutputFormat);
    }
    if (other.JsOpts.Length != 0) {
      JsOpts = other.JsOpts;
    }
    // Copies each of other's map entries into this map.
    httpHeadersByUrl_.Add(other.httpHeadersByUrl_);
    // Other's unknown fields are added to this instance's unknown fields, and the set is created
    // if it was null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. A field may appear any
    // number of times and in any order.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any tag not listed below is stored whole in _unknownFields. That includes a known field
        // number arriving with an unexpected wire type, such as tag 8 for field 1 as a varint.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // If the same string field appears more than once, the last occurrence wins.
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
          // A second occurrence of field 6 is merged into the existing OutputFormat rather than
          // replacing it.
          if (outputFormat_ == null) {
            OutputFormat = new global::ReportingWebRenderer.OutputFormat();
          }
          input.ReadMessage(OutputFormat);
          break;
        }
        case 58: {
          JsOpts = input.ReadString();
          break;
        }
        case 66: {
          // Each occurrence of tag 66 holds one key/value entry, read with the entry codec
          // declared above.
          httpHeadersByUrl_.AddEntriesFrom(input, _map_httpHeadersByUrl_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Holds one choice among four parameter messages. Setting any member replaces whichever one was
/// set before, and ParamCase reports which member is active.
/// </summary>
public sealed class StrategyParam : pb::IMessage<StrategyParam>, pb::IDeepCloneable<StrategyParam> {
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<StrategyParam> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::ReportingWebRenderer.ReportingWebRendererReflection.Descriptor.MessageTypes[28]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  private static readonly pb::MessageParser<StrategyParam> _parser = new pb::MessageParser<StrategyParam>(() => new StrategyParam());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StrategyParam() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StrategyParam(StrategyParam other) : this() {
    // Only the active member is deep-cloned. When the case is None, no branch runs and the copy
    // stays empty apart from the unknown fields.
    switch (other.ParamCase) {
      case ParamOneofCase.SenseOnlineData:
        SenseOnlineData = other.SenseOnlineData.Clone();
        break;
      case ParamOneofCase.SenseOfflineData:
        SenseOfflineData = other.SenseOfflineData.Clone();
        break;
      case ParamOneofCase.SenseOnlineDataV1:
        SenseOnlineDataV1 = other.SenseOnlineDataV1.Clone();
        break;
      case ParamOneofCase.SenseOnlineDataV2:
        SenseOnlineDataV2 = other.SenseOnlineDataV2.Clone();
        break;
    }

    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StrategyParam Clone() {
    return new StrategyParam(this);
  }

  /// <summary>Field number for the "SenseOnlineData" field.</summary>
  public const int SenseOnlineDataFieldNumber = 1;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ReportingWebRenderer.SenseOnlineParam SenseOnlineData {
    // Returns null unless this member is the active case. The cast cannot fail because param_ is
    // assigned only through the setter that sets the matching case.
    get { return paramCase_ == ParamOneofCase.SenseOnlineData ? (global::ReportingWebRenderer.SenseOnlineParam) param_ : null; }
    set {
      // A non-null value replaces any other active member. Assigning null clears the whole oneof,
      // even when a different member is active: with SenseOfflineData set, assigning
      // SenseOnlineData = null leaves ParamCase at None.
      param_ = value;
      paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.SenseOnlineData;
    }
  }

  /// <summary>Field number for the "SenseOfflineData" field.</summary>
  public const int SenseOfflineDataFieldNumber = 2;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ReportingWebRenderer.SenseOfflineParam SenseOfflineData {
    get { return paramCase_ == ParamOneofCase.SenseOfflineData ? (global::ReportingWebRenderer.SenseOfflineParam) param_ : null; }
    set {
      param_ = value;
      paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.SenseOfflineData;
    }
  }

  /// <summary>Field number for the "SenseOnlineDataV1" field.</summary>
  public const int SenseOnlineDataV1FieldNumber = 3;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ReportingWebRenderer.SenseOnlineParamV1 SenseOnlineDataV1 {
    get { return paramCase_ == ParamOneofCase.SenseOnlineDataV1 ? (global::ReportingWebRenderer.SenseOnlineParamV1) param_ : null; }
    set {
      param_ = value;
      paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.SenseOnlineDataV1;
    }
  }

  /// <summary>Field number for the "SenseOnlineDataV2" field.</summary>
  public const int SenseOnlineDataV2FieldNumber = 4;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ReportingWebRenderer.SenseOnlineParamV2 SenseOnlineDataV2 {
    get { return paramCase_ == ParamOneofCase.SenseOnlineDataV2 ? (global::ReportingWebRenderer.SenseOnlineParamV2) param_ : null; }
    set {
      param_ = value;
      paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.SenseOnlineDataV2;
    }
  }

  /// <summary>
  /// Holds the single active member, or null when the case is None. paramCase_ records which typed
  /// getter may read it.
  /// </summary>
  private object param_;
  /// <summary>Enum of possible cases for the "param" oneof.</summary>
  public enum ParamOneofCase {
    None = 0,
    SenseOnlineData = 1,
    SenseOfflineData = 2,
    SenseOnlineDataV1 = 3,
    SenseOnlineDataV2 = 4,
  }
  private ParamOneofCase paramCase_ = ParamOneofCase.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ParamOneofCase ParamCase {
    get { return paramCase_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearParam() {
    // The case and the slot are reset together, so every getter then returns null.
    paramCase_ = ParamOneofCase.None;
    param_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as StrategyParam);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(StrategyParam other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Inactive getters return null, and object.Equals(null, null) is true, so only the active
    // members actually get compared. The ParamCase check then decides between instances whose
    // members are equal but whose cases differ.
    if (!object.Equals(SenseOnlineData, other.SenseOnlineData)) return false;
    if (!object.Equals(SenseOfflineData, other.SenseOfflineData)) return false;
    if (!object.Equals(SenseOnlineDataV1, other.SenseOnlineDataV1)) return false;
    if (!object.Equals(SenseOnlineDataV2, other.SenseOnlineDataV2)) return false;
    if (ParamCase != other.ParamCase) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Only the active member contributes its hash. XOR-ing in the case number separates otherwise
    // equal content under different cases.
    if (paramCase_ == ParamOneofCase.SenseOnlineData) hash ^= SenseOnlineData.GetHashCode();
    if (paramCase_ == ParamOneofCase.SenseOfflineData) hash ^= SenseOfflineData.GetHashCode();
    if (paramCase_ == ParamOneofCase.SenseOnlineDataV1) hash ^= SenseOnlineDataV1.GetHashCode();
    if (paramCase_ == ParamOneofCase.SenseOnlineDataV2) hash ^= SenseOnlineDataV2.GetHashCode();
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
    // At most one branch runs because paramCase_ holds a single value, so the encoding contains at
    // most one of tags 10, 18, 26 and 34.
    if (paramCase_ == ParamOneofCase.SenseOnlineData) {
      output.WriteRawTag(10);
      output.WriteMessage(SenseOnlineData);
    }
    if (paramCase_ == ParamOneofCase.SenseOfflineData) {
      output.WriteRawTag(18);
      output.WriteMessage(SenseOfflineData);
    }
    if (paramCase_ == ParamOneofCase.SenseOnlineDataV1) {
      output.WriteRawTag(26);
      output.WriteMessage(SenseOnlineDataV1);
    }
    if (paramCase_ == ParamOneofCase.SenseOnlineDataV2) {
      output.WriteRawTag(34);
      output.WriteMessage(SenseOnlineDataV2);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Matches WriteTo: the active member's encoded size plus 1 tag byte, or zero when the case is
    // None, plus the unknown fields.
    if (paramCase_ == ParamOneofCase.SenseOnlineData) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SenseOnlineData);
    }
    if (paramCase_ == ParamOneofCase.SenseOfflineData) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SenseOfflineData);
    }
    if (paramCase_ == ParamOneofCase.SenseOnlineDataV1) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SenseOnlineDataV1);
    }
    if (paramCase_ == ParamOneofCase.SenseOnlineDataV2) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SenseOnlineDataV2);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(StrategyParam other) {
    if (other == null) {
      return;
    }
    // Only other's active member is merged. If this instance holds a different case, the getter
    // here returns null, so a new instance replaces the old member. For example, this holding
    // SenseOfflineData merged with other holding SenseOnlineDataV2 ends up holding only a copy of
    // V2.
    switch (other.ParamCase) {
      case ParamOneofCase.SenseOnlineData:
        if (SenseOnlineData == null) {
          SenseOnlineData = new global::ReportingWebRenderer.SenseOnlineParam();
        }
        SenseOnlineData.MergeFrom(other.SenseOnlineData);
        break;
      case ParamOneofCase.SenseOfflineData:
        if (SenseOfflineData == null) {
          SenseOfflineData = new global::ReportingWebRenderer.SenseOfflineParam();
        }
        SenseOfflineData.MergeFrom(other.SenseOfflineData);
        break;
      case ParamOneofCase.SenseOnlineDataV1:
        if (SenseOnlineDataV1 == null) {
          SenseOnlineDataV1 = new global::ReportingWebRenderer.SenseOnlineParamV1();
        }
        SenseOnlineDataV1.MergeFrom(other.SenseOnlineDataV1);
        break;
      case ParamOneofCase.SenseOnlineDataV2:
        if (SenseOnlineDataV2 == null) {
          SenseOnlineDataV2 = new global::ReportingWebRenderer.SenseOnlineParamV2();
        }
        SenseOnlineDataV2.MergeFrom(other.SenseOnlineDataV2);
        break;
    }

    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // The loop runs until ReadTag returns 0. When several oneof tags appear, the last one read
    // decides the final case.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // A fresh builder is used each time. If the same case is already active, its current
          // content is merged in first, so repeated occurrences of field 1 accumulate. If a
          // different case is active, its content is dropped.
          global::ReportingWebRenderer.SenseOnlineParam subBuilder = new global::ReportingWebRenderer.SenseOnlineParam();
          if (paramCase_ == ParamOneofCase.SenseOnlineData) {
            subBuilder.MergeFrom(SenseOnlineData);
          }
          // ReadMessage reads the length prefix and parses exactly that many bytes into the
          // builder.
          input.ReadMessage(subBuilder);
          // Assigning through the setter switches paramCase_ to this member, which replaces any
          // member set earlier.
          SenseOnlineData = subBuilder;
          break;
        }
        case 18: {
          global::ReportingWebRenderer.SenseOfflineParam subBuilder = new global::ReportingWebRenderer.SenseOfflineParam();
          if (paramCase_ == ParamOneofCase.SenseOfflineData) {
            subBuilder.MergeFrom(SenseOfflineData);
          }
          input.ReadMessage(subBuilder);
          SenseOfflineData = subBuilder;
          break;
        }
        case 26: {
          global::ReportingWebRenderer.SenseOnlineParamV1 subBuilder = new global::ReportingWebRenderer.SenseOnlineParamV1();
          if (paramCase_ == ParamOneofCase.SenseOnlineDataV1) {
            subBuilder.MergeFrom(SenseOnlineDataV1);
          }
          input.ReadMessage(subBuilder);
          SenseOnlineDataV1 = subBuilder;
          break;
        }
        case 34: {
          // Same pattern as the other cases. A SenseOnlineParamV2 payload decodes through its own
          // MergeFrom(CodedInputStream), so its map entries and unknown fields are carried over
          // too.
          global::ReportingWebRenderer.SenseOnlineParamV2 subBuilder = new global::ReportingWebRenderer.SenseOnlineParamV2();
          if (paramCase_ == ParamOneofCase.SenseOnlineDataV2) {
            subBuilder.MergeFrom(SenseOnlineDataV2);
          }
          input.ReadMessage(subBuilder);
          SenseOnlineDataV2 = subBuilder;
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
