/*
 * Holds process-wide static state for the bootstrapper UI and reads two XML sources.
 * PopulateStringResources loads localized strings into Languages, keyed first by language name and
 * then by string name. AddStringResourceToLog looks a string up under CurrentLanguage and writes
 * it through Logger, so strings must be loaded before they can be logged. GetAllWixPackageIds
 * collects package identifiers from the bootstrapper data file in a given directory. Logger must
 * be set before PopulateStringResources meets a nameless Language element, or the logging call
 * fails before the XmlException is raised.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Garvovex.Burn.App.Common
{
    public static class Helper
    {
        // --- Public state ---
        public static Dictionary<string, Dictionary<string, string>> Languages;

        /// <summary>
        /// Selects which inner dictionary AddStringResourceToLog reads; it starts as
        /// DefaultLanguage, and nothing here checks that a language of that name was loaded.
        /// </summary>
        public static string CurrentLanguage { get; set; }
        public static Command CurrentCommand { get; set; }
        public static IBurnLogger Logger { get; set; }
        public static BootstrapperApp BootstrapperApp { get; set; }

        public const string DefaultLanguage = "English";

        static Helper()
        {
            // Ensure global state is initialized once when the type is first used
            Languages = new Dictionary<string, Dictionary<string, string>>();
            CurrentLanguage = DefaultLanguage;
        }

        // --- Methods ---

        public static void AddStringResourceToLog(string stringName)
        {
            // Every failure, such as an unloaded language, an unknown string name or an unset
            // Logger, is swallowed, so a missing resource simply produces no log line.
            try
            {
                Logger.AppendToLog(Languages[CurrentLanguage][stringName], LogLevel.Standard);
            }
            catch
            {
                // no logging of this exception.
            }
        }

        public static List<string> GetAllWixPackageIds(string pathToBootstrapperApplicationTempDirectory)
        {
            const string pAttrName = "Package";

            var res = new List<string>();

            // The path is built by plain concatenation with a backslash, and if the file does not
            // exist the method returns an empty list instead of failing.
            string xmlPath = pathToBootstrapperApplicationTempDirectory + @"\BootstrapperApplicationData.xml";

            if (File.Exists(xmlPath))
            {
                var reader = new XmlTextReader(xmlPath);
                // A null resolver stops the reader from fetching external entities or DTDs
                // referenced by the file.
                reader.XmlResolver = null;

                // Each WixPackageProperties element anywhere in the document adds its Package
                // attribute in document order; elements without that attribute are skipped, and
                // duplicates are kept.
                while (reader.ReadToFollowing("WixPackageProperties"))
                {
                    string atrbValue = reader.GetAttribute(pAttrName);

                    if (atrbValue != null)
                    {
                        res.Add(atrbValue);
                    }
                }

                reader.Close();
            }

            return res;
        }

        /// <summary>
        /// Merges every Language element of the file into Languages: a language already present is
        /// extended rather than replaced, and the first value seen for a string name wins, whether
        /// it came from an earlier file or from earlier in this one. A missing file is silently
        /// ignored.
        /// </summary>
        public static void PopulateStringResources(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    using (var textReader = new XmlTextReader(fileName))
                    {
                    textReader.XmlResolver = null;

                    while (textReader.ReadToFollowing("Language"))
                    {
                        string name = textReader.GetAttribute("name");
                        if (name != null)
                        {
                            var newLanguage = new Dictionary<string, string>();

                            if (!Languages.ContainsKey(name))
                            {
                                Languages.Add(name, newLanguage);
                            }
                            else
                            {
                                newLanguage = Languages[name];
                            }

                            // ReadToDescendant moves to the first String inside this Language, and
                            // ReadToNextSibling then visits the String elements at that same
                            // level; for example two String children named A and B with values
                            // both add, while a String lacking name or value is skipped.
                            if (textReader.ReadToDescendant("String"))
                            {
                                // add first string childnode
                                string stringName = textReader.GetAttribute("name");
                                string stringValue = textReader.GetAttribute("value");

                                if (stringName != null && stringValue != null && !newLanguage.ContainsKey(stringName))
                                {
                                    newLanguage.Add(stringName, stringValue);
                                }

                                // add subsequent string childnodes
                                while (textReader.ReadToNextSibling("String"))
                                {
                                    stringName = textReader.GetAttribute("name");
                                    stringValue = textReader.GetAttribute("value");

                                    if (stringName != null && stringValue != null && !newLanguage.ContainsKey(stringName))
                                    {
                                        newLanguage.Add(stringName, stringValue);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A Language without a name aborts the whole load, but strings added
                            // from earlier Language elements in the file stay in Languages.
                            ThrowXmlException(fileName, "The name attribute of the Language element could not be found.");
                        }
                    }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure propagates to the caller, including the XmlException for a nameless
                // Language and reader errors on malformed XML.
                throw ex;
            }
        }

        private static void ThrowXmlException(string fileName, string description)
        {
            string exceptionMessage = "The file " + fileName + " has unexpected content: " + description;
            // The message is logged as an error before the throw, so it reaches the log even if a
            // caller swallows the exception.
            Logger.AppendToLog(exceptionMessage, LogLevel.Error);
            throw new XmlException(exceptionMessage);
        }
    }
}
