/*
 * Splits a chart expression into an aggregation, a field and a title. The title and the definition
 * both come from the first property entry.
 */
using Garvovex.Qdl;

namespace Garvovex.QvwLibrary
{
    public class QvwMeasureLayout
    {
        public QvwMeasureLayout(QvwObjectLayout chart, QdlData properties)
        {
            this.Chart = chart;
            this.Title = (string)properties[0]["Data"]["ExpressionVisual"]["Label"]["v"];
            string definition = (string)properties[0]["Data"]["ExpressionData"]["Definition"]["v"];
            string expression = definition.Trim();
            // Leading equals signs are removed one at a time with trimming, so "= =Sum(X)" becomes
            // "Sum(X)".
            for (; expression.StartsWith("="); expression = expression.Substring(1).Trim())
                ;
            int openParen = expression.IndexOf('(');
            // An expression that ends in ')' and contains a '(' is split at the first '('. For
            // example, "Sum(Sales)" gives Aggr "sum" and Field "Sales".
            if (openParen != -1 && expression.EndsWith(")"))
            {
                this.Aggr = expression.Substring(0, openParen).ToLowerInvariant();
                this.Field = expression.Substring(openParen + 1, expression.Length - openParen - 2);
                // info(...) becomes Aggr "only" with Render "image"; every other aggregation
                // leaves Render null.
                if (this.Aggr == "info")
                {
                    this.Aggr = "only";
                    this.Render = "image";
                }
            }
            else
            {
                // Any other expression keeps its whole text as Field, with the placeholder
                // aggregation "zzz".
                this.Aggr = "zzz";
                this.Field = expression;
            }
        }

        public QvwObjectLayout Chart { get; private set; }

        public string Title { get; private set; }

        public string Render { get; private set; }

        public string Field { get; private set; }

        public string Aggr { get; private set; }
    }
}
