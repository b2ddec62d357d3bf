/*
 * Builds one sheet's layout in two passes over its properties. The first pass creates a
 * QvwObjectLayout for every child object and grows Width and Height to the furthest right and
 * bottom edges. The second pass reads members named Legacy…Properties, finds each listed object by
 * its id and calls the method for its type, which fills in Type, Title and the rest. The first
 * pass must run first, because the second pass looks up only objects that already exist.
 */
using Garvovex.Qdl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.QvwLibrary
{
    public class QvwSheetLayout
    {
        private List<QvwObjectLayout> objects = new List<QvwObjectLayout>();

        internal QvwSheetLayout(QvwAppLayout app, QdlData properties)
        {
            this.App = app;
            this.Id = (string)properties["SheetProperties"]["SheetId"];
            // An id that contains a backslash keeps only its second backslash-separated segment,
            // so "A\B" becomes "B".
            if (((IEnumerable<char>)this.Id).Contains<char>('\\'))
                this.Id = this.Id.Split('\\')[1];
            this.Title = (string)properties["SheetProperties"]["Name"];
            this.Background = properties["SheetProperties"]["WallpaperPic"].Blob;
            foreach (QdlData.Entry member in properties["SheetProperties"]["ChildObjects"].Members)
            {
                QvwObjectLayout qvwObjectLayout = new QvwObjectLayout(this, (QdlData)member.Value);
                this.objects.Add(qvwObjectLayout);
                // For example, an object at Left 100 with Width 300 extends the sheet to at least
                // 400.
                this.Width = Math.Max(this.Width, qvwObjectLayout.Left + qvwObjectLayout.Width);
                this.Height = Math.Max(this.Height, qvwObjectLayout.Top + qvwObjectLayout.Height);
            }
            foreach (QdlData.Entry member in properties.Members)
            {
                if (member.Name.StartsWith("Legacy") && member.Name.EndsWith("Properties"))
                {
                    // Strips the six-character Legacy prefix and the ten-character Properties
                    // suffix, so LegacyListBoxProperties gives ListBox.
                    string objectType = member.Name.Substring(6, member.Name.Length - 16);
                    // Types not listed here are skipped, and their objects keep Type "?".
                    switch (objectType)
                    {
                        case "Button":
                            // Buttons keep their id directly under Frame, charts under
                            // GraphLayout.Frame, and the other types under Layout.Frame.
                            foreach (QdlData.Entry objectEntry in member.Value.Members)
                                this.Find((string)objectEntry.Value["Frame"]["ObjectId"]).Button(objectEntry.Value);
                            break;
                        case "CurrentSelection":
                            foreach (QdlData.Entry objectEntry in member.Value.Members)
                                this.Find((string)objectEntry.Value["Layout"]["Frame"]["ObjectId"]).CurrentSelection(objectEntry.Value);
                            break;
                        case "Graph":
                            foreach (QdlData.Entry objectEntry in member.Value.Members)
                                this.Find((string)objectEntry.Value["GraphLayout"]["Frame"]["ObjectId"]).Graph(objectEntry.Value);
                            break;
                        case "LineArrow":
                            foreach (QdlData.Entry objectEntry in member.Value.Members)
                                this.Find((string)objectEntry.Value["Layout"]["Frame"]["ObjectId"]).LineArrow(objectEntry.Value);
                            break;
                        case "ListBox":
                            foreach (QdlData.Entry objectEntry in member.Value.Members)
                                this.Find((string)objectEntry.Value["Layout"]["Frame"]["ObjectId"]).Listbox(objectEntry.Value);
                            break;
                        case "MultiBox":
                            foreach (QdlData.Entry objectEntry in member.Value.Members)
                                this.Find((string)objectEntry.Value["Layout"]["Frame"]["ObjectId"]).MultiBox(objectEntry.Value);
                            break;
                        case "TableBox":
                            foreach (QdlData.Entry objectEntry in member.Value.Members)
                                this.Find((string)objectEntry.Value["Layout"]["Frame"]["ObjectId"]).TableBox(objectEntry.Value);
                            break;
                        case "TextObject":
                            foreach (QdlData.Entry objectEntry in member.Value.Members)
                                this.Find((string)objectEntry.Value["Layout"]["Frame"]["ObjectId"]).TextObject(objectEntry.Value);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first object with a matching id, or null when none matches.
        /// </summary>
        private QvwObjectLayout Find(string id)
        {
            foreach (QvwObjectLayout qvwObjectLayout in this.objects)
            {
                if (qvwObjectLayout.Id == id)
                    return qvwObjectLayout;
            }
            return (QvwObjectLayout)null;
        }

        public string Title { get; private set; }

        public IEnumerable<QvwObjectLayout> Objects => (IEnumerable<QvwObjectLayout>)this.objects;

        public int Width { get; private set; }

        public int Height { get; private set; }

        public QvwAppLayout App { get; private set; }

        public byte[] Background { get; private set; }

        public string Id { get; private set; }
    }
}
