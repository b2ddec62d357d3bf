using Garvovex.Qdl;

namespace Garvovex.QvwLibrary
{
    public class QvwMeasureLayout
    {
        public QvwMeasureLayout(QvwObjectLayout chart, QdlData properties)
        {
            this.Chart = chart;
            this.Title = (string)properties[0]["Data"]["ExpressionVisual"]["Label"]["v"];
            string str1 = (string)properties[0]["Data"]["ExpressionData"]["Definition"]["v"];
            string s = str1.Trim();
            for (; s.StartsWith("="); s = s.Substring(1).Trim())
                ;
            int length = s.IndexOf('(');
            if (length != -1 && s.EndsWith(")"))
            {
                this.Aggr = s.Substring(0, length).ToLowerInvariant();
                this.Field = s.Substring(length + 1, s.Length - length - 2);
                if (this.Aggr == "info")
                {
                    this.Aggr = "only";
                    this.Render = "image";
                }
            }
            else
            {
                this.Aggr = "zzz";
                this.Field = s;
            }
        }

        public QvwObjectLayout Chart { get; private set; }

        public string Title { get; private set; }

        public string Render { get; private set; }

        public string Field { get; private set; }

        public string Aggr { get; private set; }
    }
}
