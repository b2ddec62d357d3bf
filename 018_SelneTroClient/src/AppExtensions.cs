using System.Collections.Generic;
using System.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using SelneTro.Client.Snapshot;
using SelneTro.Client.Storytelling;

namespace SelneTro.Client
{
    /// <summary>
    /// The app's object lists and its fields as typed session objects. Each call creates a new
    /// session object; the engine keeps its layout up to date with the app.
    /// </summary>
    public static class AppExtensions
    {
        /// <summary>
        /// Bookmarks and snapshots are both fetched as bookmarks, as the class named here.
        /// </summary>
        public static IBookmark GetBookmark(this IApp source, string id) => source.GetBookmark<Bookmark>(id);

        public static ISnapshot GetSnapshot(this IApp source, string id) => source.GetBookmark<Snapshot.Snapshot>(id);

        public static ISheet GetSheet(this IApp source, string id) => source.GetObject<Sheet>(id);

        public static IStory GetStory(this IApp source, string id) => source.GetObject<Storytelling.Story>(id);

        /// <summary>
        /// Each list below is a new session object with a fixed type and a null id.
        /// </summary>
        public static SheetList GetSheetList(this IApp source)
        {
            return source.CreateSessionObject<SheetList>(new SheetListProperties(), "SheetList");
        }

        /// <summary>
        /// The app's sheets, in the order of the sheet list.
        /// </summary>
        public static IEnumerable<Sheet> GetSheets(this IApp source)
        {
            // ToList reads the layout once and fetches every sheet now, one round trip each. An
            // object that is not a Sheet makes the cast throw.
            return source.GetSheetList().Layout.AppObjectList.Items.Select(item => (Sheet)source.GetGenericObject(item.Info.Id)).ToList();
        }

        public static BookmarkList GetBookmarkList(this IApp source)
        {
            return source.CreateSessionObject<BookmarkList>(new BookmarkListProperties(), "BookmarkList");
        }

        public static FieldList GetFieldList(this IApp source)
        {
            // The list definition is given so the layout carries the field list that GetAppFields
            // reads.
            return source.CreateSessionObject<FieldList>(new FieldListProperties { FieldListDef = new FieldListDef() }, "FieldList");
        }

        /// <summary>
        /// One <see cref="AppField"/> for each field of the field list.
        /// </summary>
        public static IEnumerable<IAppField> GetAppFields(this IApp source)
        {
            // One new session object per field, all created here by ToList.
            return source.GetFieldList().Layout.FieldList.Items.Select(field => source.GetAppField(field.Name)).ToList();
        }

        /// <summary>
        /// A list object over one field, fetching pageHeight values with its layout.
        /// </summary>
        public static IAppField GetAppField(this IApp source, string fieldName, bool showAlternatives = false, int pageHeight = 20, string stateName = null)
        {
            var properties = new AppFieldProperties
            {
                ListObjectDef = new ListObjectDef
                {
                    StateName = stateName,
                    Def = new NxInlineDimensionDef { FieldDefs = new[] { fieldName } },
                    ShowAlternatives = showAlternatives,
                    InitialDataFetch = new[] { new NxPage { Height = pageHeight, Width = 1 } }
                }
            };
            // The field name becomes the object's id, so two calls for one field ask for the same
            // id.
            return source.CreateSessionObject<AppField>(properties, "AppField", fieldName);
        }

        public static DimensionList GetDimensionList(this IApp source)
        {
            return source.CreateSessionObject<DimensionList>(new DimensionListProperties(), "DimensionList");
        }

        public static MeasureList GetMeasureList(this IApp source)
        {
            return source.CreateSessionObject<MeasureList>(new MeasureListProperties(), "MeasureList");
        }

        public static VariableList GetVariableList(this IApp source)
        {
            return source.CreateSessionObject<VariableList>(new VariableListProperties(), "VariableList");
        }

        public static UndoInfo GetUndoInfo(this IApp source)
        {
            return source.CreateSessionObject<UndoInfo>(new UndoInfoProperties { UndoInfoDef = new UndoInfoDef() }, "UndoInfo");
        }

        public static ICurrentSelection GetCurrentSelection(this IApp source)
        {
            return source.CreateSessionObject<CurrentSelection>(new CurrentSelectionProperties { SelectionObjectDef = new SelectionObjectDef() }, "CurrentSelection");
        }

        private static T CreateSessionObject<T>(this IApp source, GenericObjectProperties properties, string type, string id = null) where T : GenericObject
        {
            // Any Info already on the properties is replaced with this id and type.
            properties.Info = new NxInfo { Id = id, Type = type };
            // Waits for the async call, under the session's cancellation token.
            return (T)GarvovexConnection.AwaitResponse(source.CreateGenericSessionObjectAsync(properties), "CreateSessionObject", source.Session.CancellationToken);
        }
    }
}
