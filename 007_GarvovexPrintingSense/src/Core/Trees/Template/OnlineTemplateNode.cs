/*
 * A template base that adds a connection alias and filters; Filters starts as a new FilterSettings
 * instead of null.
 */
namespace Garvovex.Printing.Sense.Core.Trees.Template
{
    public abstract class OnlineTemplateNode : TemplateNode
    {
        protected OnlineTemplateNode()
        {
            Filters = new FilterSettings();
        }

        public virtual string ConnectionAlias { get; set; }
        public virtual FilterSettings Filters { get; set; }
    }
}
