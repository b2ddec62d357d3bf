// Stand-in for the engine: the data of an app (the inline tables its script loads), the
// selections made in its fields, and what follows from them: the state of each field value,
// list objects, hypercubes with simple aggregations, and the current selections.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace EngineStandIn
{
    public class AppData
    {
        private static readonly Regex InlineLoad = new Regex(@"(?:(\w+)\s*:\s*)?LOAD\s+\*\s+INLINE\s*\[(.*?)\]\s*;", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Aggregation = new Regex(@"^\s*=?\s*(Sum|Count|Avg|Min|Max)\s*\(\s*\[?([^\[\]()]+?)\]?\s*\)\s*$", RegexOptions.IgnoreCase);
        private static readonly string[] StateOrder = { "L", "S", "O", "D", "A", "XS", "X", "XL" };
        private static readonly Dictionary<string, string> StateNames = new Dictionary<string, string>
        {
            ["L"] = "Locked", ["S"] = "Selected", ["O"] = "Option", ["D"] = "Deselected", ["A"] = "Alternative", ["X"] = "Excluded", ["XS"] = "SelectedExcluded"
        };

        private class Table
        {
            public List<string> Fields;
            public List<string[]> Rows;
        }

        private readonly List<Table> _tables = new List<Table>();

        /// <summary>
        /// Each field's distinct values in load order; a value's index is its element number.
        /// </summary>
        public readonly Dictionary<string, List<string>> Values = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<string, HashSet<int>> _selections = new Dictionary<string, HashSet<int>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Loads the script's "[Name:] LOAD * INLINE [header, rows];" tables, the only statement
        /// the stand-in runs; the selections are cleared.
        /// </summary>
        public void Load(string script)
        {
            _tables.Clear();
            Values.Clear();
            _selections.Clear();
            foreach (Match match in InlineLoad.Matches(script ?? string.Empty))
            {
                // Each line is split at every comma, so unlike the engine's inline load, a quoted
                // value that holds a comma is cut in two and keeps its quotes.
                var lines = match.Groups[2].Value.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => l.Split(',').Select(v => v.Trim()).ToArray()).ToList();
                if (lines.Count == 0) continue;
                var table = new Table { Fields = lines[0].ToList(), Rows = lines.Skip(1).Select(r => lines[0].Select((f, i) => i < r.Length ? r[i] : string.Empty).ToArray()).ToList() };
                _tables.Add(table);
                for (var i = 0; i < table.Fields.Count; i++)
                {
                    if (!Values.TryGetValue(table.Fields[i], out var values)) Values[table.Fields[i]] = values = new List<string>();
                    foreach (var row in table.Rows.Where(r => !values.Contains(r[i]))) values.Add(row[i]);
                }
            }
        }

        /// <summary>
        /// Selects the given element numbers of a field, or toggles them; an empty selection clears
        /// the field.
        /// </summary>
        public bool Select(string field, IEnumerable<int> elements, bool toggle)
        {
            if (!Values.TryGetValue(field, out var values)) return false;
            var selected = toggle && _selections.TryGetValue(field, out var current) ? current : new HashSet<int>();
            foreach (var element in elements.Where(e => e >= 0 && e < values.Count))
            {
                if (toggle && selected.Contains(element)) selected.Remove(element);
                else selected.Add(element);
            }
            if (selected.Count == 0) _selections.Remove(field);
            else _selections[field] = selected;
            return true;
        }

        private bool Matches(Table table, string[] row, string ignoredField)
        {
            // A selection in a field the table lacks is passed over, so unlike the engine,
            // selections do not carry across tables linked by a shared field.
            return _selections.All(s => string.Equals(s.Key, ignoredField, StringComparison.OrdinalIgnoreCase)
                || table.Fields.FindIndex(f => f.Equals(s.Key, StringComparison.OrdinalIgnoreCase)) is var i && (i < 0 || s.Value.Contains(Values[s.Key].IndexOf(row[i]))));
        }

        private bool Possible(string field, string value, string ignoredField)
        {
            return _tables.Any(t => t.Fields.FindIndex(f => f.Equals(field, StringComparison.OrdinalIgnoreCase)) is var i && i >= 0
                && t.Rows.Any(r => r[i] == value && Matches(t, r, ignoredField)));
        }

        /// <summary>
        /// S selected, O possible, A not selected in a field with selections but possible under the
        /// other fields' selections, XS selected but excluded by the others, X excluded.
        /// </summary>
        public string State(string field, int element)
        {
            var value = Values[field][element];
            if (_selections.TryGetValue(field, out var selected))
            {
                var possible = Possible(field, value, field);
                return selected.Contains(element) ? (possible ? "S" : "XS") : (possible ? "A" : "X");
            }
            return Possible(field, value, null) ? "O" : "X";
        }

        private static JObject Cell(string text, int element, string state)
        {
            double number;
            var numeric = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            return new JObject { ["qText"] = text, ["qNum"] = numeric ? (JToken)number : "NaN", ["qElemNumber"] = element, ["qState"] = state };
        }

        private static JArray Pages(IList<JArray> rows, JToken pages)
        {
            return new JArray((pages as JArray ?? new JArray()).OfType<JObject>().Select(page =>
            {
                int top = (int?)page["qTop"] ?? 0, left = (int?)page["qLeft"] ?? 0, height = (int?)page["qHeight"] ?? 0, width = (int?)page["qWidth"] ?? 0;
                return new JObject
                {
                    ["qArea"] = new JObject { ["qTop"] = top, ["qLeft"] = left, ["qHeight"] = height, ["qWidth"] = width },
                    ["qMatrix"] = new JArray(rows.Skip(top).Take(height).Select(r => new JArray(r.Skip(left).Take(width))))
                };
            }));
        }

        private static string FieldOf(JToken dimension)
        {
            return ((string)dimension?["qDef"]?["qFieldDefs"]?.FirstOrDefault() ?? string.Empty).TrimStart('=').Trim('[', ']', ' ');
        }

        private List<JArray> ListRows(JObject def, out string field)
        {
            field = FieldOf(def);
            var name = field;
            if (!Values.ContainsKey(name)) return new List<JArray>();
            var rows = Values[name].Select((v, e) => new JArray(Cell(v, e, State(name, e)))).ToList();
            // Only qSortByState of the first criterion is honoured; the engine's other criteria
            // are ignored, and values otherwise keep load order.
            var sortByState = (string)def["qDef"]?["qSortCriterias"]?.FirstOrDefault()?["qSortByState"];
            if (sortByState == "Ascending" || sortByState == "1")
            {
                rows = rows.OrderBy(r => Array.IndexOf(StateOrder, (string)r[0]["qState"])).ToList();
            }
            return rows;
        }

        public JObject ListObject(JObject def)
        {
            var rows = ListRows(def, out var field);
            var counts = new JObject();
            foreach (var state in StateNames)
            {
                counts["q" + state.Value] = rows.Count(r => (string)r[0]["qState"] == state.Key);
            }
            return new JObject
            {
                ["qStateName"] = def["qStateName"] ?? "$",
                ["qSize"] = new JObject { ["qcx"] = 1, ["qcy"] = rows.Count },
                ["qDimensionInfo"] = new JObject { ["qFallbackTitle"] = field, ["qCardinal"] = rows.Count, ["qStateCounts"] = counts, ["qTags"] = new JArray() },
                ["qDataPages"] = Pages(rows, def["qInitialDataFetch"])
            };
        }

        public JArray ListObjectData(JObject def, JToken pages)
        {
            return Pages(ListRows(def, out _), pages);
        }

        private List<JArray> CubeRows(JObject def, out List<string> fields, out List<string> expressions)
        {
            var dims = fields = (def["qDimensions"] as JArray ?? new JArray()).Select(FieldOf).ToList();
            expressions = (def["qMeasures"] as JArray ?? new JArray()).Select(m => (string)m["qDef"]?["qDef"] ?? string.Empty).ToList();
            var aggregations = expressions.Select(e => Aggregation.Match(e)).ToList();
            var needed = dims.Concat(aggregations.Where(a => a.Success).Select(a => a.Groups[2].Value.Trim())).ToList();
            // Only one table holding every dimension and aggregated field can feed the cube;
            // unlike the engine, no cube spans linked tables, and without such a table there are
            // no rows.
            var table = _tables.FirstOrDefault(t => needed.All(n => t.Fields.Any(f => f.Equals(n, StringComparison.OrdinalIgnoreCase))));
            if (table == null || dims.Any(d => !Values.ContainsKey(d))) return new List<JArray>();
            Func<string, int> column = name => table.Fields.FindIndex(f => f.Equals(name, StringComparison.OrdinalIgnoreCase));
            return table.Rows.Where(r => Matches(table, r, null))
                .GroupBy(r => string.Join("\u0001", dims.Select(d => r[column(d)])))
                .Select(g => new { Row = g.First(), Rows = g.ToList() })
                .OrderBy(g => dims.Select(d => Values[d].IndexOf(g.Row[column(d)])).Aggregate(0L, (acc, e) => acc * 100000 + e))
                .Select(g => new JArray(dims.Select(d => (JToken)Cell(g.Row[column(d)], Values[d].IndexOf(g.Row[column(d)]), State(d, Values[d].IndexOf(g.Row[column(d)]))))
                    .Concat(aggregations.Select(a => (JToken)Measure(a, g.Rows, column)))))
                .ToList();
        }

        private static JObject Measure(Match aggregation, List<string[]> rows, Func<string, int> column)
        {
            if (!aggregation.Success) return new JObject { ["qText"] = "-", ["qNum"] = "NaN", ["qElemNumber"] = -1, ["qState"] = "L" };
            var values = rows.Select(r => r[column(aggregation.Groups[2].Value.Trim())]).ToList();
            var numbers = values.Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? (double?)n : null).Where(n => n.HasValue).Select(n => n.Value).ToList();
            double result;
            switch (aggregation.Groups[1].Value.ToLowerInvariant())
            {
                case "count": result = values.Count; break;
                case "sum": result = numbers.Sum(); break;
                case "avg": result = numbers.Count > 0 ? numbers.Average() : double.NaN; break;
                case "min": result = numbers.Count > 0 ? numbers.Min() : double.NaN; break;
                default: result = numbers.Count > 0 ? numbers.Max() : double.NaN; break;
            }
            return new JObject { ["qText"] = double.IsNaN(result) ? "-" : result.ToString(CultureInfo.InvariantCulture), ["qNum"] = double.IsNaN(result) ? (JToken)"NaN" : result, ["qElemNumber"] = 0, ["qState"] = "L" };
        }

        public JObject HyperCube(JObject def)
        {
            var rows = CubeRows(def, out var fields, out var expressions);
            return new JObject
            {
                ["qStateName"] = def["qStateName"] ?? "$",
                ["qSize"] = new JObject { ["qcx"] = fields.Count + expressions.Count, ["qcy"] = rows.Count },
                ["qDimensionInfo"] = new JArray(fields.Select(f => new JObject { ["qFallbackTitle"] = f, ["qCardinal"] = Values.TryGetValue(f, out var v) ? v.Count : 0, ["qTags"] = new JArray() })),
                ["qMeasureInfo"] = new JArray(expressions.Select((e, i) => new JObject { ["qFallbackTitle"] = (string)def["qMeasures"][i]["qDef"]?["qLabel"] ?? e })),
                ["qDataPages"] = Pages(rows, def["qInitialDataFetch"])
            };
        }

        public JArray HyperCubeData(JObject def, JToken pages)
        {
            return Pages(CubeRows(def, out _, out _), pages);
        }

        public JObject SelectionObject()
        {
            // Selection history is not kept here: qBackCount and qForwardCount are always 0.
            return new JObject
            {
                ["qBackCount"] = 0,
                ["qForwardCount"] = 0,
                ["qSelections"] = new JArray(_selections.Select(s => new JObject
                {
                    ["qField"] = s.Key,
                    ["qTotal"] = Values[s.Key].Count,
                    ["qSelectedCount"] = s.Value.Count,
                    ["qSelected"] = string.Join(", ", s.Value.OrderBy(e => e).Select(e => Values[s.Key][e]))
                }))
            };
        }
    }
}
