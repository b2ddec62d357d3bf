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
            if (((IEnumerable<char>)this.Id).Contains<char>('\\'))
                this.Id = this.Id.Split('\\')[1];
            this.Title = (string)properties["SheetProperties"]["Name"];
            this.Background = properties["SheetProperties"]["WallpaperPic"].Blob;
            foreach (QdlData.Entry member in properties["SheetProperties"]["ChildObjects"].Members)
            {
                QvwObjectLayout qvwObjectLayout = new QvwObjectLayout(this, (QdlData)member.Value);
                this.objects.Add(qvwObjectLayout);
                this.Width = Math.Max(this.Width, qvwObjectLayout.Left + qvwObjectLayout.Width);
                this.Height = Math.Max(this.Height, qvwObjectLayout.Top + qvwObjectLayout.Height);
            }
            foreach (QdlData.Entry member1 in properties.Members)
            {
                if (member1.Name.StartsWith("Legacy") && member1.Name.EndsWith("Properties"))
                {
                    string str = member1.Name.Substring(6, member1.Name.Length - 16);
                    switch (str)
                    {
                        case "Button":
                            foreach (QdlData.Entry member2 in member1.Value.Members)
                                this.Find((string)member2.Value["Frame"]["ObjectId"]).Button(member2.Value);
                            break;
                        case "CurrentSelection":
                            foreach (QdlData.Entry member2 in member1.Value.Members)
                                this.Find((string)member2.Value["Layout"]["Frame"]["ObjectId"]).CurrentSelection(member2.Value);
                            break;
                        case "Graph":
                            foreach (QdlData.Entry member2 in member1.Value.Members)
                                this.Find((string)member2.Value["GraphLayout"]["Frame"]["ObjectId"]).Graph(member2.Value);
                            break;
                        case "LineArrow":
                            foreach (QdlData.Entry member2 in member1.Value.Members)
                                this.Find((string)member2.Value["Layout"]["Frame"]["ObjectId"]).LineArrow(member2.Value);
                            break;
                        case "ListBox":
                            foreach (QdlData.Entry member2 in member1.Value.Members)
                                this.Find((string)member2.Value["Layout"]["Frame"]["ObjectId"]).Listbox(member2.Value);
                            break;
                        case "MultiBox":
                            foreach (QdlData.Entry member2 in member1.Value.Members)
                                this.Find((string)member2.Value["Layout"]["Frame"]["ObjectId"]).MultiBox(member2.Value);
                            break;
                        case "TableBox":
                            foreach (QdlData.Entry member2 in member1.Value.Members)
                                this.Find((string)member2.Value["Layout"]["Frame"]["ObjectId"]).TableBox(member2.Value);
                            break;
                        case "TextObject":
                            foreach (QdlData.Entry member2 in member1.Value.Members)
                                this.Find((string)member2.Value["Layout"]["Frame"]["ObjectId"]).TextObject(member2.Value);
                            break;
                    }
                }
            }
        }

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
