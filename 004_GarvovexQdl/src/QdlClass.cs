/*
 * A class type that owns methods, with a C# name equal to its declared name. Construction consumes
 * the also_implements, coclass and static properties without keeping them. Merge accepts only
 * another class before running the shared forward-declaration merge.
 */
namespace Garvovex.Qdl
{
    public class QdlClass : QdlMethodOwner
    {
        /// <summary>
        /// The class number of a null handle.
        /// </summary>
        public const int NoClass = -1;

        internal QdlClass(QdlDocument document, int line, QdlProperties props)
            : base(document, line, props)
        {
            props.Extract("also_implements");
            props.Extract("coclass");
            props.Extract("static");
        }


        public override string CsName
        {
            get { return Name; }
        }


        public override string Tag
        {
            get { return "Class"; }
        }


        internal override void Merge(QdlType type)
        {
            if (!(type is QdlClass))
                throw Error(Tag + " expected");

            base.Merge(type);
        }
    }
}
