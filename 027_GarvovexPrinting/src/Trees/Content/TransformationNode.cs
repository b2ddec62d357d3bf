/*
 * Placeholder content node that holds a pending node request, a template reference and a retry
 * count. It never reports itself as resolved and refuses children.
 */
using System;

namespace Garvovex.Printing.Trees.Content
{
	internal class TransformationNode : ContentNode
	{
		public TransformationNode() : base(null)
		{

		}

		public IContentNodeRequest Request { get; set; }

		public TemplateNodeRef TemplateRef { get; set; }

		public int FailureRetryCount { get; set; }

		public override bool IsTreeResolved()
		{
			return false;
		}

		public override ContentNode AddChild(ContentNode child)
		{
			throw new NotSupportedException();
		}
	}
}
