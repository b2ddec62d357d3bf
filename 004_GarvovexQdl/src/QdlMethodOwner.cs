/*
 * Common base for classes and interfaces that carry methods. A type starts as a forward
 * declaration: Open marks a full definition, and Merge lets a definition fill in an earlier
 * forward one by taking its method and inherit lists. Phase2 rejects a type that is still only
 * forward-declared. SetMethodNumbers builds the full method table, with inherited interface
 * methods ahead of the type's own and all of them stably ordered by build number, and GetMethod
 * looks methods up in that table. On the wire a value of this type is a handle that the session
 * turns into text.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Qdl
{
    public abstract class QdlMethodOwner : QdlType
    {
        #region Construction
        internal QdlMethodOwner(QdlDocument document, int line, QdlProperties props)
            : base(document, line, props)
        {
            props.Extract("properties");
            props.Extract("aut");
        }
        #endregion

        #region Phase One
        /// <summary>
        /// Called when a full body is seen; until then, Merge and Phase2 treat the type as
        /// forward-declared.
        /// </summary>
        internal void Open()
        {
            m_Forward = false;
        }
        #endregion



        #region Merge
        internal override void Merge(QdlType type)
        {
            QdlMethodOwner owner = type as QdlMethodOwner;
            // Valid only when this instance is the forward declaration and the incoming one is the
            // definition, so two definitions or two forwards are rejected. The subclasses check
            // that the argument is the right kind before calling this.
            if (!m_Forward || owner.m_Forward)
            {
                throw Error("Already defined");
            }
            m_Forward  = false;
            // The lists are taken by reference, so this type and the merged definition share them
            // afterwards.
            m_Methods  = owner.m_Methods;
            m_Inherits = owner.m_Inherits;
        }
        #endregion

        #region Validate
        public override void Phase2()
        {
            if (m_Forward)
            {
                throw Error("Never defined");
            }
        }
        #endregion



        #region Method Management
        /// <summary>
        /// m_Forward stays true until Open or a successful Merge; m_Inherits holds interface names
        /// that are resolved only in CollectMethods.
        /// </summary>
        private bool          m_Forward = true;
        private List<string>  m_Inherits = new List<string>();
        private List<QdlMethod> m_Methods = new List<QdlMethod>();
        /// <summary>
        /// Null until SetMethodNumbers runs, and GetMethod iterates it, so numbering must come
        /// first.
        /// </summary>
        private List<QdlMethod> m_AllMethods;
        
        internal QdlMethod AddMethod(int line, QdlProperties mps)
        {
            QdlMethod method = new QdlMethod(this, line, mps);
            m_Methods.Add(method);
            return method;
        }

        protected override void PropagateAjaxUsed()
        {
            foreach ( QdlMethod method in m_Methods )
            {
                method.PropagateAjaxUsed();
            }
        }
        #endregion

        #region Method Numbering
        public int InterfaceNo
        {
            get { return m_InterfaceNo; }
        }


        public IEnumerable<QdlMethod> Methods
        {
            get 
            {
                foreach (QdlMethod method in m_Methods)
                {
                    yield return method;
                }
            }
        }


        /// <summary>
        /// -2 means not yet assigned, so each owner accepts exactly one SetInterfaceNo call.
        /// </summary>
        private int m_InterfaceNo = -2;
        internal void SetInterfaceNo(int interfaceNo)
        {
            if (m_InterfaceNo != -2)
                throw new Exception("Already have an interfaceNo");
            m_InterfaceNo = interfaceNo;
        }
        #endregion

        #region Deserializer
        /// <summary>
        /// Reads a handle int. A response also carries a second int, which is registered with the
        /// session against that handle. The result is the session's text for the handle, so a
        /// session must be present.
        /// </summary>
        internal override QdlData Deserialize(QdlContext context, byte[] bytes, ref int at, int depth)
        {
            int ptr  = QdlSession.ReadInt(bytes, ref at);
            if (context.IsResponse)
            {
                int fake = QdlSession.ReadInt(bytes, ref at);
                context.Session.AddHandle(ptr, fake);
            }
            return new QdlStringData(this, context.Session.HandleAsText(ptr));
        }
        #endregion

        internal void SetMethodNumbers()
        {
            List<QdlMethod> methods = new List<QdlMethod>();
            CollectMethods(methods);
            methods.AddRange(m_Methods);

            m_AllMethods = new List<QdlMethod>();

            // Each pass moves every remaining method with the smallest build number and keeps
            // their current order; e.g. A(5), B(3), C(5) becomes B, A, C.
            while (0 < methods.Count)
            {
                int first = methods[0].FirstBuildNo;
                for (int i = 1; i < methods.Count; ++i)
                {
                    first = Math.Min(first, methods[i].FirstBuildNo);
                }
                for (int i = 0; i < methods.Count; ++i)
                {
                    if (methods[i].FirstBuildNo == first)
                    {
                        m_AllMethods.Add(methods[i]);
                        methods.RemoveAt(i);
                        // Steps back so the element that shifted into slot i is not skipped.
                        --i;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves each inherited name in the document and throws if it is missing or not an
        /// interface. Ancestors are added before the interface's own methods.
        /// </summary>
        private void CollectMethods(List<QdlMethod> methods)
        {
            foreach (string name in m_Inherits)
            {
                QdlInterface intf = Document.FindType(name) as QdlInterface;
                if (null == intf)
                {
                    throw new Exception("No such interface: " + name);
                }
                intf.CollectMethods(methods);
                foreach (QdlMethod method in intf.m_Methods)
                {
                    // A method object may appear only once, so an interface reached through two
                    // inherit paths throws here.
                    if (methods.Contains(method))
                        throw new Exception("Already added: " + method.Name);
                    methods.Add(method);
                }
            }
        }

        internal void AddInherit(string name)
        {
            m_Inherits.Add(name);
        }

        /// <summary>
        /// Function numbers start at 10: FuncNo 10 returns the first method in m_AllMethods and 12
        /// the third. Numbers below 10 or past the end return null.
        /// </summary>
        public QdlMethod GetMethod(int FuncNo)
        {
            foreach ( QdlMethod method in m_AllMethods )
            {
                if ( FuncNo == 10 )
                    return method;
                FuncNo--;
            }

            return null;
        }
    }
}
