using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace ReportingWebRenderer {
  public sealed class MetricsRequest : IMessage<MetricsRequest> {
    private static readonly MessageParser<MetricsRequest> _parser = new MessageParser<MetricsRequest>(() => new MetricsRequest());

    [DebuggerNonUserCode]
    public static MessageParser<MetricsRequest> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor {
      get { return ReportingWebRendererReflection.Descriptor.MessageTypes[0]; }
    }

    [DebuggerNonUserCode]
    MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    private UnknownFieldSet _unknownFields;
    private readonly RepeatedField<global::ReportingWebRenderer.MetricsType> metricsTypes_ = new RepeatedField<global::ReportingWebRenderer.MetricsType>();

    [DebuggerNonUserCode]
    public MetricsRequest() {
    }

    [DebuggerNonUserCode]
    public MetricsRequest(MetricsRequest other) : this() {
      metricsOperation_ = other.metricsOperation_;
      metricsTypes_ = other.metricsTypes_.Clone();
      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public MetricsRequest Clone() {
      return new MetricsRequest(this);
    }

    /// <summary>Field number for the "metricsOperation" field.</summary>
    public const int MetricsOperationFieldNumber = 1;
    private global::ReportingWebRenderer.MetricsRequest.Types.MetricsOperation metricsOperation_ = 0;
    [DebuggerNonUserCode]
    public global::ReportingWebRenderer.MetricsRequest.Types.MetricsOperation MetricsOperation {
      get { return metricsOperation_; }
      set {
        metricsOperation_ = value;
      }
    }

    /// <summary>Field number for the "metricsTypes" field.</summary>
    public const int MetricsTypesFieldNumber = 2;
    private static readonly FieldCodec<global::ReportingWebRenderer.MetricsType> _repeated_metricsTypes_codec
        = FieldCodec.ForEnum(18, x => (int) x, x => (global::ReportingWebRenderer.MetricsType) x);
    [DebuggerNonUserCode]
    public RepeatedField<global::ReportingWebRenderer.MetricsType> MetricsTypes {
      get { return metricsTypes_; }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MetricsRequest);
    }

    [DebuggerNonUserCode]
    public bool Equals(MetricsRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MetricsOperation != other.MetricsOperation) return false;
      if(!metricsTypes_.Equals(other.metricsTypes_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (MetricsOperation != 0) hash ^= MetricsOperation.GetHashCode();
      hash ^= metricsTypes_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output) {
      if (MetricsOperation != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) MetricsOperation);
      }
      metricsTypes_.WriteTo(output, _repeated_metricsTypes_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MetricsOperation != 0) {
        size += 1 + CodedOutputStream.ComputeEnumSize((int) MetricsOperation);
      }
      size += metricsTypes_.CalculateSize(_repeated_metricsTypes_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(MetricsRequest other) {
      if (other == null) {
        return;
      }
      if (other.MetricsOperation != 0) {
        MetricsOperation = other.MetricsOperation;
      }
      metricsTypes_.Add(other.metricsTypes_);
      _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            metricsOperation_ = (global::ReportingWebRenderer.MetricsRequest.Types.MetricsOperation) input.ReadEnum();
            break;
          }
          case 18:
          case 16: {
            metricsTypes_.AddEntriesFrom(input, _repeated_metricsTypes_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the MetricsRequest message type.</summary>
    [DebuggerNonUserCode]
    public static class Types {
      public enum MetricsOperation {
        [Google.Protobuf.Reflection.OriginalName("SUBSCRIBE")] Subscribe = 0,
        [Google.Protobuf.Reflection.OriginalName("UNSUBSCRIBE")] Unsubscribe = 1,
      }

    }
    #endregion

  }

}
