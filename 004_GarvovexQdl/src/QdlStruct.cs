/*
 * Represents a struct type that may be split into two role variants, Def and Val, named by its
 * role property. A variant points back to its master and shares the master's member list, so
 * members added to the master appear in both. Merge combines two partial declarations, one giving
 * only Def and the other only Val, and Phase2 requires both variants or neither. Deserialize picks
 * the variant for the context's role, then reads the members either from a size-checked delta
 * block or in plain sequence.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Qdl
{
    public class QdlStruct : QdlType
    { 
        public override string Tag
        {
            get { return "Struct"; }
        }


        #region Roles
        /// <summary>
        /// m_Role is None for a master and Def or Val for a variant; only a variant sets m_Master,
        /// and only a master sets m_Def and m_Val.
        /// </summary>
        private QdlRole   m_Role;
        private QdlStruct m_Master;
        private QdlStruct m_Def;
        private QdlStruct m_Val;

        public QdlStruct Def
        {
            get { return m_Def; }
        }


        public QdlStruct Val
        {
            get { return m_Val; }
        }


        /// <summary>
        /// Variant constructor: takes the document and line from the master, has no properties, and
        /// reuses the master's member list instead of copying it.
        /// </summary>
        private QdlStruct(QdlStruct master, QdlRole role, string name)
            : base(master.Document, master.Line, null)
        {
            m_Master  = master;
            m_Role    = role;
            Name      = name;
            m_Members = master.m_Members;
        }
        #endregion


        internal QdlStruct(QdlDocument document, int line, QdlProperties props)
            : base(document, line, props)
        {
            // The ajax property makes this struct a root, and Phase2 later marks a root as used.
            if (props.Extract("ajax") != null)
            {
                SetAjaxRoot();
            }
            if (props.Extract("automation_alias") != null)  { }
            if (props.Extract("assign") != null) { }
            if (props.Extract("assignex") != null) { }
            if (props.Extract("aut") != null)    { }
            if (props.Extract("cc") != null)     { }
            if (props.Extract("jc") != null)     { }
            if (props.Extract("modernize") != null) { }
            if (props.Extract("nochk") != null)  { }
            if (props.Extract("persistent") != null) { }
            if (props.Extract("sealed") != null)    { }
            // The role property may name either variant or both, and each named one becomes a
            // variant struct bound to this master.
            QdlProperty role = props.Extract("role");
			if (null != role) 
			{
				if (null != role.RoleDef)
				{
					m_Def = new QdlStruct(this, QdlRole.Def, role.RoleDef);
				}
				if (null != role.RoleVal)
				{
					m_Val = new QdlStruct(this, QdlRole.Val, role.RoleVal);
				}
            }
            if (props.Extract("sort") != null)    { }
            if (props.Extract("tour") != null)    { }
            if (props.Extract("volatile") != null) { }
            if (props.Extract("walk") != null)    { }
            if (props.Extract("when") != null)    { }
        }


        #region Accessors
        public override string CsName
        {
            get { return Name; }
        }


        public override System.Collections.Generic.IEnumerable<QdlMember> Members
        {
            get { return m_Members; }
        }
        #endregion

        #region Method Members
        private List<QdlMember> m_Members = new List<QdlMember>();


        internal QdlMember AddMember(int line, QdlProperties mps)
        {
            QdlMember member = new QdlMember(this, line, mps);
            m_Members.Add(member);
            return member;
        }
        #endregion


        /// <summary>
        /// Only complementary halves merge: one side must have only Def and the other only Val. For
        /// example, this declaration with only Val adopts the Def of an incoming declaration that
        /// has only Def. Any other combination, including a second full declaration, throws Bad
        /// Merge.
        /// </summary>
        internal override void Merge(QdlType type)
        {
            QdlStruct qs = type as QdlStruct;
            if (qs == null)
            {
                throw Error("Struct expected");
            }
            if (null != qs.Def && null == qs.Val && null == Def && null != Val)
            {
                m_Def = qs.Def;
                // The variant taken from the other declaration is rebound to this struct and
                // shares its member list.
                m_Def.m_Master = this;
                m_Def.m_Members = m_Members;
            }
            else if (null == qs.Def && null != qs.Val && null != Def && null == Val)
            {
                m_Val = qs.Val;
                m_Val.m_Master = this;
                m_Val.m_Members = m_Members;
            }
            else
            {
                throw Error("Bad Merge");
            }
        }


        /// <summary>
        /// After merging, a struct must have both variants or neither.
        /// </summary>
        public override void Phase2()
        {
            if(null == Def && null != Val)
                throw Error("Contains only Val");

            if(null != Def && null == Val)
                throw Error("Contains only Def");

            if ( IsAjaxRoot )
            {
                SetAjaxUsed();
            }
        }

        protected override void PropagateAjaxUsed()
        {
            foreach ( QdlMember member in m_Members )
            {
                member.Type.SetAjaxUsed();
            }
        }


        #region Deserializer
        /// <summary>
        /// Decodes one struct value into a dictionary of member entries. A variant read outside its
        /// own role switches the context to that role and decodes through the master. A master
        /// under a Def or Val context delegates to that variant, and a master with variants but no
        /// role in the context throws Role missing.
        /// </summary>
        internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
        {
            if (m_Role != QdlRole.None)
            {
                if (m_Role != context.Role)
                {
                    // Example: a Def variant read with context role None sets the role to Def,
                    // decodes through the master, then puts None back.
                    QdlRole savedRole = context.Role;
                    context.Role = m_Role;
                    QdlData res;
                    res = m_Master.CheckedDeserialize(context, bytes, ref at, depth);
                    context.Role = savedRole;
                    return res;
                }
            }
            else if (context.Role == QdlRole.Def)
            {
                if (null != m_Def)
                    return m_Def.Deserialize(context, bytes, ref at, depth);
                if (m_Role == QdlRole.Val)
                    throw new Exception("Conflicting roles");
            }
            else if (context.Role == QdlRole.Val)
            {
                if (null != m_Val)
                    return m_Val.Deserialize(context, bytes, ref at, depth);
                if (m_Role == QdlRole.Def)
                    throw new Exception("Conflicting roles");
            }
            // A variant reaching this point has neither field set, so it goes on to read the
            // members.
            if (null != m_Def || null != m_Val)
                throw new Exception("Role missing");

            QdlDictionaryData dict = new QdlDictionaryData(this);

            // Delta format, used for responses when the context asks for it: a byte size, a
            // revision that must be 0, a bitmap, then only the members the bitmap includes.
            if ( context.IsResponse && context.UseDelta)
            {
                int size = QdlSession.ReadInt(bytes, ref at);
                // A size of 0 means an empty struct, with no revision or bitmap after it.
                if (size == 0)
                    return dict;

                // end counts from just after the size field; e.g. size 20 read with the cursor
                // then at 100 gives end 120.
                int end = at + size;

                uint rev = QdlSession.ReadUInt(bytes, ref at);
                if (rev != 0)
                    throw new Exception("Bad revision");

                QdlBitMap map = new QdlBitMap(bytes, ref at);

                foreach (QdlMember member in m_Members)
                {
                    if (context.BuildNoInRange(member))
                    {
                        // The bitmap is asked only about members that pass the build range check,
                        // once each, in member order.
                        if (map.Includes())
                            dict.Append(member.Deserialize(context, bytes, ref at, depth + 1));
                    }
                }
                // Leftover bytes are not fatal: with end 120 and the cursor at 116, the dict gets
                // ?tail? with [4] and the cursor jumps to 120. Reading past end throws, and a
                // cursor of -1 is left as it is.
                if (at != -1 && at != end)
                {
                    if (at > end)
                        throw new Exception("Unexpected end");
                    dict.Append(new QdlData.Entry("?tail?", new QdlBadData(this, "[" + (end - at) + "]")));
                    at = end;
                }
            }
            else
            {
                // Plain format: without a session each struct starts with a size header and a
                // prefix whose shape depends on that size. With a session there is no header, and
                // members are read back to back with no end check.
                int end = -1;
                if (context.Session == null)
                {
                    int size = QdlSession.ReadInt(bytes, ref at);
                    if (size < 0)
                        throw new Exception("Bad size: " + size);
                    end = at + size;

                    // Sizes 0 and 2 have no further prefix, and size 1 has a single byte that must
                    // be 4. Larger sizes carry three ints, then n length-prefixed blocks that are
                    // skipped; count and is_comment are read only to advance the cursor.
                    switch (size)
                    {
                    case 0:
                        break;

                    case 1:
                        if (at < 0 || at >= bytes.Length)
                            throw new Exception("Unexpected end");
                        int b1 = bytes[at++];
                        if (b1 != 4)
                            throw new Exception("Bad b1: " + b1);
                        break;

                    case 2:
                        break;

                    default:
                       int count      = QdlSession.ReadInt(bytes, ref at);
                       int is_comment = QdlSession.ReadInt(bytes, ref at);
                       int n = QdlSession.ReadInt(bytes, ref at);
                       for (int i = 0; i < n && at >= 0; ++i)
                       {
                           int cmt_size = QdlSession.ReadInt(bytes, ref at);
                           // A negative cursor, or a block length that is negative or runs past
                           // the buffer, sets the cursor to -1 and stops the skipping, so the
                           // members after it decode as Nothing.
                           if (at < 0 || cmt_size < 0 || cmt_size > bytes.Length - at)
                           {
                               at = -1;
                               break;
                           }
                           at += cmt_size;
                       }
                       break;
                    }
                }

                foreach (QdlMember member in m_Members)
                {
                    if (context.BuildNoInRange(member))
                    {
                        // Without a session, reading stops once the cursor reaches or passes end,
                        // so a short block leaves the later members out of the dict.
                        if (context.Session == null)
                        {
                            if (at == end)
                                break;
                            if (at > end)
                                break;
                        }
                        dict.Append(member.Deserialize(context, bytes, ref at, depth + 1));
                    }
                }

                if (context.Session == null)
                {
                    // The cursor is set to end whatever the members consumed, even after a failed
                    // read, so the next value starts at the declared boundary.
                    at = end;
                }
            }

            return dict;
        }
        #endregion
    }
}
