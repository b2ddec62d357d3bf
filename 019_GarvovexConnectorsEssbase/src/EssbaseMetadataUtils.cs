/*
 * Serves metadata for an Essbase connector in two ways: fixed sample hierarchies and field lists,
 * and live catalog, cube, dimension, member and measure lists read through an XMLA service. Each
 * live method builds a new service from the connection properties and passes the "dataSource"
 * property value to every query. Member queries return flat lists, which are turned into
 * MemberInfo trees: GetMembers fetches one level, GetMembersBulk grafts levels onto a growing
 * tree, and GetDimensionsTree rebuilds every dimension at once from Essbase's reversed ordering.
 * The sample methods read an embedded XML resource or return hard-coded States/Countries data.
 */
namespace Garvovex.Connectors.Essbase
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using Garvovex.Connectors.Essbase.DataContracts;
    using Garvovex.Connectors.SDK.Common.DataContracts;
    using Garvovex.Connectors.SDK.Common.Metadata;

    public class EssbaseMetadataUtils
    {
        public static IEnumerable<string> GetDatabases(IConnectionProperties connectionProperties)
        {
            var result = new List<string>();

            var xmlaService = CreateService(connectionProperties);

            // Copies the catalog names for the configured data source into a materialized list.
            result.AddRange(xmlaService.GetCatalogs(connectionProperties.GetConnectionProperty("dataSource").Value).Select(x => x.CatalogName));

            return result;
        }

        public static IEnumerable<string> GetOwners(IConnectionProperties connectionProperties, string databaseName)
        {
            var xmlaService = CreateService(connectionProperties);

            // Unlike GetDatabases, the cube names come back as a deferred Select projection over
            // the returned cubes rather than as a list.
            return xmlaService.GetCubes(connectionProperties.GetConnectionProperty("dataSource").Value, databaseName).Select(x => x.CubeName);
        }

        public static IEnumerable<TableInfo> GetTables(string connectionString, string connectionType, string databaseName, string ownerName)
        {
            var result = new List<TableInfo>();
            // Returns a single fixed "Table1" entry whatever the arguments, matching the fallback
            // field set in GetFields.
            result.Add(new TableInfo("Table1", null));
            return result;
        }

        public static List<HierarchicalTableInfo> GetHierarchyFromTestData(string key)
        {
            var result = new List<HierarchicalTableInfo>();
            var xmlDoc = new XmlDocument();
            // The embedded resource is parsed in full before LoadNode walks it, and the stream is
            // closed only after the walk.
            var xmlStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Garvovex.Connectors.Essbase.northwind.xml");
            xmlDoc.Load(xmlStream);
            LoadNode(xmlDoc, key, result);
            xmlStream.Close();
            return result;
        }

        /// <summary>
        /// Flattens the sample XML into result by recursion: every node that has children also
        /// triggers a LoadNode call keyed by each child's name, so descendants are appended to
        /// result before the node that lists them.
        /// </summary>
        private static void LoadNode(XmlDocument xmlDoc, string key, List<HierarchicalTableInfo> result)
        {
            var fieldInfos = new List<FieldInfo>();
            // Every node built here shares this one field list, whatever its depth.
            fieldInfos.Add(new FieldInfo("City Name", string.Empty, null, "CitaName"));
            fieldInfos.Add(new FieldInfo("County", string.Empty, null, "Countie"));
            fieldInfos.Add(new FieldInfo("Population", string.Empty, null, "Pops"));
            if (string.IsNullOrEmpty(key))
            {
                var path = "northwind";

                // Get the root XmlNode
                var rootXmlNode = xmlDoc.SelectSingleNode(path);
                var states = new List<HierarchicalTableInfo>();
                // A single empty child list shared by every state node, so state nodes carry no
                // children of their own here; their contents are loaded through the recursive call
                // instead.
                var nextNode = new List<HierarchicalTableInfo>();
                foreach (XmlNode subnodeStates in rootXmlNode.ChildNodes)
                {
                    var stateNode = new HierarchicalTableInfo(subnodeStates.Name, null, fieldInfos, nextNode);
                    LoadNode(xmlDoc, subnodeStates.Name, result);
                    states.Add(stateNode);
                }
                // The root node is added last, after the recursive calls have already appended the
                // rows for each state.
                var rootNode = new HierarchicalTableInfo(rootXmlNode.Name, null, new List<FieldInfo>(), states);
                result.Add(rootNode);
                return;
            }
            else 
            {
                // The descendant XPath matches the key's element name anywhere under the document
                // element, and SelectSingleNode keeps only the first match, so repeated element
                // names resolve to their first occurrence.
                var xpath = "//" + key;
                var node = xmlDoc.DocumentElement.SelectSingleNode(xpath);
                var addedKeys = new List<string>();
                var nextNode = new List<HierarchicalTableInfo>();
                foreach (XmlNode item in node.ChildNodes)
                {

                    // Names are recorded only when a node is actually added, so repeated child
                    // elements with the same name yield one entry.
                    if (addedKeys.Contains(item.Name))
                        continue;
                    var child = new List<HierarchicalTableInfo>();
                    foreach (XmlNode subnode in item.ChildNodes)
                    {
                        var cityNode = new HierarchicalTableInfo(subnode.Name, null, fieldInfos, nextNode);
                        LoadNode(xmlDoc, subnode.Name, result);
                        child.Add(cityNode);
                    }
                    var countryNode = new HierarchicalTableInfo(item.Name, null, fieldInfos, child);
                    // Whitespace or text between elements appears as a child named "#text", and
                    // these are left out of the result.
                    if (!string.IsNullOrEmpty(item.Name) && item.Name != "#text")
                    { 
                        result.Add(countryNode);
                        addedKeys.Add(item.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a hard-coded two-branch sample hierarchy. An empty key gives one "RootNode"
        /// holding "States" and "Countries", "States" or "Countries" gives their three children,
        /// and any other key gives an empty list. completeHierarchyLoad is set to false on every
        /// path.
        /// </summary>
        public static IEnumerable<HierarchicalTableInfo> GetTableHierarchy(string connectionString, string connectionType, string key, out bool completeHierarchyLoad)
        {
            completeHierarchyLoad = false;
            var result = new List<HierarchicalTableInfo>();
            if (string.IsNullOrEmpty(key))
            {
                var States = new List<HierarchicalTableInfo>();
                var countries = new List<HierarchicalTableInfo>();
                var stateNodes = new List<HierarchicalTableInfo>();
                var fieldInfos = new List<FieldInfo>();
                fieldInfos.Add(new FieldInfo("City Name", string.Empty, null, "CitaName"));
                fieldInfos.Add(new FieldInfo("County", string.Empty, null, "Countie"));
                fieldInfos.Add(new FieldInfo("Population", string.Empty, null, "Pops"));
                // All three state nodes share the same field list and the same empty child list.
                stateNodes.Add(new HierarchicalTableInfo("Massachusetts", null, fieldInfos, countries));
                stateNodes.Add(new HierarchicalTableInfo("Maine", null, fieldInfos, countries));
                stateNodes.Add(new HierarchicalTableInfo("New Hampshire", null, fieldInfos, countries));
                States.Add(new HierarchicalTableInfo("States", null, fieldInfos, stateNodes));

                var countryNodes = new List<HierarchicalTableInfo>();
                var countryFieldInfos = new List<FieldInfo>();
                // Country nodes get an empty field list, unlike the state nodes, which carry three
                // fields.
                countryNodes.Add(new HierarchicalTableInfo("USA", null, countryFieldInfos, countries));
                countryNodes.Add(new HierarchicalTableInfo("Canada", null, countryFieldInfos, countries));
                countryNodes.Add(new HierarchicalTableInfo("Mexico", null, countryFieldInfos, countries));
                States.Add(new HierarchicalTableInfo("Countries", null, countryFieldInfos, countryNodes));

                var tempTables = new HierarchicalTableInfo("RootNode", null, new List<FieldInfo>(), States);
                result.Add(tempTables);
            }
            else if (key == "States")
            {
                var fieldInfos = new List<FieldInfo>();
                var countries = new List<HierarchicalTableInfo>();
                result.Add(new HierarchicalTableInfo("Massachusetts", null, fieldInfos, countries));
                result.Add(new HierarchicalTableInfo("Maine", null, fieldInfos, countries));
                result.Add(new HierarchicalTableInfo("New Hampshire", null, fieldInfos, countries));
            } 
            else if (key == "Countries")
            {
                var fieldInfos = new List<FieldInfo>();
                var countries = new List<HierarchicalTableInfo>();
                result.Add(new HierarchicalTableInfo("USA", null, fieldInfos, countries));
                result.Add(new HierarchicalTableInfo("Canada", null, fieldInfos, countries));
                result.Add(new HierarchicalTableInfo("Mexico", null, fieldInfos, countries));
            }
            return result;
        }

        /// <summary>
        /// Chooses a field set by exact, case-sensitive table name. The States group and its three
        /// states give three fields, the Countries group and its three countries give four, and any
        /// other name, including null, gives seven fields tagged "Table1", each with its own type
        /// string.
        /// </summary>
        public static IEnumerable<FieldInfo> GetFields(string connectionString, string connectionType, string databaseName, string ownerName, string tableName)
        {
            IList<FieldInfo> fields = new List<FieldInfo>();
            if (tableName == "States" || tableName == "Massachusetts" || tableName == "Maine" || tableName == "New Hampshire")
            {
                fields.Add(new FieldInfo("City Name", string.Empty, null, "CitaName"));
                fields.Add(new FieldInfo("County", string.Empty, null, "Countie"));
                fields.Add(new FieldInfo("Population", string.Empty, null, "Pops"));
            }
            else if (tableName == "Countries" || tableName == "USA" || tableName == "Canada" || tableName == "Mexico")
            {
                fields.Add(new FieldInfo("Country Name", string.Empty, null, null));
                fields.Add(new FieldInfo("Continent", string.Empty, null, null));
                fields.Add(new FieldInfo("Country Population", string.Empty, null, null));
                fields.Add(new FieldInfo("GDP", string.Empty, null, null));
            }
            else
            {
                fields.Add(new FieldInfo("MyString", "Table1", "string", null));
                fields.Add(new FieldInfo("MyMultByteString", "Table1", "string", null));
                fields.Add(new FieldInfo("MyInt", "Table1", "int", null));
                fields.Add(new FieldInfo("MyDate", "Table1", "date", null));
                fields.Add(new FieldInfo("MyTime", "Table1", "time", null));
                fields.Add(new FieldInfo("MyTimestamp", "Table1", "timestamp", null));
                fields.Add(new FieldInfo("MyInterval", "Table1", "interval", null));
            }

            return fields;
        }

        private static void AddItem(IList<string> result, NameValuePair entry)
        {
            result.Add(entry.Name);
        }

        /// <summary>
        /// Runs the delegate on a new empty object and reports success as a boolean. Any exception
        /// is caught and its Message is returned through message, so callers must check the return
        /// value rather than expect a throw.
        /// </summary>
        private static bool GetMetadata(string connectionString, Action<object> metadataActionDelegate, out string message)
        {
            var metadata = new object();
            var success  = false;
            message = string.Empty;
            try
            {
                metadataActionDelegate(metadata);
                success = true;
            }
            catch (Exception exception)
            {
                message = exception.Message;
            }

            return success;
        }

        #region Essbase XMLA - newly added methods

        public static List<XMLA.Core.ResponseModel.Dimension> GetDimensions(IConnectionProperties properties, string app, string db)
        {
            var xmlaService = CreateService(properties);
            var dataSource = properties.GetConnectionProperty("dataSource").Value;
            // The service call takes the database before the application, which is the reverse of
            // this method's own parameter order.
            return xmlaService.GetDimensions(dataSource, db, app);
        }

        /// <summary>
        /// Pass -1 as parentLevel to get the first level without filtering by parent member
        /// </summary>
        public static MembersList GetMembers(IConnectionProperties properties, string app, string db, string dimensionUniqueName, int parentLevel, string parentMemeberUniqueName)
        {
            var xmlaService = CreateService(properties);
            string dataSource = properties.GetConnectionProperty("dataSource").Value;
            // The requested level is one below the parent, for example parentLevel 2 asks for
            // level "3" and parentLevel -1 asks for level "0".
            var levelNumber = (1 + parentLevel).ToString(CultureInfo.InvariantCulture);
            // When parentLevel is -1 the parent filter is bypassed, so every member at level 0 of
            // the dimension is kept whatever parentMemeberUniqueName holds.
            var members = xmlaService.GetMembers(dataSource, db, app, dimensionUniqueName, levelNumber).Where(m => m.ParentUniqueName == parentMemeberUniqueName || parentLevel == -1);
            // Maps each dimension's unique name to its deepest level number across all levels
            // returned for the cube.
            var levels = xmlaService.GetLevels(dataSource, db, app, null).GroupBy(l => l.DimensionUniqueName).ToDictionary(g => g.Key, g => g.Max(level => level.LevelNumber));
            var result = new MembersList(new List<MemberInfo>());
            foreach (var member in members)
            {
                var memberInfo = new MemberInfo(member.MemberUniqueName, member.MemberAlias)
                {
                    DimensionName = member.DimensionUniqueName,
                    IsDimension = member.LevelNumber == 0,
                    Level = member.LevelNumber,
                    MaxDeep = levels[member.DimensionUniqueName] - member.LevelNumber,
                };
                result.Items.Add(memberInfo);
            }
            return result;
        }

        public static MembersList GetMembersBulk(IConnectionProperties properties, string app, string db, List<string[]> paths)
        {
            var xmlaService = CreateService(properties);
            string dataSource = properties.GetConnectionProperty("dataSource").Value;

            // Sorting by length puts shorter paths first, so the nodes added for a parent path
            // already exist when a longer path descends through them.
            paths.Sort((p1, p2) => p1.Length.CompareTo(p2.Length));
            var result = new MembersList(new List<MemberInfo>());
            foreach (var path in paths)
            {
                // The first path element names the dimension, and the last element after it names
                // the parent member. A one-element path leaves the parent null, which turns the
                // parent filter off.
                var dimensionUName = path.FirstOrDefault();
                var parentMemberUName = path.Skip(1).LastOrDefault();
                // The level fetched equals the path length, for example ["Dim", "A", "B"] asks for
                // level "3" children of "B".
                var levelNumber = path.Length.ToString(CultureInfo.InvariantCulture);
                var members = xmlaService.GetMembers(dataSource, db, app, dimensionUName, levelNumber).Where(m => m.ParentUniqueName == parentMemberUName || parentMemberUName == null);
                var levels = xmlaService.GetLevels(dataSource, db, app, null).GroupBy(l => l.DimensionUniqueName).ToDictionary(g => g.Key, g => g.Max(level => level.LevelNumber));
                var resultLevel = result.Items;
                foreach (var pathPart in path)
                {
                    // Descends the tree built so far by Name, one element per step. First throws
                    // if any element has no matching node at its depth.
                    resultLevel = resultLevel.First(m => m.Name == pathPart).Nodes;
                }
                foreach (var member in members)
                {
                    var memberInfo = new MemberInfo(member.MemberUniqueName, member.MemberAlias)
                    {
                        DimensionName = member.DimensionUniqueName,
                        IsDimension = member.LevelNumber == 0,
                        Level = member.LevelNumber,
                        MaxDeep = levels[member.DimensionUniqueName] - member.LevelNumber,
                    };
                    resultLevel.Add(memberInfo);
                }
            }
            return result;
        }

        public static MembersList GetDimensionsTree(IConnectionProperties properties, string app, string db)
        {
            var xmlaService = CreateService(properties);
            var dataSource = properties.GetConnectionProperty("dataSource").Value;
            // Requests members with null dimension and level, then rebuilds the nested trees from
            // the flat list.
            return new MembersList(BuildTrees(xmlaService.GetMembers(dataSource, db, app, null, null)));
        }

        public static List<XMLA.Core.ResponseModel.Measure> GetMeasures(IConnectionProperties properties, string app, string db)
        {
            var xmlaService = CreateService(properties);
            var dataSource = properties.GetConnectionProperty("dataSource").Value;
            return xmlaService.GetMeasures(dataSource, db, app);
        }

        private static XMLA.Core.XMLAService.XMLAService CreateService(IConnectionProperties connectionProperties)
        {
            // Each of the five connection values is trimmed before use, so stray spaces in stored
            // properties don't reach the service.
            var service = new XMLA.Core.XMLAService.XMLAService(
                connectionProperties.GetConnectionProperty("xmlaServerAddress").Value.Trim(),
                connectionProperties.GetConnectionProperty("xmlaServerPort").Value.Trim(),
                connectionProperties.GetConnectionProperty("essbaseUser").Value.Trim(),
                connectionProperties.GetConnectionProperty("essbasePassword").Value.Trim(),
                connectionProperties.GetConnectionProperty("ssl").Value.Trim());
            return service;
        }

        /// <summary>
        /// The list is reversed in place, so the caller's list is modified. After the reversal each
        /// member is followed directly by its descendants in depth-first order. An empty list ends
        /// the loop at once, because Current is null when MoveNext finds nothing.
        /// </summary>
        private static List<MemberInfo> BuildTrees(List<XMLA.Core.ResponseModel.Member> list)
        {
            var items = new List<MemberInfo>();
            // first dimensions, then levels, as Essbase sends it
            list.Reverse();
            var enumerator = list.GetEnumerator();
            enumerator.MoveNext();
            // List<T>.Enumerator.Current becomes null once MoveNext has passed the end, and that
            // ends the loop.
            while (enumerator.Current != null)
            {
                MemberInfo node = BuildNode(ref enumerator);
                items.Add(node);
            }

            // top-level members come in the reverse order as well, so correct it
            items.Reverse();
            return items;
        }
        /// <summary>
        /// The enumerator is a struct, so it is passed by ref. Otherwise each recursive call would
        /// advance its own copy and the caller would read the same members again.
        /// </summary>
        private static MemberInfo BuildNode(ref List<XMLA.Core.ResponseModel.Member>.Enumerator enumerator)
        {
            var result = new MemberInfo(enumerator.Current.MemberUniqueName, enumerator.Current.MemberAlias)
            {
                DimensionName = enumerator.Current.DimensionUniqueName,
                IsDimension = enumerator.Current.LevelNumber == 0,
                Level = enumerator.Current.LevelNumber
            };
            int curLevelNumber = enumerator.Current.LevelNumber;
            // The last member in the list returns here as a leaf, without its MaxDeep being
            // assigned.
            if (!enumerator.MoveNext())
            {
                return result;
            }

            int maxDeep = 0;
            // Consumes consecutive members exactly one level deeper as children. The first member
            // at the same or a shallower level ends this node and is left as Current for the
            // caller.
            while (enumerator.Current != null && enumerator.Current.LevelNumber == curLevelNumber + 1)
            {
                MemberInfo node = BuildNode(ref enumerator);
                result.Nodes.Add(node);

                // Max deep
                maxDeep = Math.Max(maxDeep, node.MaxDeep + 1);
            }
            
            // Max deep
            result.MaxDeep = maxDeep;

            // From Essbase, children are in the reverse order, so correct it
            result.Nodes.Reverse();

            return result;
        }

        #endregion
    }
}
