/*
 * Exercises the client's app wrapper against an AppFixture app whose fields include Country, Year
 * and Sales, with Country holding Sweden, Spain and Italy in that order. Each test opens its own
 * fixture in a using block. It creates generic objects from JSON property strings and reads them
 * back through typed lists, layouts and selection objects. Selections are made by row index on a
 * field's list object, so index 1 of Country is Spain. Schema validation settings live in static
 * members of SchemaValidation, which the tests set and, where it matters, reset.
 */
using System;
using System.IO;
using System.Linq;
using Garvovex.Engine;
using SelneTro.Client.Visualizations;
using SelneTro.Client.Visualizations.MapComponents;
using Xunit;

namespace SelneTro.Client.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Shared by two tests: one Country dimension and one Sum(Sales) measure labelled Revenue,
        /// with an initial fetch of up to 10 rows by 2 columns, so the layout arrives with a data
        /// page holding both columns.
        /// </summary>
        private const string BarchartProperties = "{qInfo:{qId:'bars',qType:'barchart'},qHyperCubeDef:{qDimensions:[{qDef:{qFieldDefs:['Country']}}],qMeasures:[{qDef:{qDef:'Sum(Sales)',qLabel:'Revenue'}}],qInitialDataFetch:[{qHeight:10,qWidth:2}]}}";

        [Fact]
        public void An_opened_app_lists_its_sheets_bookmarks_fields_dimensions_measures_and_variables()
        {
            // Each object is created from JSON by its qType. The assertions then check that every
            // list call returns exactly the one object of its kind, with titles taken from
            // qMetaDef and the variable taken from qName.
            using (var fixture = new AppFixture())
            {
                fixture.Create("{qInfo:{qId:'overview',qType:'sheet'},qMetaDef:{title:'Overview'}}");
                fixture.Create("{qInfo:{qId:'b1',qType:'bookmark'},qMetaDef:{title:'Nordics'}}");
                fixture.Create("{qInfo:{qId:'d1',qType:'dimension'},qDim:{qFieldDefs:['Country']},qMetaDef:{title:'Country'}}");
                fixture.Create("{qInfo:{qId:'m1',qType:'measure'},qMeasure:{qDef:'Sum(Sales)'},qMetaDef:{title:'Revenue'}}");
                fixture.Create("{qInfo:{qId:'v1',qType:'variable'},qName:'vYear',qDefinition:'2024'}");
                var app = fixture.App;

                Assert.Equal(new[] { "Overview" }, app.GetSheetList().Layout.AppObjectList.Items.Select(i => i.Data.Title));
                Assert.Equal("overview", Assert.Single(app.GetSheets()).Id);
                Assert.Equal(new[] { "Nordics" }, app.GetBookmarkList().Layout.BookmarkList.Items.Select(i => i.Data.Title));
                // The test makes no fields: Country, Year and Sales come from the fixture's data,
                // in this order.
                Assert.Equal(new[] { "Country", "Year", "Sales" }, app.GetFieldList().Layout.FieldList.Items.Select(f => f.Name));
                Assert.Equal(new[] { "Country" }, app.GetDimensionList().Items.Select(i => i.Data.Title));
                Assert.Equal(new[] { "Revenue" }, app.GetMeasureList().Items.Select(i => i.Data.Title));
                Assert.Equal(new[] { "vYear" }, app.GetVariableList().Layout.VariableList.Items.Select(i => i.Name));
            }
        }

        [Fact]
        public void A_bar_chart_and_a_table_read_as_their_typed_properties_and_layouts()
        {
            using (var fixture = new AppFixture())
            {
                fixture.Create(BarchartProperties);
                fixture.Create("{qInfo:{qId:'rows',qType:'table'},qHyperCubeDef:{qDimensions:[{qDef:{qFieldDefs:['Year']}}],qMeasures:[{qDef:{qDef:'Count(Country)'}}]},totals:{show:true}}");

                // GetGenericObject returns a subtype chosen by the object's qType, so 'barchart'
                // and 'table' come back as Barchart and Table, and their properties and layouts
                // are typed to match.
                var bars = Assert.IsType<Barchart>(fixture.App.GetGenericObject("bars"));
                Assert.Equal("Sum(Sales)", bars.GetPropertiesAsync().Result.HyperCubeDef.Measures.Single().Def.Def);
                var cube = bars.GetLayoutAsync().Result.HyperCube;
                // The measure's qLabel becomes the FallbackTitle in the layout's measure info.
                Assert.Equal("Revenue", cube.MeasureInfo.Single().FallbackTitle);
                // Each matrix row holds the dimension cell and then the measure cell; the Spain
                // row, for example, gives 'Spain' as text and 5 as number, which makes 'Spain:5'.
                Assert.Equal(new[] { "Sweden:30", "Spain:5", "Italy:7" }, cube.DataPages.Single().Matrix.Select(r => r[0].Text + ":" + r[1].Num));

                var table = Assert.IsType<Table>(fixture.App.GetGenericObject("rows"));
                // totals is not a hypercube member, yet it carries through into the typed Table
                // properties.
                Assert.True(table.GetPropertiesAsync().Result.Totals.Show);
                Assert.Equal(new[] { "Year" }, table.GetLayoutAsync().Result.HyperCube.DimensionInfo.Select(d => d.FallbackTitle));
                // Size.cy counts the cube's rows, one per distinct Year in the data: here 2.
                Assert.Equal(2, table.GetLayoutAsync().Result.HyperCube.Size.cy);
            }
        }

        [Fact]
        public void A_selection_shows_in_the_extended_current_selection()
        {
            using (var fixture = new AppFixture())
            {
                // The app field is a generic object with a list object at /qListObjectDef; index 1
                // there picks Spain, the second of Sweden, Spain and Italy.
                var country = (GenericObject)fixture.App.GetAppField("Country");
                country.SelectListObjectValues("/qListObjectDef", new[] { 1 }, false);

                var selection = fixture.App.GetExtendedCurrentSelection();

                Assert.Equal(new[] { "Country" }, selection.FieldNames);
                // GetSelectedData pages only the selected values of the named field, so a 5-by-1
                // page, larger than needed, still returns just Spain.
                Assert.Equal(new[] { "Spain" }, selection.GetSelectedData("Country", new[] { new NxPage { Height = 5, Width = 1 } }).Single().Matrix.Select(r => r[0].Text));
                // The plain current selection agrees with the extended one.
                Assert.Equal("Spain", fixture.App.GetCurrentSelection().Layout.SelectionObject.Selections.Single().Selected);
            }
        }

        [Fact]
        public void Validating_an_app_walks_its_sheets_fields_dimensions_and_measures()
        {
            using (var fixture = new AppFixture())
            {
                var sheet = fixture.Create("{qInfo:{qId:'overview',qType:'sheet'},qMetaDef:{title:'Overview'}}");
                // The bar chart exists only as a child of the sheet, not as an object created at
                // app level.
                sheet.CreateChild<GenericObject>(Newtonsoft.Json.JsonConvert.DeserializeObject<GenericObjectProperties>(BarchartProperties));
                fixture.Create("{qInfo:{qId:'d1',qType:'dimension'},qDim:{qFieldDefs:['Country']}}");
                fixture.Create("{qInfo:{qId:'m1',qType:'measure'},qMeasure:{qDef:'Sum(Sales)',qLabel:'Revenue'}}");
                // LogWriter is static, so the validator's output goes to this writer, and the
                // checks below search its text.
                var log = new StringWriter();
                SchemaValidation.LogWriter = log;

                SchemaValidation.ValidateApp(fixture.App);

                // The expected lines name the app file, the object type and, for the measure, its
                // qLabel; the dimension line is matched without a title.
                Assert.Contains("Validating App: Sales.qvf", log.ToString());
                Assert.Contains("Validating GenericObject barchart", log.ToString());
                Assert.Contains("Validating GenericDimension", log.ToString());
                Assert.Contains("Validating GenericMeasure Revenue", log.ToString());
            }
        }

        [Fact]
        public void An_app_field_pages_its_values_by_state_and_a_selection_excludes_the_values_of_other_fields()
        {
            using (var fixture = new AppFixture())
            {
                // Once Spain is selected, Country's values split into selected (Spain) and
                // alternative (Sweden, Italy), and Year values with no Spain rows become excluded.
                var country = fixture.App.GetAppField("Country");
                ((GenericObject)country).SelectListObjectValues("/qListObjectDef", new[] { 1 }, false);
                var all = new[] { new NxPage { Height = 10, Width = 1 } };

                Assert.Equal(new[] { "Spain" }, country.GetSelected(all).Single().Matrix.Select(r => r[0].Text));
                Assert.Equal(new[] { "Sweden", "Italy" }, country.GetAlternative(all).Single().Matrix.Select(r => r[0].Text));
                // Top=1 skips the first alternative row, Sweden, so the page holds only Italy.
                Assert.Equal(new[] { "Italy" }, country.GetAlternative(new[] { new NxPage { Top = 1, Height = 5, Width = 1 } }).Single().Matrix.Select(r => r[0].Text));
                // GetAlternativeSize reports the number of alternative values without paging them:
                // 2.
                Assert.Equal(2, country.GetAlternativeSize().cy);
                Assert.Equal(new[] { "2023" }, fixture.App.GetAppField("Year").GetExcluded(all).Single().Matrix.Select(r => r[0].Text));
            }
        }

        [Fact]
        public void An_app_field_gives_the_size_and_pages_of_its_excluded_locked_values()
        {
            using (var fixture = new AppFixture())
            {
                // With nothing selected or locked, the excluded-locked state is empty: its size is
                // 0 rows, yet paging it still yields one data page, with an empty matrix.
                var country = fixture.App.GetAppField("Country");

                Assert.Equal(0, country.GetExcludedLockedSize().cy);
                Assert.Empty(country.GetExcludedLocked(new[] { new NxPage { Height = 10, Width = 1 } }).Single().Matrix);
            }
        }

        [Fact]
        public void The_extended_current_selection_is_made_anew_for_the_next_session()
        {
            // The first fixture only creates the extended current selection and is then disposed.
            // The second must build its own, and it reflects that session's Year selection.
            using (var first = new AppFixture())
            {
                first.App.GetExtendedCurrentSelection();
            }
            using (var second = new AppFixture())
            {
                var year = (GenericObject)second.App.GetAppField("Year");
                year.SelectListObjectValues("/qListObjectDef", new[] { 0 }, false);

                Assert.Equal(new[] { "Year" }, second.App.GetExtendedCurrentSelection().FieldNames);
            }
        }

        [Fact]
        public void Two_open_apps_each_get_their_own_extended_current_selection()
        {
            // Both fixtures are open at once, and each app's extended selection shows only the
            // field selected in that app.
            using (var first = new AppFixture())
            using (var second = new AppFixture())
            {
                ((GenericObject)first.App.GetAppField("Country")).SelectListObjectValues("/qListObjectDef", new[] { 1 }, false);
                ((GenericObject)second.App.GetAppField("Year")).SelectListObjectValues("/qListObjectDef", new[] { 0 }, false);

                Assert.Equal(new[] { "Country" }, first.App.GetExtendedCurrentSelection().FieldNames);
                Assert.Equal(new[] { "Year" }, second.App.GetExtendedCurrentSelection().FieldNames);
            }
        }

        [Fact]
        public void A_point_or_polygon3_layer_definition_has_its_own_layer_type()
        {
            // Each layer definition reports its LayerType straight after construction, with no
            // properties set.
            Assert.Equal(LayerType.Point, new PointLayerDef().Type);
            Assert.Equal(LayerType.Polygon3, new Polygon3LayerDef().Type);
            Assert.Equal(LayerType.Polygon, new PolygonLayer().Type);
        }

        [Fact]
        public void Schema_validation_rejects_a_layout_member_that_the_schema_does_not_allow()
        {
            using (var fixture = new AppFixture())
            {
                // A session object of type ExtensionList with an empty list definition; its first
                // layout has no items.
                var properties = new ExtensionListProperties { Info = new NxInfo { Type = "ExtensionList" }, ExtensionListDef = new Garvovex.Engine.ExtensionListDef() };
                var list = (ExtensionList)fixture.App.CreateGenericSessionObjectAsync(properties).Result;
                SchemaValidation.LogWriter = new StringWriter();
                // IsSchemaValidationActive is static and shared by every test, so the finally
                // block switches it off even when an assertion fails.
                SchemaValidation.IsSchemaValidationActive = true;
                try
                {
                    Assert.Empty(list.Items);
                    // 'custom' is an extra member that the schema does not allow; after
                    // SetProperties it appears in the layout.
                    properties.Set("custom", 1);
                    list.SetProperties(properties);

                    // GetLayout throws, the message names the offending member, and the static
                    // failure flag is set.
                    var error = Assert.ThrowsAny<Exception>(() => list.GetLayout());
                    Assert.Contains("custom", error.Message);
                    Assert.True(SchemaValidation.ValidationFailureEncountered);
                }
                finally
                {
                    SchemaValidation.IsSchemaValidationActive = false;
                }
            }
        }
    }
}
