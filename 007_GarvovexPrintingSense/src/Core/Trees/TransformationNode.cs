/*
 * A placeholder that holds a template's outstanding request until the response arrives. Children
 * returns a new empty list on each read, so it never has children, and it always counts as
 * unresolved.
 */
using System.Collections.Generic;
using Garvovex.Printing.Sense.Core.Trees.Template;

namespace Garvovex.Printing.Sense.Core.Trees
{
    public class TransformationNode : TreeNode
    {
        public IContentNodeRequest Request { get; set; }

        public TemplateNode Template { get; set; }

        public override List<TreeNode> Children
        {
            get { return new List<TreeNode>(); }
        }

        public override bool HasChildren
        {
            get { return false; }
        }

        public override bool IsTreeResolved()
        {
            return false;
        }
    }
}
