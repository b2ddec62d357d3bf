/*
 * Describes one named member of a struct or one parameter of a method, each holding a type
 * reference bound to its owning type. The struct and parameter constructors both chain to the
 * private one, and only the parameter form records in/out direction. Kind, area, part, category
 * and the array flag are set after construction. QdlStruct and QdlMethod call Deserialize, which
 * returns the decoded value as an entry keyed by the member's name.
 */
using System;

namespace Garvovex.Qdl
{
    public class QdlMember : QdlNode
    {
        /// <summary>
        /// Shared setup: the type reference is bound to the owning type, and its name is filled in
        /// later through SetType.
        /// </summary>
        private QdlMember(int line, QdlType owner, QdlProperties props)
            : base(props)
        {
            m_Owner = owner;
            m_Type  = new QdlTypeRef(m_Owner);

            props.Extract("dpi");
        }

        internal QdlMember(QdlStruct owner, int line, QdlProperties props)
            : this(line, owner, props)
        {
            if (props.Extract("aut") != null) { }
            if (props.Extract("jc") != null)  { }
            if (props.Extract("cc") != null)  { }
            QdlProperty range = props.Extract("range");
            if (props.Extract("key") != null) { }
            if (props.Extract("prj") != null) { }
            if (props.Extract("readonly") != null) { }
            if (props.Extract("writeonly") != null)  { }
            if (props.Extract("notheme") != null)    { }
            if (props.Extract("semantics") != null)  { }
            if (props.Extract("style") != null)   { }
            if (props.Extract("theme") != null)   { }
            if (props.Extract("group") != null)   { }
            if (props.Extract("noexport") != null) { }
        }

        /// <summary>
        /// For a parameter the bound owner is the method's owner type, not the method, so parameter
        /// types are referenced the same way as struct member types.
        /// </summary>
        internal QdlMember(QdlMethod method, int line, QdlProperties props)
            : this(line, method.Owner, props)
        {
            // Each flag is true only when its property is present; QdlMethod.Deserialize skips a
            // parameter with neither flag in both requests and responses.
            m_IsIn       = (null != props.Extract("in"));
            m_IsOut      = (null != props.Extract("out"));

            if (props.Extract("optional") != null) { }
        }

        public QdlType Type
        {
            get { return m_Type.Type; }
        }

        public bool Hidden
        {
            get { return m_Kind == QdlKind.Hidden; }
        }

        public bool Obsolete
        {
            get
            {
                // Matches one fixed legacy name or any name ending in _OBSOLETE in any letter
                // case, e.g. Mode_Obsolete.
                return ( Name == "LegacyHelpModeThatHasNoEffectWhatSoEver" )
                || (Name.ToUpperInvariant().EndsWith("_OBSOLETE"));
            }
        }

        #region Attributes
        public QdlKind Kind
        {
            get { return m_Kind; }
            set { m_Kind = value; }
        }


        public QdlArea Area
        {
            get { return m_Area; }
            set { m_Area = value; }
        }


        public QdlPart Part
        {
            get { return m_Part; }
            set { m_Part = value; }
        }


        public QdlCategory Category
        {
            get { return m_Category; }
            set { m_Category = value; }
        }


        public bool IsArray
        {
            get { return m_IsArray; }
        }

        /// <summary>
        /// Marks the member as an array after construction; no method clears the flag.
        /// </summary>
        internal void Array()
        {
            m_IsArray = true;
        }
        #endregion


        public override string Tag
        {
            get { return "Member"; }
        }


        public override void Phase2()
        {
        }


        public bool IsOut
        {
            get { return m_IsOut; }
        }

        public bool IsIn
        {
            get { return m_IsIn; }
        }

        /// <summary>
        /// Reads one value at the cursor and advances it in place; a cursor of -1 yields a Nothing
        /// entry without reading anything.
        /// </summary>
        internal QdlData.Entry Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
        {
            if (at == -1)
            {
                // Ran out of data while deserializing
                return new QdlData.Entry(Name, QdlData.Nothing);
            }

            if (IsArray)
            {
                // Arrays are length-prefixed: an int count, then that many elements of the
                // member's type, each one level deeper and keyed by the type name.
                int n = QdlSession.ReadInt(bytes, ref at);
                // The member named CollatingSequence gets its own array data class; every other
                // array uses the plain one.
                QdlArrayData array = (Name == "CollatingSequence")
                    ? new QdlCollatingSequenceData(this)
                    : new QdlArrayData(this);
                // If reading the count failed, the array is returned empty instead of trusting n.
                if (at < 0)
                    n = 0;
                // The loop ends as soon as the cursor goes negative, so no element is read after a
                // failed one.
                for (int i = 0; i < n && at >= 0; ++i)
                    array.Append(Type.Name, Type.CheckedDeserialize(context, bytes, ref at, depth + 1));
                return new QdlData.Entry(Name, array);
            }
            else
            {
                // Scalar members keep the caller's depth; only array elements go one level deeper.
                return new QdlData.Entry(Name, Type.CheckedDeserialize(context, bytes, ref at, depth));
            }
        }

        /// <summary>
        /// Names the member's type; Type reads through this reference.
        /// </summary>
        internal void SetType(string name)
        {
            m_Type.Name = name;
        }


        #region Fields
        private QdlType    m_Owner;
        private QdlTypeRef m_Type;
        private QdlKind    m_Kind;
        private QdlArea    m_Area;
        private QdlPart    m_Part;
        private QdlCategory m_Category;
        private bool       m_IsIn;
        private bool       m_IsOut;
        private bool       m_IsArray;
        #endregion
    }
}
