using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace ReportingWebRenderer {
  public sealed class WorkerPoolStrategySense : IMessage<WorkerPoolStrategySense> {
    private static readonly MessageParser<WorkerPoolStrategySense> _parser = new MessageParser<WorkerPoolStrategySense>(() => new WorkerPoolStrategySense());

    [DebuggerNonUserCode]
    public static MessageParser<WorkerPoolStrategySense> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor {
      get { return ReportingWebRendererReflection.Descriptor.MessageTypes[2]; }
    }

    [DebuggerNonUserCode]
    MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode]
    public WorkerPoolStrategySense() {
    }

    [DebuggerNonUserCode]
    public WorkerPoolStrategySense(WorkerPoolStrategySense other) : this() {
      senseVersion_ = other.senseVersion_;
      type_ = other.type_;
      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public WorkerPoolStrategySense Clone() {
      return new WorkerPoolStrategySense(this);
    }

    /// <summary>Field number for the "sense_version" field.</summary>
    public const int SenseVersionFieldNumber = 1;
    private string senseVersion_ = "";
    [DebuggerNonUserCode]
    public string SenseVersion {
      get { return senseVersion_; }
      set {
        senseVersion_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 2;
    private global::ReportingWebRenderer.WorkerPoolStrategySense.Types.Type type_ = 0;
    [DebuggerNonUserCode]
    public global::ReportingWebRenderer.WorkerPoolStrategySense.Types.Type Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as WorkerPoolStrategySense);
    }

    [DebuggerNonUserCode]
    public bool Equals(WorkerPoolStrategySense other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SenseVersion != other.SenseVersion) return false;
      if (Type != other.Type) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (SenseVersion.Length != 0) hash ^= SenseVersion.GetHashCode();
      if (Type != 0) hash ^= Type.GetHashCode();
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
      if (SenseVersion.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(SenseVersion);
      }
      if (Type != 0) {
        output.WriteRawTag(16);
        output.WriteEnum((int) Type);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (SenseVersion.Length != 0) {
        size += 1 + CodedOutputStream.ComputeStringSize(SenseVersion);
      }
      if (Type != 0) {
        size += 1 + CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(WorkerPoolStrategySense other) {
      if (other == null) {
        return;
      }
      if (other.SenseVersion.Length != 0) {
        SenseVersion = other.SenseVersion;
      }
      if (other.Type != 0) {
        Type = other.Type;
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
          case 10: {
            SenseVersion = input.ReadString();
            break;
          }
          case 16: {
            type_ = (global::ReportingWebRenderer.WorkerPoolStrategySense.Types.Type) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the WorkerPoolStrategySense message type.</summary>
    [DebuggerNonUserCode]
    public static class Types {
      public enum Type {
        [Google.Protobuf.Reflection.OriginalName("UNKNOWN")] Unknown = 0,
        [Google.Protobuf.Reflection.OriginalName("ONLINE")] Online = 1,
        [Google.Protobuf.Reflection.OriginalName("OFFLINE")] Offline = 2,
        [Google.Protobuf.Reflection.OriginalName("ONLINE_V1")] OnlineV1 = 3,
        [Google.Protobuf.Reflection.OriginalName("ONLINE_V2")] OnlineV2 = 4,
      }

    }
    #endregion

  }

}
