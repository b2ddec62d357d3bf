/*
 * Holds one dimension of a layout object: its field name and its title. Both are read from
 * property paths that differ by the kind of object that owns the dimension.
 */
using Garvovex.Qdl;

namespace Garvovex.QvwLibrary
{
    public class QvwDimensionLayout
    {
        internal QvwDimensionLayout(QvwObjectLayout chart, QdlData properties, QvwDimensionLayout.Kind kind)
        {
            this.Chart = chart;
            // Chart dimensions use PseudoDef and Title, table-box columns use Field and Label, and
            // multibox members use FieldDef and Label. All three take the title from the "v"
            // child.
            switch (kind)
            {
                case QvwDimensionLayout.Kind.Box:
                    this.Field = (string)properties["Field"]["Name"];
                    this.Title = (string)properties["Label"]["v"];
                    break;
                case QvwDimensionLayout.Kind.Chart:
                    this.Field = (string)properties["PseudoDef"]["Name"];
                    this.Title = (string)properties["Title"]["v"];
                    break;
                case QvwDimensionLayout.Kind.Multi:
                    this.Field = (string)properties["FieldDef"]["Name"];
                    this.Title = (string)properties["Label"]["v"];
                    break;
            }
        }

        public QvwObjectLayout Chart { get; private set; }

        public string Title { get; private set; }

        public string Field { get; private set; }

        /// <summary>
        /// QvwObjectLayout chooses the kind: Graph passes Chart, TableBox passes Box and MultiBox
        /// passes Multi.
        /// </summary>
        internal enum Kind
        {
            Chart,
            Box,
            Multi,
        }
    }
}
