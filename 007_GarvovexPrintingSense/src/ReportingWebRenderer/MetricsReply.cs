using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace ReportingWebRenderer {
  public sealed class MetricsReply : IMessage<MetricsReply> {
    private static readonly MessageParser<MetricsReply> _parser = new MessageParser<MetricsReply>(() => new MetricsReply());

    [DebuggerNonUserCode]
    public static MessageParser<MetricsReply> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor {
      get { return ReportingWebRendererReflection.Descriptor.MessageTypes[1]; }
    }

    [DebuggerNonUserCode]
    MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode]
    public MetricsReply() {
    }

    [DebuggerNonUserCode]
    public MetricsReply(MetricsReply other) : this() {
      metricsType_ = other.metricsType_;
      value_ = other.value_;
      seconds_ = other.seconds_;
      nanos_ = other.nanos_;
      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public MetricsReply Clone() {
      return new MetricsReply(this);
    }

    /// <summary>Field number for the "metricsType" field.</summary>
    public const int MetricsTypeFieldNumber = 1;
    private global::ReportingWebRenderer.MetricsType metricsType_ = 0;
    [DebuggerNonUserCode]
    public global::ReportingWebRenderer.MetricsType MetricsType {
      get { return metricsType_; }
      set {
        metricsType_ = value;
      }
    }

    /// <summary>Field number for the "value" field.</summary>
    public const int ValueFieldNumber = 2;
    private float value_;
    /// <summary>
    /// Metrics value
    /// </summary>
    [DebuggerNonUserCode]
    public float Value {
      get { return value_; }
      set {
        value_ = value;
      }
    }

    /// <summary>Field number for the "seconds" field.</summary>
    public const int SecondsFieldNumber = 3;
    private long seconds_;
    /// <summary>
    /// Timestamp, seconds portion
    /// </summary>
    [DebuggerNonUserCode]
    public long Seconds {
      get { return seconds_; }
      set {
        seconds_ = value;
      }
    }

    /// <summary>Field number for the "nanos" field.</summary>
    public const int NanosFieldNumber = 4;
    private int nanos_;
    /// <summary>
    /// Timestamp, nanoseconds portion
    /// </summary>
    [DebuggerNonUserCode]
    public int Nanos {
      get { return nanos_; }
      set {
        nanos_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MetricsReply);
    }

    [DebuggerNonUserCode]
    public bool Equals(MetricsReply other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MetricsType != other.MetricsType) return false;
      if (!ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Value, other.Value)) return false;
      if (Seconds != other.Seconds) return false;
      if (Nanos != other.Nanos) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (MetricsType != 0) hash ^= MetricsType.GetHashCode();
      if (Value != 0F) hash ^= ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Value);
      if (Seconds != 0L) hash ^= Seconds.GetHashCode();
      if (Nanos != 0) hash ^= Nanos.GetHashCode();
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
      if (MetricsType != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) MetricsType);
      }
      if (Value != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(Value);
      }
      if (Seconds != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Seconds);
      }
      if (Nanos != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Nanos);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MetricsType != 0) {
        size += 1 + CodedOutputStream.ComputeEnumSize((int) MetricsType);
      }
      if (Value != 0F) {
        size += 1 + 4;
      }
      if (Seconds != 0L) {
        size += 1 + CodedOutputStream.ComputeInt64Size(Seconds);
      }
      if (Nanos != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Nanos);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(MetricsReply other) {
      if (other == null) {
        return;
      }
      if (other.MetricsType != 0) {
        MetricsType = other.MetricsType;
      }
      if (other.Value != 0F) {
        Value = other.Value;
      }
      if (other.Seconds != 0L) {
        Seconds = other.Seconds;
      }
      if (other.Nanos != 0) {
        Nanos = other.Nanos;
      }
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
            metricsType_ = (global::ReportingWebRenderer.MetricsType) input.ReadEnum();
            break;
          }
          case 21: {
            Value = input.ReadFloat();
            break;
          }
          case 24: {
            Seconds = input.ReadInt64();
            break;
          }
          case 32: {
            Nanos = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}
