/*
 * Converts a loaded QlikView document's property tree into a folder of indented JSON files. The
 * static Write(QvwFile, root) recreates a raw-qlikview-props folder and fills it with app.json,
 * variables.json, one file per sheet under sheets and one file per object under objects. Each file
 * is produced by a private JsonWriter instance, and the recursive Write picks the output for each
 * node by its QdlData subtype. The instance keeps a stack of open containers and a pending-newline
 * flag. Callers must open a container before calling Member, call Member before each value, and
 * pair every Begin with an End.
 */
using Garvovex.Qdl;
using Garvovex.QvwLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Garvovex.QvExport
{
    class JsonWriter : IDisposable
    {
        /// <summary>
        /// Variable names that are flagged true in the WellKnown field of variables.json;
        /// IsWellKnown also matches any name starting with FLOPPY or CD.
        /// </summary>
        static List<string> WellKnowns = new List<string> {
            "QvPath",
            "QvRoot",
            "QvWorkPath",
            "QvWorkRoot",
            "WinPath",
            "WinRoot",
            "ErrorMode",
            "StripComments",
            "ScriptErrorCount",
            "ScriptError",
            "ThousandSep",
            "DecimalSep",
            "MoneyThousandSep",
            "MoneyDecimalSep",
            "MoneyFormat",
            "TimeFormat",
            "DateFormat",
            "TimestampFormat",
            "MonthNames",
            "DayNames",
            "ScriptErrorDetails",
            "ScriptErrorList",
            "OpenUrlTimeout",
            "HidePrefix",
            "FirstWeekDay",
            "BrokenWeeks",
            "ReferenceDay",
            "FirstMonthOfYear",
            "CollationLocale",
            "LongMonthNames",
            "LongDayNames",
        };


        /// <summary>
        /// Path of the JSON file being written; image blobs found while writing are saved in this
        /// path's directory.
        /// </summary>
        private string Filename { get; set; }

        /// <summary>
        /// Writes to standard output, not standard error, in the form "INFO ObjectPool: Changed id
        /// ...".
        /// </summary>
        static void Log(LogLevel level, string scope, string message)
        {
            Console.Out.WriteLine("{0} {1}: {2}", level.ToString(), scope, message);
        }

        /// <summary>
        /// Writes the whole property tree to one file in folder named after the document without
        /// its extension, so "Sales.qvw" becomes folder/Sales with no .json suffix.
        /// </summary>
        internal static void Write(string folder, QvwFile doc)
        {
            using (var writer = new JsonWriter(Path.Combine(folder, Path.GetFileNameWithoutExtension(doc.FileName))))
            {
                writer.Write(doc.AllProperties, "allproperties");
            }
        }

        /// <summary>
        /// Lower-case substrings tested against the last segment of a blob's scope by
        /// ScopeIndicatesImage; only matching non-empty blobs are saved to disk.
        /// </summary>
        static List<string> imagepropertynames = new List<string>() { "bmp", "image", "pic", "imageblob", "img" };
        static bool IsWellKnown(string name)
        {
            return name.StartsWith("FLOPPY") || name.StartsWith("CD") || JsonWriter.WellKnowns.Contains(name);
        }


        /// <summary>
        /// Deletes projDir before writing, so sheets and objects left over from an earlier export
        /// don't survive. Then it writes the whole tree, then the variables, then one file per
        /// sheet, then the object files.
        /// </summary>
        internal static void Write(QvwFile doc, String root)
        {
            var projDir = Path.Combine(root, "raw-qlikview-props");
            if (Directory.Exists(projDir))
            {
                Directory.Delete(projDir, true);
            }
            Directory.CreateDirectory(projDir);

            using (var writer = new JsonWriter(Path.Combine(projDir, "app.json")))
            {
                writer.Write(doc.AllProperties, "allproperties");
            }

            // Looks up properties by variable name; Dictionary.Add in MakeVariableDictionary
            // throws if two entries share a Name.
            var varmap = MakeVariableDictionary(doc.AllProperties["VariableProperties"]);
            using (var writer = new JsonWriter(Path.Combine(projDir, "variables.json")))
            {
                // variables.json is a top-level array with one object per variable holding the
                // WellKnown, Expression and Properties members.
                writer.BeginArray();
                foreach (var var in doc.Variables)
                {
                    QdlData properties;
                    // TryGetValue leaves properties null when no entry matches the name, which the
                    // check below uses.
                    varmap.TryGetValue(var.Name, out properties);
                    if (properties == null)
                    {
                        // Only if document failed to read variable properties, somehow?
                        // Can't think of any reason it shouldn't work,
                        // but just skip any variables without properties..
                        continue;
                    }
                    writer.Member().BeginObject();
                    // WriteRaw keeps the boolean an unquoted JSON literal.
                    writer.Member("WellKnown").WriteRaw(IsWellKnown(var.Name) ? "true" : "false");
                    writer.Member("Expression").WriteString(var.Expression);
                    // The scope starts as "<name>.variable" and grows with each nested member
                    // name, which ScopeIndicatesImage later inspects for blobs.
                    writer.Member("Properties").Write(properties, var.Name + ".variable");
                    writer.End();
                }
                writer.End();
            }

            var sheetFolder = Path.Combine(projDir, "sheets");
            Directory.CreateDirectory(sheetFolder);
            var layout = doc.AllProperties["LayoutProperties"];
            for (int i = 0; i < layout.Count; i++)
            {
                var item = layout[i];
                var props = item["SheetProperties"];
                // Turns the sheet id into a file name, so "Document\SH01" becomes "SH01" and the
                // file sheets/SH01.sheet.json.
                var sheetId = Clean((string)props["SheetId"]);

                // When the sheet has no ChildObjects, the whole layout item is passed along, so
                // Write adds a ChildObjects array built from the item's Legacy*Properties pools.
                var isHidden = (props["ChildObjects"] == null);
                using (var writer = new JsonWriter(Path.Combine(sheetFolder, sheetId + ".sheet.json")))
                {
                    writer.Write(props, sheetId + ".sheet",  isHidden ? item : null);
                }
            }

            var objectsFolder = Path.Combine(projDir, "objects");
            Directory.CreateDirectory(objectsFolder);
            // When this pool is present, each of its members is a pool of objects; otherwise
            // objects are gathered from the layout items instead.
            var objectPool = doc.AllProperties["DocInternals"]["ObjectPool"];
            if (objectPool != null)
            {
                foreach (var pool in objectPool.Members)
                {
                    WritePool(objectsFolder, pool.Value);
                }
            }
            else
            {
                // in QV 12, there is no object pool, and we have to access the properties straight from the Layout.
                WritePools(layout, objectsFolder);
            }
        }

        /// <summary>
        /// Keeps only the segment after the first backslash, so "A\B\C" gives "B". It then replaces
        /// every character that Path rejects in file names with '-'.
        /// </summary>
        static string Clean(string id)
        {
            if (id.Contains("\\"))
                id = id.Split('\\')[1];
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                id = id.Replace(c, '-');
            }
            return id;
        }

        /// <summary>
        /// Keys each entry by its Name member for the variable loop above; a repeated name makes
        /// Add throw ArgumentException.
        /// </summary>
        static Dictionary<string, QdlData> MakeVariableDictionary(QdlData list)
        {
            var dict = new Dictionary<string, QdlData>();
            foreach (var item in list.Members)
            {
                var name = (string)item.Value["Name"];
                dict.Add(name, item.Value);
            }
            return dict;
        }


        /// <summary>
        /// For each layout item, treats every member whose name starts with Legacy and ends with
        /// Properties as an object pool.
        /// </summary>
        static void WritePools(QdlData layout, string objectsFolder)
        {
            for (int i = 0; i < layout.Count; i++)
            {
                var item = layout[i];
                foreach (var subitem in item.Members)
                {
                    if (!subitem.Name.StartsWith("Legacy") || !subitem.Name.EndsWith("Properties"))
                        continue;
                    WritePool(objectsFolder, subitem.Value);
                }
            }
        }


        /// <summary>
        /// Derives the file type from the pool's type name, so "LegacyChartProperties" becomes
        /// "chart". Each object is then written to "&lt;id&gt;.chart.json".
        /// </summary>
        static void WritePool(string objectsFolder, QdlData pool)
        {
            var type = pool.Type.Name;
            type = type.Replace("Legacy", "");
            type = type.Replace("Properties", "");
            type = type.ToLower();
            foreach (var charttp in pool.Members)
            {
                // The object id comes from the frame, which GetFrame looks for in one of three
                // places.
                var frame = GetFrame(charttp.Value);
                var _id = (string)frame["ObjectId"];
                foreach (var c in Path.GetInvalidFileNameChars())
                {
                    _id = _id.Replace(c, '-');
                }
                // Logs only when sanitizing actually changed the id, so renamed files can be
                // traced back.
                if ((string)frame["ObjectId"] != _id)
                {
                    Log(LogLevel.INFO, "ObjectPool", "Changed id " + (string)frame["ObjectId"] + " to " + _id);
                }
                // File.Create truncates an existing file, so two objects with the same sanitized
                // id and type leave only the last one on disk.
                using (var writer = new JsonWriter(Path.Combine(objectsFolder, _id + "." + type + ".json")))
                {
                    writer.Write(charttp.Value, _id + "." + type);
                }
            }
        }


        /// <summary>
        /// One Frame for each open object or array; the stack depth also sets how far each new line
        /// is indented.
        /// </summary>
        Stack<Frame> stack = new Stack<Frame>();
        /// <summary>
        /// Set by NewLn and used by the next WriteRaw, so a line break is emitted only once the
        /// following token, and its indent depth, is known.
        /// </summary>
        bool newlinePending = false;

        /// <summary>
        /// File.Create replaces any existing file with the same name; the stream is released by
        /// Dispose.
        /// </summary>
        private JsonWriter(string filename)
        {
            this.Filename = filename;
            this.stream = new StreamWriter(File.Create(filename));
        }

        void BeginObject()
        {
            WriteRaw("{");
            stack.Push(new Frame() { EndToken = "}" });
        }

        /// <summary>
        /// Writes a comma before every member except the first in the current frame, then starts
        /// the key on a new indented line. With no open frame, Peek throws
        /// InvalidOperationException.
        /// </summary>
        JsonWriter Member(string name)
        {
            if (stack.Peek().First)
            {
                stack.Peek().First = false;
            }
            else
            {
                WriteRaw(",");
            }
            NewLn().WriteString(name).WriteRaw(":");
            return this;
        }

        void BeginArray()
        {
            WriteRaw("[");
            stack.Push(new Frame() { EndToken = "]" });
        }

        /// <summary>
        /// Used for array elements and nested values: it adds only the separating comma and no
        /// newline, so an element starts on the same line as the comma.
        /// </summary>
        JsonWriter Member()
        {
            if (stack.Peek().First)
            {
                stack.Peek().First = false;
            }
            else
            {
                WriteRaw(",");
            }
            return this;
        }

        /// <summary>
        /// Emits a newline only if the frame received a member, so empty containers come out as
        /// "{}" or "[]". Popping before writing puts the closing bracket one indent level to the
        /// left of the contents.
        /// </summary>
        void End()
        {
            if (!stack.Peek().First)
                NewLn();
            var token = stack.Peek().EndToken;
            stack.Pop();
            WriteRaw(token);
        }

        /// <summary>
        /// Tracks whether the container still awaits its first member (for comma placement) and
        /// which token closes it; BeginObject and BeginArray always set EndToken.
        /// </summary>
        class Frame
        {
            public bool First = true;
            public string EndToken = "{";
        }

        enum LogLevel
        {
            INFO = 0,
            WARNING = 1,
            ERROR = 2,
        }


        /// <summary>
        /// Takes the text after the last dot, lower-cased, so "x.sheet.BackgroundImage" tests
        /// "backgroundimage" and matches "image". A scope with no dot is tested whole.
        /// </summary>
        static bool ScopeIndicatesImage(string scope)
        {
            var member = scope.Substring(scope.LastIndexOf(".") + 1).ToLower();
            return imagepropertynames.Any(s => member.Contains(s));
        }


        /// <summary>
        /// Recursively emits one node; when appendChildObjects is given, a ChildObjects array
        /// holding the frame fields of its pooled objects is appended to the object.
        /// </summary>
        JsonWriter Write(QdlData data, string scope, QdlData appendChildObjects = null)
        {
            if (data is QdlDictionaryData)
            {
                BeginObject();
                foreach (var e in data.Members)
                {
                    // Obsolete things place cause compatibility issues
                    if (e.Name.Contains("OBSOLETE"))
                        continue;
                    // no idea what these are
                    if (e.Name.StartsWith("_"))
                        continue;
                    // Legacy individual chart types can also cause compatibility issues
                    if (e.Name.StartsWith("Legacy"))
                        continue;
                    // These contain no info (e.g. "Sheet0_NOT_IMPLEMENTED")
                    if (e.Name.Contains("_NOT_IMPLEMENTED"))
                        continue;

                    // not sure what these are, and haven't found any values in them, so omitted for now
                    if (e.Name.Contains("AlternateStateStates"))
                        continue;
                    // ActiveObjects is left out of the output.
                    if (e.Name == "ActiveObjects")
                        continue;
                    if (e.Name.Contains("Print") && e.Name.Contains("Settings"))
                        continue;
                    // This handled separately since this member contains no data itself
                    if (e.Name == "ObjectPool")
                        continue;
                    // handled separately since variables have to be assembled
                    if (e.Name == "VariableProperties")
                        continue;
                    // The key must be written before the value so that comma and newline placement
                    // stay correct.
                    Member(e.Name);
                    if (e.Name == "LayoutProperties")
                    {
                        // Writes only the sheet ids here, because the full sheet contents go to
                        // separate files.
                        WriteLayoutProperties(e.Value, scope + "." + e.Name);
                    }
                    else
                    {
                        Write(e.Value, scope + "." + e.Name);
                    }
                }

                // Each pooled object is reduced to five frame fields, enough to place it on the
                // sheet.
                if (appendChildObjects != null)
                {
                    Member("ChildObjects");
                    BeginArray();
                    foreach (var e in appendChildObjects.Members)
                    {
                        if (!e.Name.StartsWith("Legacy") || !e.Name.EndsWith("Properties"))
                            continue;
                        var newscope = scope + "." + e.Name;
                        foreach (var si in e.Value.Members)
                        {
                            var frame = GetFrame(si.Value);
                            Member().BeginObject();
                            Member("ObjectId").Write(frame["ObjectId"], newscope + ".ObjectId");
                            Member("Rect").Write(frame["Rect"], newscope + ".Rect");
                            Member("MinimizedRect").Write(frame["MinimizedRect"], newscope + ".MinimizedRect");
                            Member("ShowMode").Write(frame["ShowMode"], newscope + ".ShowMode");
                            Member("ZedLevel").Write(frame["ZedLevel"], newscope + ".ZedLevel");
                            End();
                        }
                    }
                    End();
                }
                End();
            }
            else if (data is QdlCollatingSequenceData)
            {
                // collations do not exist in JSON, so these are omitted
                WriteRaw("[]");
            }
            else if (data is QdlArrayData)
            {
                BeginArray();
                foreach (var e in data.Members)
                {
                    Member().Write(e.Value, scope + "." + e.Name);
                }
                End();
            }
            else if (data is QdlBlobData)
            {
                // A non-empty image blob is saved to a file named after its full scope, next to
                // the JSON file. The JSON then holds that path with backslashes doubled so it
                // stays a valid JSON string.
                if (data.Blob.Length != 0 && ScopeIndicatesImage(scope))
                {
                    var path = Path.Combine(Path.GetDirectoryName(Filename), scope);
                    Log(LogLevel.INFO, scope, string.Format("Saving blob of type '{0}' to path: {1}", data.Type.Name, path));
                    File.WriteAllBytes(path, data.Blob);
                    WriteRaw("\"" + path.Replace("\\", "\\\\") + "\"");
                }
                else
                {
                    // Any other blob is written as null; only non-empty ones are logged.
                    if (data.Blob.Length != 0)
                    {
                        Log(LogLevel.INFO, scope, "Skipping non-empty blob");
                    }
                    WriteRaw("null");
                }
            }
            else if (data is QdlBadData)
            {
                // Bad data is still emitted when it has a JSON form, and it is logged as a warning
                // in either case.
                var json = data.ToJson(false);
                if (json != null)
                {
                    WriteRaw(json);
                }
                else
                {
                    WriteRaw("null");
                }
                Log(LogLevel.WARNING, scope, "Bad data: " + (json ?? "[empty]"));
            }
            else 
            {
                // Any remaining leaf type is inserted as the raw text from ToJson, or as null when
                // there is none.
                var json = data.ToJson(false);
                if (json != null)
                {
                    WriteRaw(json);
                }
                else
                {
                    WriteRaw("null");
                }
            }
            return this;
        }


        /// <summary>
        /// Tries Frame on the item, then Layout.Frame, then GraphLayout.Frame, because object types
        /// keep their frame at different depths.
        /// </summary>
        static QdlData GetFrame(QdlData item)
        {
            var frame = item["Frame"];
            if (frame != null)
                return frame;
            frame = item["Layout"];
            if (frame != null)
                return frame["Frame"];
            return item["GraphLayout"]["Frame"];
        }

        /// <summary>
        /// Emits an array with one SheetId per layout entry, in layout order.
        /// </summary>
        void WriteLayoutProperties(QdlData layout, string scope)
        {
            BeginArray();
            for (int i = 0; i < layout.Count; i++)
            {
                var item = layout[i];
                var props = item["SheetProperties"];
                var id = props["SheetId"];
                Member().Write(id, scope);
            }
            End();
        }

        JsonWriter NewLn()
        {
            newlinePending = true;
            return this;
        }

        /// <summary>
        /// Flushes a pending line break with four spaces per open frame, so a member inside an
        /// object that sits inside an array gets eight spaces.
        /// </summary>
        JsonWriter WriteRaw(string text)
        {
            if (newlinePending)
            {
                stream.WriteLine();
                for (int i = 0; i < stack.Count; i++)
                    stream.Write("    ");
                newlinePending = false;
            }
            stream.Write(text);
            return this;
        }

        JsonWriter WriteString(string text)
        {
            return WriteRaw(QdlData.CleanString(text));
        }


        StreamWriter stream;

        /// <summary>
        /// Nulling the stream makes a second Dispose a no-op.
        /// </summary>
        public void Dispose()
        {
            if (stream == null)
                return;
            stream.Dispose();
            stream = null;
        }

      
    }
}
