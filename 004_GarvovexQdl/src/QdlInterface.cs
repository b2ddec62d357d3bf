/*
 * An interface type that owns methods and can be named in other owners' inherit lists. Its C# name
 * is its declared name, and it merges only with another interface declaration.
 */
namespace Garvovex.Qdl
{
    public class QdlInterface : QdlMethodOwner
    {
        internal QdlInterface(QdlDocument document, int line, QdlProperties props)
            : base(document, line, props)
        {
        }


        #region Accessors
        public override string CsName
        {
            get { return Name; }
        }


        public override string Tag
        {
            get { return "Interface"; }
        }


        internal override void Merge(QdlType type)
        {
            if (!(type is QdlInterface))
                throw Error(Tag + " expected");

            base.Merge(type);
        }
        #endregion
    }
}
