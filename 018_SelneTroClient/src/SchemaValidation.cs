using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;

namespace SelneTro.Client
{
    /// <summary>
    /// Provides validation of responses against a JSON schema. This class should only be used for internal testing purposes.
    /// Ensures that the response from ServerSession is in accordance with the session schema, and the responses from the apps to the Doc schema.
    /// All schema validation functionality will be removed in future releases.
    /// </summary>
    [Obsolete("Schema validation functionality will be removed in future releases.")]
    public static class SchemaValidation
    {
        /// <summary>
        /// This is a plain static flag shared by every app and thread in the process. ValidateApp
        /// turns it on only for the length of its own run.
        /// </summary>
        public static bool IsSchemaValidationActive = false;
        private static TextWriter _logWriter;

        /// <summary>
        /// Continue when the response from the engine does not strictly follow the schema. Is set to false by default.
        /// This is a static property and configures validation for the next app to be opened.
        /// Thus, we can't change the bahavior of the previously opened Apps using this property
        /// </summary>
        public static bool ContinueWhenValidationFails { get; set; }

        /// <summary>
        /// Gets a value indicating whether validation has failed for any app under validation.
        /// </summary>
        public static bool ValidationFailureEncountered { get; private set; }

        /// <summary>
        /// Allows the test framework to specify where the log should be rendered to. By default the outstream is used.
        /// </summary>
        public static TextWriter LogWriter
        {
            // The stdout writer is created on first use and is not flushed automatically. That is
            // why the methods below call Flush themselves before returning or throwing.
            get { return _logWriter ?? (_logWriter = new StreamWriter(Console.OpenStandardOutput())); }
            set { _logWriter = value; }
        }

        public static void ValidateResponse(JsonSchema theSchema, Response response, string property)
        {
            if (!IsSchemaValidationActive)
            {
                return;
            }

            // The requested property is taken from the response as a raw token so it can be
            // checked against the schema.
            var propObj = response.Result<JToken>(property);
            // Objects whose "visualization" value is exactly "map" are skipped and never checked
            // against the schema.
            if (TypeToIgnore(propObj, "visualization", "map"))
            {
                return;
            }
            IList<string> messages;
            if (!propObj.IsValid(theSchema, out messages))
            {
                // Messages containing "but got String." are dropped, so a value that arrives as a
                // string where the schema expects another type is tolerated. If every message is
                // dropped, the response counts as valid.
                messages = messages.Where(str => !str.Contains("but got String.")).ToList();
                if (!messages.Any())
                {
                    return;
                }
                // The flag is set before any throw, so it stays true even when the exception is
                // caught higher up.
                ValidationFailureEncountered = true;
                WriteSchemaInfo(theSchema, propObj, messages);
                // The log is flushed before the exception, so the details are already written when
                // the throw unwinds the test.
                LogWriter.Flush();
                if (!ContinueWhenValidationFails)
                {
                    throw new Exception(string.Join(Environment.NewLine, messages));
                }
            }
        }

        private static bool TypeToIgnore(JToken formatToken, string nodeKey, string typeToIgnore)
        {
            // The token is reparsed as a JSON object, so the property must be an object for
            // SelectToken to be used on it.
            var visualizationToken = JObject.Parse(formatToken.ToString());
            if ((visualizationToken).SelectToken(nodeKey) != null
                && visualizationToken.SelectToken(nodeKey).ToString().Equals(typeToIgnore))
            {
                LogWriter.WriteLine(">==== Ignored the node {0} and the type {1}", nodeKey, typeToIgnore);
                return true;
            }
            return false;
        }

        static void WriteSchemaInfo(JsonSchema theSchema, JToken propObj, IEnumerable<string> messages)
        {
            // Locking the writer instance keeps the lines of one report together when several
            // threads fail at once.
            lock (LogWriter)
            {
                LogWriter.WriteLine(propObj.ToString());
                foreach (var message in messages)
                {
                    LogWriter.WriteLine(message);
                }
                LogWriter.WriteLine("========>");
                LogWriter.WriteLine(theSchema.ToString());
                LogWriter.WriteLine("Schema ID: " + theSchema.Id);
                LogWriter.WriteLine("*****************");
            }
        }

        /// <summary>
        /// ToList runs the whole query first, so with a Select source every lookup is done before
        /// the first element is traversed.
        /// </summary>
        static void ForEach<T>(this IEnumerable<T> ls, Action<T> a)
        {
            ls.ToList().ForEach(a);
        }

        public static void ValidateApp(IApp app)
        {
            // The previous setting is saved and restored in finally, so an exception thrown during
            // traversal does not leave validation switched on.
            var wasValidationActive = IsSchemaValidationActive;
            IsSchemaValidationActive = true;
            try
            {
                LogWriter.WriteLine("Validating App: " + app.GetAppLayout().Title);

                // Each Get call below is made only for the response it produces, which
                // ValidateResponse then checks against the schema. The returned values are not
                // otherwise used.
                Traverse(app.GetSheetList());
                app.GetSheets().ForEach(Traverse);
                Traverse(app.GetFieldList());
                app.GetAppFields().ForEach(Traverse);
                var dimensions = app.GetDimensionList();
                Traverse(dimensions);
                // Each dimension in the list is fetched by its id so that its own properties and
                // layout responses are validated as well.
                dimensions.Items.Select(container => app.GetDimension(container.Info.Id)).ForEach(Traverse);
                var measures = app.GetMeasureList();
                Traverse(measures);
                measures.Items.Select(container => app.GetMeasure(container.Info.Id)).ForEach(Traverse);
                Traverse(app.GetUndoInfo());
                Traverse(app.GetCurrentSelection());
            }
            finally
            {
                LogWriter.Flush();
                IsSchemaValidationActive = wasValidationActive;
            }
        }

        private static void Traverse(IGenericDimension dimension)
        {
            LogWriter.WriteLine("Validating " + dimension.Type);
            dimension.GetProperties();
            dimension.GetLayout();
        }

        private static void Traverse(IGenericMeasure measure)
        {
            LogWriter.WriteLine("Validating " + measure.Type + " " + measure.Measure.Label);
            measure.GetProperties();
            measure.GetLayout();
        }

        private static void Traverse(IGenericBookmark bookmark)
        {
            LogWriter.WriteLine("Validating " + bookmark.Type + " " + bookmark.Info.Type);
            bookmark.GetProperties();
            bookmark.GetLayout();
        }

        private static void Traverse(IGenericObject obj)
        {
            LogWriter.WriteLine("Validating " + obj.Type + " " + obj.Info.Type);

            // Properties and layout are read inside the ConsideredDirty scope, which ends when the
            // using block disposes it.
            using (obj.ConsideredDirty)
            {
                obj.GetProperties();
                obj.GetLayout();
            }

            // Child objects are validated depth-first through this same method, so the whole
            // object tree under a sheet is covered.
            obj.GetChildInfos().Select(info => info.AsObject()).ForEach(Traverse);
        }
    }
}
