/*
 * Builds the document layout from parsed properties: the window title plus one QvwSheetLayout per
 * member of LayoutProperties, kept in that order. Width and Height start at zero and grow to the
 * largest sheet extent. For example, sheets of 800×600 and 1024×500 give 1024×600.
 */
using Garvovex.Qdl;
using System;
using System.Collections.Generic;

namespace Garvovex.QvwLibrary
{
    public class QvwAppLayout
    {
        private List<QvwSheetLayout> sheets = new List<QvwSheetLayout>();

        internal QvwAppLayout(QdlData properties)
        {
            this.Title = (string)properties["DocProperties"]["WindowTitle"];
            foreach (QdlData.Entry member in properties["LayoutProperties"].Members)
            {
                QvwSheetLayout qvwSheetLayout = new QvwSheetLayout(this, (QdlData)member.Value);
                this.sheets.Add(qvwSheetLayout);
                this.Width = Math.Max(this.Width, qvwSheetLayout.Width);
                this.Height = Math.Max(this.Height, qvwSheetLayout.Height);
            }
        }

        public string Title { get; private set; }

        public IEnumerable<QvwSheetLayout> Sheets => (IEnumerable<QvwSheetLayout>)this.sheets;

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
