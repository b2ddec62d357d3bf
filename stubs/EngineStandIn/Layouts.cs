// Stand-in for the engine: the layout of a generic object, computed from its properties, the
// app's objects and the app's data. Each "...Def" the properties hold becomes what it defines.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace EngineStandIn
{
    public static class Layouts
    {
        /// <summary>
        /// The object lists and the object type each lists; the app object list names its type.
        /// </summary>
        private static readonly Dictionary<string, string> Lists = new Dictionary<string, string>
        {
            ["qAppObjectListDef"] = null, ["qBookmarkListDef"] = "bookmark", ["qDimensionListDef"] = "dimension",
            ["qMeasureListDef"] = "measure", ["qVariableListDef"] = "variable", ["qChildListDef"] = null
        };

        public static JObject Compute(Engine.AppState app, JObject properties)
        {
            return (JObject)Evaluate(app, (string)properties["qInfo"]?["qId"], properties);
        }

        private static JToken Evaluate(Engine.AppState app, string id, JToken token)
        {
            if (token is JArray array) return new JArray(array.Select(t => Evaluate(app, id, t)));
            var obj = token as JObject;
            if (obj == null) return token.DeepClone();
            var expression = obj["qStringExpression"] ?? obj["qValueExpression"];
            if (expression != null) return Expression((string)expression["qExpr"]);
            var layout = new JObject();
            foreach (var property in obj.Properties())
            {
                var def = property.Value as JObject ?? new JObject();
                string type;
                switch (property.Name)
                {
                    case "qHyperCubeDef": layout["qHyperCube"] = app.Data.HyperCube(def); break;
                    case "qListObjectDef": layout["qListObject"] = app.Data.ListObject(def); break;
                    case "qSelectionObjectDef": layout["qSelectionObject"] = app.Data.SelectionObject(); break;
                    case "qFieldListDef": layout["qFieldList"] = new JObject { ["qItems"] = new JArray(app.Data.Values.Select(f => new JObject { ["qName"] = f.Key, ["qCardinal"] = f.Value.Count })) }; break;
                    case "qUndoInfoDef": layout["qUndoInfo"] = new JObject { ["qUndoCount"] = 0, ["qRedoCount"] = 0 }; break;
                    case "qExtensionListDef": layout["qExtensionList"] = new JObject { ["qItems"] = new JArray() }; break;
                    case "qMetaDef": layout["qMeta"] = property.Value.DeepClone(); break;
                    default:
                        if (Lists.TryGetValue(property.Name, out type))
                        {
                            var items = property.Name == "qChildListDef"
                                ? app.Objects.Values.Where(o => app.Parents.TryGetValue((string)o["qInfo"]["qId"], out var parent) && parent == id)
                                : app.Objects.Values.Where(o => string.Equals((string)o["qInfo"]["qType"], type ?? (string)def["qType"], System.StringComparison.OrdinalIgnoreCase));
                            layout[property.Name.Substring(0, property.Name.Length - 3)] = new JObject { ["qItems"] = new JArray(items.Select(o => Item(o, def["qData"] as JObject))) };
                        }
                        else
                        {
                            layout[property.Name] = Evaluate(app, id, property.Value);
                        }
                        break;
                }
            }
            return layout;
        }

        /// <summary>
        /// An entry of an object list: the object's info, meta, name and definition (variables),
        /// and the data that the list's qData asks for by paths into the object's properties.
        /// </summary>
        private static JObject Item(JObject properties, JObject data)
        {
            var item = new JObject { ["qInfo"] = properties["qInfo"].DeepClone(), ["qMeta"] = properties["qMetaDef"]?.DeepClone() ?? new JObject() };
            foreach (var name in new[] { "qName", "qDefinition" }.Where(n => properties[n] != null)) item[name] = properties[name].DeepClone();
            if (data != null) item["qData"] = Data(properties, data);
            return item;
        }

        private static JToken Data(JObject properties, JToken data)
        {
            if (data is JObject obj) return new JObject(obj.Properties().Select(p => new JProperty(p.Name, Data(properties, p.Value))));
            var path = data.Type == JTokenType.String ? (string)data : null;
            if (path == null || !path.StartsWith("/")) return data.DeepClone();
            return At(properties, path)?.DeepClone() ?? JValue.CreateNull();
        }

        /// <summary>
        /// The member at a path such as "/fields/0/qHyperCubeDef"; null when there is none.
        /// </summary>
        public static JToken At(JToken root, string path)
        {
            return (path ?? string.Empty).Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Aggregate(root, (token, part) => token is JArray array ? (int.TryParse(part, out var i) && i < array.Count ? array[i] : null) : token?[part]);
        }

        /// <summary>
        /// An expression's value: "=" then a number or a quoted text gives that value; any other
        /// text is taken as it is.
        /// </summary>
        private static JToken Expression(string expression)
        {
            if (expression == null || !expression.StartsWith("=")) return expression ?? string.Empty;
            var text = expression.Substring(1).Trim();
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)) return number;
            return text.Length > 1 && text[0] == '\'' && text[text.Length - 1] == '\'' ? text.Substring(1, text.Length - 2) : text;
        }
    }
}
