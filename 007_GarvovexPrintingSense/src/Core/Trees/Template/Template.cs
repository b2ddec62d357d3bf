/*
 * Wraps a Tree, which can be set through the constructor or the Tree property.
 */
namespace Garvovex.Printing.Sense.Core.Trees.Template
{
    public class Template
    {
        public Template()
        {
        }

        public Template(Tree tree)
        {
            Tree = tree;
        }

        public Tree Tree { get; set; }
    }
}
