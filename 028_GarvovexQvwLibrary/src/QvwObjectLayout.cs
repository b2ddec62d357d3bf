/*
 * Describes one sheet object: its id and rectangle come from the sheet's child-object list, and
 * the type-specific details are filled in later. QvwSheetLayout builds each object first, then
 * calls the type method (Button, Graph, Listbox and so on) that matches its legacy properties
 * entry. Until that call Type is "?". Dimensions and Measures are filled only by Graph, TableBox
 * and MultiBox, and ToColor turns a stored colour into a #RRGGBB string.
 */
using Garvovex.Qdl;
using System;
using System.Collections.Generic;

namespace Garvovex.QvwLibrary
{
    public class QvwObjectLayout
    {
        private List<QvwDimensionLayout> dimensions = new List<QvwDimensionLayout>();
        private List<QvwMeasureLayout> measures = new List<QvwMeasureLayout>();

        internal QvwObjectLayout(QvwSheetLayout sheet, QdlData frame)
        {
            this.Sheet = sheet;
            this.Id = (string)frame["ObjectId"];
            // The rectangle values arrive as strings and are parsed as integers; a non-numeric
            // value throws FormatException.
            this.Left = int.Parse((string)frame["Rect"]["Left"]);
            this.Top = int.Parse((string)frame["Rect"]["Top"]);
            this.Width = int.Parse((string)frame["Rect"]["Width"]);
            this.Height = int.Parse((string)frame["Rect"]["Height"]);
            this.Type = "?";
        }

        public QvwSheetLayout Sheet { get; private set; }

        public string Id { get; private set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public string Type { get; private set; }

        public string Title { get; private set; }

        public string Action { get; private set; }

        public string Text { get; private set; }

        public int FontSize1000 { get; private set; }

        public string Color { get; private set; }

        public byte[] Image { get; private set; }

        public string Field { get; private set; }

        internal void Button(QdlData properties)
        {
            this.Type = "button";
            this.Text = (string)properties["Text"]["v"];
            QdlData actionItems = properties["ActionItems"];
            // Only a single ClearAll action is recognised, and it is reported as "clear". Any
            // other action list leaves Action null.
            if (actionItems.Count != 1)
                return;
            string actionType = (string)actionItems[0]["Type"];
            if (!(actionType == "ClearAll"))
                return;
            this.Action = "clear";
        }

        /// <summary>
        /// Records only the type; the properties aren't read.
        /// </summary>
        internal void CurrentSelection(QdlData properties) => this.Type = "selection";

        internal void Graph(QdlData properties)
        {
            // Charts are reported as "table", the same as table boxes, with dimensions and
            // measures taken from the chart's own lists.
            this.Type = "table";
            this.Title = (string)properties["GraphLayout"]["Frame"]["Name"]["v"];
            foreach (QdlData.Entry member in properties["Dimensions"].Members)
                this.dimensions.Add(new QvwDimensionLayout(this, (QdlData)member.Value, QvwDimensionLayout.Kind.Chart));
            foreach (QdlData.Entry member in properties["Expressions"].Members)
                this.measures.Add(new QvwMeasureLayout(this, (QdlData)member.Value));
        }

        internal void LineArrow(QdlData properties)
        {
            this.Type = "line";
            // Only the line colour is kept.
            this.Color = QvwObjectLayout.ToColor(properties["Layout"]["LineColor"]);
        }

        internal void Listbox(QdlData properties)
        {
            this.Type = "listbox";
            this.Title = (string)properties["Layout"]["Frame"]["Name"]["v"];
            this.Field = (string)properties["Def"]["Name"];
        }

        internal void MultiBox(QdlData properties)
        {
            this.Type = "multibox";
            this.Title = (string)properties["Layout"]["Frame"]["Name"]["v"];
            foreach (QdlData.Entry member in properties["MemberAttributes"].Members)
                this.dimensions.Add(new QvwDimensionLayout(this, (QdlData)member.Value, QvwDimensionLayout.Kind.Multi));
        }

        internal void TableBox(QdlData properties)
        {
            this.Type = "table";
            this.Title = (string)properties["Layout"]["Frame"]["Name"]["v"];
            foreach (QdlData.Entry member in properties["Layout"]["ColLayouts"].Members)
                this.dimensions.Add(new QvwDimensionLayout(this, (QdlData)member.Value, QvwDimensionLayout.Kind.Box));
        }

        internal void TextObject(QdlData properties)
        {
            this.Text = (string)properties["Layout"]["Text"]["v"];
            this.Image = properties["Layout"]["Bmp"].Blob;
            // An object with no text but a non-empty bitmap becomes an image. Otherwise it is
            // text, with a font size from PointSize1000 and a colour.
            if (string.IsNullOrEmpty(this.Text) && this.Image.Length != 0)
            {
                this.Type = "image";
            }
            else
            {
                this.Type = "text";
                this.FontSize1000 = int.Parse((string)properties["Layout"]["Frame"]["Font"]["PointSize1000"]);
                this.Color = QvwObjectLayout.ToColor(properties["Layout"]["TextColor"]);
            }
        }

        /// <summary>
        /// Reads the red, green and blue parts of the primary colour and formats each as two
        /// upper-case hex digits. For example, 255, 128 and 0 give "#FF8000".
        /// </summary>
        private static string ToColor(QdlData data)
        {
            QdlData colorData = data["PrimaryCol"]["Col"];
            return string.Format("#{0:X2}{1:X2}{2:X2}", (object)QvwObjectLayout.ToHex((string)colorData["Red"]), (object)QvwObjectLayout.ToHex((string)colorData["Green"]), (object)QvwObjectLayout.ToHex((string)colorData["Blue"]));
        }

        /// <summary>
        /// Drops the first five characters and the last one, then parses the rest as a decimal
        /// byte. A value outside 0–255 throws OverflowException.
        /// </summary>
        private static byte ToHex(string col) => byte.Parse(col.Substring(5, col.Length - 6));

        /// <summary>
        /// Returns the list itself, in the order the properties listed the dimensions.
        /// </summary>
        public IEnumerable<QvwDimensionLayout> Dimensions => (IEnumerable<QvwDimensionLayout>)this.dimensions;

        public IEnumerable<QvwMeasureLayout> Measures => (IEnumerable<QvwMeasureLayout>)this.measures;
    }
}
