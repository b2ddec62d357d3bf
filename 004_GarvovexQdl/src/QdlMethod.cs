/*
 * Models a method of a class or interface: an optional return type, an ordered parameter list and
 * a const flag, filled in through AddParameter, SetReturnType and Const. QdlMethodOwner orders
 * methods by build number and finds one by function number, and Deserialize then decodes the
 * call's argument bytes. In a request it reads only in parameters. In a response it reads out
 * parameters, the return value, a list of update events and a trailing int.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Qdl
{
    public class QdlMethod : QdlNode
    {
        /// <summary>
        /// Event codes recognised in a response; any other code is kept as bad data that shows its
        /// number.
        /// </summary>
        private const int UpdData  = 0x0004f;  // 'Data'
        private const int UpdClose = 0x02000;  // 'Close'

        internal QdlMethod(QdlMethodOwner owner, int line, QdlProperties props)
            : base(props)
        {
            m_Owner = owner;
            if (props.Extract("aut") != null) { }
            if (props.Extract("jc") != null)  { }
            if (props.Extract("cc") != null)  { }
            if (props.Extract("volatile") != null) { }
            if (props.Extract("validate") != null) { }
            if (props.Extract("local") != null) { }
            if (props.Extract("local_also") != null)   { }
            if (props.Extract("obsolete") != null)   { }
            if (props.Extract("propget") != null)   { }
            if (props.Extract("id") != null)   { }
            if (props.Extract("cacheable") != null)   { }
            if (props.Extract("raw_internal") != null) { }
            if (props.Extract("admin") != null) { }
        }

        /// <summary>
        /// Owner name and method name joined by a dot, e.g. IChart.Draw.
        /// </summary>
        public string QualifiedName
        {
            get { return Owner.Name + "." + Name; }
        }



        #region Accessors
        public QdlMethodOwner Owner
        {
            get { return m_Owner; }
        }


        public bool IsConst
        {
            get { return m_IsConst; }
        }


        public QdlType ReturnType
        {
            // Null when SetReturnType was never called; Deserialize then writes no => entry.
            get { return (null == m_ReturnType) ? null : m_ReturnType.Type; }
        }


        /// <summary>
        /// Yields the list lazily, so callers see parameters in declaration order but cannot add to
        /// or reorder them.
        /// </summary>
        public IEnumerable<QdlMember> Parameters
        {
            get { foreach (QdlMember member in m_Parameters) yield return member; }
        }
        #endregion

        #region Modifiers
        /// <summary>
        /// Parameters are kept in call order, and their values are read from the byte stream in
        /// this order.
        /// </summary>
        internal QdlMember AddParameter(int line, QdlProperties props)
        {
            QdlMember member = new QdlMember(this, line, props);
            m_Parameters.Add(member);
            return member;
        }


        internal void Const()
        {
            m_IsConst = true;
        }
        #endregion



        #region Action Defs

        public override string Tag
        {
            get { return "Method"; }
        }
        #endregion


        public override void Phase2()
        {
        }

        /// <summary>
        /// Marks the return type and every parameter type as used; the owning type's propagation
        /// calls this for each of its methods.
        /// </summary>
        internal void PropagateAjaxUsed()
        {
            if ( m_ReturnType != null )
            {
                m_ReturnType.Type.SetAjaxUsed();
            }
            foreach ( QdlMember member in m_Parameters )
            {
                member.Type.SetAjaxUsed();
            }
        }


        #region Deserializer
        /// <summary>
        /// Builds a dictionary of decoded parameters keyed by parameter name; the context says
        /// whether the bytes are a request or a response.
        /// </summary>
        public QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
        {
            QdlDictionaryData params_dict = new QdlDictionaryData(this);
            foreach (QdlMember prm in m_Parameters)
            {
                // A parameter marked both in and out is read in both directions; one marked
                // neither is never read.
                if (context.IsRequest && false == prm.IsIn)
                    continue;
                if (context.IsResponse && false == prm.IsOut)
                    continue;
                // Parameters that fail the context's build range check are skipped and consume no
                // bytes.
                if (context.BuildNoInRange(prm))
                {
                    params_dict.Append(prm.Deserialize(context, bytes, ref at, depth+1));
                }
            }
            if (context.IsResponse)
            {
                if (null != m_ReturnType)
                {
                    // The return value follows the out parameters, under the key =>, at the
                    // method's own depth.
                    params_dict.Append(new QdlData.Entry("=>",
                        m_ReturnType.Type.CheckedDeserialize(context, bytes, ref at, depth)));
                }
                QdlArrayData events_array = new QdlArrayData(this);
                // Events are an int count followed by that many triples of event code, first and
                // count; the loop stops once the cursor turns negative.
                int n = QdlSession.ReadInt(bytes, ref at);
                for (int i = 0; i < n && at >= 0; ++i)
                {
                    QdlDictionaryData event_dict = new QdlDictionaryData(this);
                    int E = QdlSession.ReadInt(bytes, ref at);
                    switch (E)
                    {
                    case UpdData:  event_dict.Append(new QdlData.Entry("Event", new QdlStringData(this, "Data")));  break;
                    case UpdClose: event_dict.Append(new QdlData.Entry("Event", new QdlStringData(this, "Close"))); break;
                    default:       event_dict.Append(new QdlData.Entry("Event", new QdlBadData(this, "event[" + E + "]"))); break;
                    }

                    // First and Count are read for every event, including unrecognised codes, so a
                    // bad code does not shift the values that follow.
                    int first = QdlSession.ReadInt(bytes, ref at);
                    int count = QdlSession.ReadInt(bytes, ref at);
                    event_dict.Append(new QdlData.Entry("First", new QdlIntData(this, first)));
                    event_dict.Append(new QdlData.Entry("Count", new QdlIntData(this, count)));

                    events_array.Append("_", event_dict);
                }
                params_dict.Append(new QdlData.Entry("Events", events_array));

                // The response ends with one more int; reading it moves the cursor past it, and
                // its value is not put in the result.
                int invokeType = QdlSession.ReadInt(bytes, ref at);
            }

            return params_dict;
        }
        #endregion


        /// <summary>
        /// Replaces any earlier return type with a fresh reference bound to the owning type.
        /// </summary>
        internal void SetReturnType(string name)
        {
            m_ReturnType = new QdlTypeRef(m_Owner);
            m_ReturnType.Name = name;
        }


        #region Fields
        private QdlMethodOwner  m_Owner;
        private QdlTypeRef      m_ReturnType;
        private bool            m_IsConst;
        private List<QdlMember> m_Parameters = new List<QdlMember>();
        #endregion
    }
}
