/*
 * Holds a template tree together with the raw bytes of the template source.
 */
namespace Garvovex.Printing.Trees.Template
{
    public class Template
	{
		public byte[] TemplateSourceBinary;

		public Template()
		{
		}

		public Template(TemplateTree tree)
		{
			Tree = tree;
		}

		public TemplateTree Tree { get; set; }
	}
}
