using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace ReportingWebRenderer {
  public sealed class WorkerPoolStrategy : IMessage<WorkerPoolStrategy> {
    private static readonly MessageParser<WorkerPoolStrategy> _parser = new MessageParser<WorkerPoolStrategy>(() => new WorkerPoolStrategy());

    [DebuggerNonUserCode]
    public static MessageParser<WorkerPoolStrategy> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor {
      get { return ReportingWebRendererReflection.Descriptor.MessageTypes[3]; }
    }

    [DebuggerNonUserCode]
    MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode]
    public WorkerPoolStrategy() {
    }

    [DebuggerNonUserCode]
    public WorkerPoolStrategy(WorkerPoolStrategy other) : this() {
      switch (other.ParamCase) {
        case ParamOneofCase.Sense:
          Sense = other.Sense.Clone();
          break;
      }

      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public WorkerPoolStrategy Clone() {
      return new WorkerPoolStrategy(this);
    }

    /// <summary>Field number for the "sense" field.</summary>
    public const int SenseFieldNumber = 1;
    [DebuggerNonUserCode]
    public WorkerPoolStrategySense Sense {
      get { return paramCase_ == ParamOneofCase.Sense ? (WorkerPoolStrategySense) param_ : null; }
      set {
        param_ = value;
        paramCase_ = value == null ? ParamOneofCase.None : ParamOneofCase.Sense;
      }
    }

    private object param_;
    /// <summary>Enum of possible cases for the "param" oneof.</summary>
    public enum ParamOneofCase {
      None = 0,
      Sense = 1,
    }
    private ParamOneofCase paramCase_ = ParamOneofCase.None;
    [DebuggerNonUserCode]
    public ParamOneofCase ParamCase {
      get { return paramCase_; }
    }

    [DebuggerNonUserCode]
    public void ClearParam() {
      paramCase_ = ParamOneofCase.None;
      param_ = null;
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as WorkerPoolStrategy);
    }

    [DebuggerNonUserCode]
    public bool Equals(WorkerPoolStrategy other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Sense, other.Sense)) return false;
      if (ParamCase != other.ParamCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (paramCase_ == ParamOneofCase.Sense) hash ^= Sense.GetHashCode();
      hash ^= (int) paramCase_;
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
      if (paramCase_ == ParamOneofCase.Sense) {
        output.WriteRawTag(10);
        output.WriteMessage(Sense);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (paramCase_ == ParamOneofCase.Sense) {
        size += 1 + CodedOutputStream.ComputeMessageSize(Sense);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(WorkerPoolStrategy other) {
      if (other == null) {
        return;
      }
      switch (other.ParamCase) {
        case ParamOneofCase.Sense:
          if (Sense == null) {
            Sense = new global::ReportingWebRenderer.WorkerPoolStrategySense();
          }
          Sense.MergeFrom(other.Sense);
          break;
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
            global::ReportingWebRenderer.WorkerPoolStrategySense subBuilder = new global::ReportingWebRenderer.WorkerPoolStrategySense();
            if (paramCase_ == ParamOneofCase.Sense) {
              subBuilder.MergeFrom(Sense);
            }
            input.ReadMessage(subBuilder);
            Sense = subBuilder;
            break;
          }
        }
      }
    }
  }

}
