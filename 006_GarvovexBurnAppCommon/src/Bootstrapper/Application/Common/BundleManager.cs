/*
 * Reads the bundle XML file into caller-supplied collections: upgrade conditions, property-based
 * install conditions, and feature sets with their child features. The constructor checks that the
 * file exists and creates one ConditionEvaluator, which every feature set and feature built here
 * shares. Each Collect method opens its own reader on the file, so the methods can be called in
 * any order. On bad content they throw MalformedBundleXmlException or another exception, and any
 * entries added before the failure stay in the caller's collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Garvovex.Burn.App.Common;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Exceptions;
using Garvovex.Burn.Common.Feature;
using Garvovex.Burn.Common.Interfaces;

namespace Bootstrapper.Application.Common
{
    public class BundleManager : IBundleManager
    {
        private readonly IResourceHandler _resourceHandler;
        private readonly IPropertyHandler _propertyHandler;
        private readonly IBurnLogger _logger;
        private readonly string _bundleFileName;
        /// <summary>
        /// Built from the feature and property handlers and passed into every FeatureSet and
        /// Feature created here.
        /// </summary>
        private readonly ConditionEvaluator _conditionEvaluator;

        public BundleManager(IFeatureHandler featureHandler, IPropertyHandler propertyHandler, IBurnLogger logger,
            IResourceHandler resourceHandler, string bundleFileName)
        {
            _resourceHandler = resourceHandler;

            // A bad path is reported at construction, with the path as the message, rather than at
            // the first Collect call.
            if (!File.Exists(bundleFileName))
            {
                throw new FileNotFoundException(bundleFileName);
            }
            _bundleFileName = bundleFileName;
            _propertyHandler = propertyHandler;
            _logger = logger;
            _conditionEvaluator = new ConditionEvaluator(featureHandler, propertyHandler);                
        }


        /// <summary>
        /// Appends one UpgradeCondition for each UpgradeCondition element found inside any
        /// UpgradeConditions element. The list is not cleared first.
        /// </summary>
        public void CollectUpgradeConditionsFromBundle(List<UpgradeCondition> upgradeConditions)
        {
            using (var doc = new XmlTextReader(_bundleFileName))
            {
            // A null XmlResolver keeps the reader from resolving external resources such as an
            // external DTD.
            doc.XmlResolver = null;
            while (doc.ReadToFollowing("UpgradeConditions"))
            {
                // ReadSubtree limits the inner loop to this UpgradeConditions element, so
                // UpgradeCondition elements elsewhere in the file are ignored.
                var reader = doc.ReadSubtree();

                while (reader.ReadToFollowing("UpgradeCondition"))
                {
                    // Missing attributes fall back to defaults. A missing type becomes an empty
                    // string, which Enum.Parse rejects; enabled defaults to true, unsupportedPatch
                    // to false and version to empty.
                    string typeString = reader.GetAttribute("type") ?? string.Empty;
                    string enabledString = reader.GetAttribute("enabled") ?? "true";
                    string unsupportedPatchString = reader.GetAttribute("unsupportedPatch") ?? "false";
                    string versionString = reader.GetAttribute("version") ?? string.Empty;

                    // Parsing ignores case, so any casing of a valid enum name is accepted. An
                    // unknown or empty name makes Enum.Parse throw ArgumentException.
                    var instalBundleConditionType = (UpgradeConditionEnum)Enum.Parse(typeof(UpgradeConditionEnum), typeString, true);
                
                    Version version;

                    // When parsing fails, version is left null. For example, "1.2.0" parses, but
                    // "" and "abc" do not.
                    bool success = Version.TryParse(versionString, out version);

                    // Only the two detect types may lack a valid version. For any other type, a
                    // missing or bad version aborts the whole collection.
                    if (!success && instalBundleConditionType != UpgradeConditionEnum.DetectCurrentBundleAndUpgradeOtherBundles &&
                        instalBundleConditionType != UpgradeConditionEnum.DetectOnlyThisBundleAndDowngradeOtherBundles)
                        throw new MalformedBundleXmlException(
                            "This upgrade condition require a valid version to be set in the bundle xml");                    

                    // Enabled is true unless the attribute is "false" in any casing, so "False"
                    // disables the condition while "no" or "0" leave it enabled.
                    // IsUnsupportedPatch works the other way: it is true only for "true" in any
                    // casing.
                    var upgradeCondition = new UpgradeCondition
                        {
                            Enabled = !enabledString.Equals("false", StringComparison.InvariantCultureIgnoreCase),
                            UpgradeConditionType = instalBundleConditionType,
                            Version = version,
                            IsUnsupportedPatch = unsupportedPatchString.Equals("true", StringComparison.InvariantCultureIgnoreCase)                            
                        };

                    upgradeConditions.Add(upgradeCondition);                    
                }
            }            
            }
        }

        /// <summary>
        /// Adds one condition for each BlockIfPropertyHasSpecifiedValue element inside
        /// InstallConditions, keyed by property name, so each property can carry at most one
        /// blocking condition.
        /// </summary>
        public void CollectInstallConditionsFromBundle(Dictionary<string, IInstallCondition> installConditions)
        {

            using (var doc = new XmlTextReader(_bundleFileName))
            {
            doc.XmlResolver = null;
            while (doc.ReadToFollowing("InstallConditions"))
            {
                var reader = doc.ReadSubtree();

                while (reader.ReadToFollowing("BlockIfPropertyHasSpecifiedValue"))
                {
                    string property = reader.GetAttribute("property");
                    string type = reader.GetAttribute("type");
                    string expectedValue = reader.GetAttribute("expectedValue");
                    string displayMessage = reader.GetAttribute("displayMessage");
                   
                    // The message is resolved through the resource handler before validation, so
                    // the null check below tests the resolved text, not the raw attribute.
                    displayMessage = _resourceHandler.GetStringResource(displayMessage);

                    // All four attributes are required. If any one is missing, collection stops
                    // with a MalformedBundleXmlException.
                    if (property == null ||
                        type == null ||
                        expectedValue == null ||
                        displayMessage == null)
                    {
                        throw new MalformedBundleXmlException("Malformed Bundle.xml. Element: BlockIfPropertyHasSpecifiedValue");
                    }

                    BlockIfPropertyHasSpecifiedValueCondition installCondition;

                    long result;
                    // Type matching ignores case, so "Numeric" and "STRING" are accepted. Any
                    // other value is rejected.
                    switch (type.ToLowerInvariant())
                    {
                        case "numeric":
                            try
                            {
                                // Convert.ToInt64 turns "42" into 42. Text such as "4x", or a
                                // number outside the long range, throws, and the catch reports it
                                // as malformed XML.
                                result = Convert.ToInt64(expectedValue);
                            }
                            catch
                            {
                                throw new MalformedBundleXmlException("Malformed Bundle.xml. Element: BlockIfPropertyHasSpecifiedValue. " +
                                                                      "Attribute 'expectedValue' is not of the type specified in attribute 'type'.");
                            }
                            installCondition = new BlockIfPropertyHasSpecifiedValueCondition(property, result, displayMessage, _propertyHandler);
                            break;
                        case "string":
                            installCondition = new BlockIfPropertyHasSpecifiedValueCondition(property, expectedValue, displayMessage, _propertyHandler);
                            break;
                        default:
                            throw new MalformedBundleXmlException(
                                "Malformed Bundle.xml. Element: BlockIfPropertyHasSpecifiedValue, attribute: type");
                    }

                    try
                    {
                        // A property that is already a key, including one added by an earlier
                        // call, makes Add throw ArgumentException. That is rethrown as malformed
                        // XML.
                        installConditions.Add(property, installCondition);
                    }
                    catch (ArgumentException e)
                    {
                        throw new MalformedBundleXmlException(
                            "Malformed Bundle.xml. Duplicate property found among the install conditions. Every property must be unique. " + e.Message);
                    }
                }
            }
            }
        }

        /// <summary>
        /// Creates a FeatureSet for each FeatureSet element anywhere in the file, keyed by
        /// msiPackageName, and then attaches its Feature children. The display name is resolved
        /// through the handler given at construction, while the description uses the handler passed
        /// to this method.
        /// </summary>
        public void CollectFeatureSetsFromBundle(Dictionary<string, IFeatureSet> featureSets, string bundleTempDirectory,
                                                 IResourceHandler resourceHandler)
        {
            try
            {
                using (var xmlDocument = new XmlTextReader(_bundleFileName))
                {
                xmlDocument.XmlResolver = null;

                while (xmlDocument.ReadToFollowing("FeatureSet"))
                {
                    var id = xmlDocument.GetAttribute("msiPackageName");
                    // msiPackageName is required because it becomes the dictionary key.
                    if (id == null)
                    {
                        throw new Exception("Error in " + _bundleFileName +
                        "msiPackageName is a mandatory attribute of the FeatureSet tag.");
                    }

                    var displayName = xmlDocument.GetAttribute("displayName");
                    displayName = _resourceHandler.GetStringResource(displayName);

                    var description = xmlDocument.GetAttribute("description");
                    // The description is looked up only when the attribute is non-empty, and
                    // becomes "" if the handler returns null. If the lookup throws, the error is
                    // written to the console and the raw attribute text is kept.
                    try
                    {
                        if (!string.IsNullOrEmpty(description))
                            description = resourceHandler.GetStringResource(description) ?? "";
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }

                    var visibility = xmlDocument.GetAttribute("visibility") ?? "";
                    var enabledDependency = xmlDocument.GetAttribute("enabledDependency");
                    // implicite and isPrerequisite default to false when absent, through
                    // GetBooleanAttribute.
                    var isImplicite = GetBooleanAttribute(xmlDocument, "implicite", false);
                    // Only "true" in any casing makes the set visible. A missing attribute reads
                    // as "" and gives false.
                    var visibilityBool = (visibility.ToLower().Equals("true")); //Hidden featuresets are not visible from the GUI

                    var initialInstallConditionString = xmlDocument.GetAttribute("initialInstallCondition");
                    var applyCondition = xmlDocument.GetAttribute("applyCondition");
                    var isPrerequisite = GetBooleanAttribute(xmlDocument, "isPrerequisite",false);
                    var serviceName = xmlDocument.GetAttribute("serviceName");

                    var logFolder = xmlDocument.GetAttribute("logFolder");

                    var featureSet = new Garvovex.Burn.Common.Feature.FeatureSet(_logger, id, displayName, description, visibilityBool, enabledDependency,
                                                                    initialInstallConditionString,
                                                                    applyCondition, _conditionEvaluator, isImplicite, isPrerequisite, serviceName, logFolder);
                    // A repeated msiPackageName makes Add throw ArgumentException, which the outer
                    // catch rethrows with the bundle file name.
                    featureSets.Add(id, featureSet);

                    // The subtree covers only this FeatureSet element, so only its own Feature
                    // elements become children. The outer loop then resumes from where the subtree
                    // reading stopped.
                    GetSubFeaturesFromBundle(featureSet, xmlDocument.ReadSubtree());
                }
                }
            }
            catch (ArgumentException parameterException)
            {
                throw new ArgumentException("Error in file" + _bundleFileName +
                                                "There exists multiple featureSet with the name " + parameterException.ParamName);
            }
        }

        /// <summary>
        /// Returns true only for "true" in any casing. A missing attribute uses
        /// defaultValue.ToString(): a default of true gives "True" and returns true, and false
        /// gives "False" and returns false.
        /// </summary>
        private bool GetBooleanAttribute(XmlTextReader reader, string name, bool defaultValue)
        {
            var visibility = reader.GetAttribute(name) ?? defaultValue.ToString();
            return visibility.Equals("true", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Builds a Feature for each Feature element the reader yields, with the given set as its
        /// parent. Children is assigned only when at least one was found; otherwise the set keeps
        /// its existing Children value.
        /// </summary>
        private void GetSubFeaturesFromBundle(Garvovex.Burn.Common.Feature.FeatureSet featureSet, XmlReader reader)
        {
            var list = new List<FeatureBase>();
            while (reader.ReadToFollowing("Feature"))
            {
                var displayName = reader.GetAttribute("displayName");
                displayName = _resourceHandler.GetStringResource(displayName);
                
                var description = reader.GetAttribute("description");
                // Unlike the feature set's description, this lookup runs even when the attribute
                // is missing or empty, and it has no fallback or catch.
                description = _resourceHandler.GetStringResource(description);

                var visibility = reader.GetAttribute("visibility") ?? "";
                var visibilityBool = (visibility.ToLower().Equals("true"));

                var initialInstallConditionString = reader.GetAttribute("initialInstallCondition");
                var applyCondition = reader.GetAttribute("applyCondition");

                // Each Feature evaluates its initial install condition in its constructor, so a
                // bad condition string fails here, while the bundle is being read.
                list.Add(new Garvovex.Burn.App.Common.Feature(_logger, displayName, description, visibilityBool, initialInstallConditionString,
                                     applyCondition, featureSet, _conditionEvaluator));
            }

            if (list.Count > 0)
                featureSet.Children = list;
        }
    }
}
