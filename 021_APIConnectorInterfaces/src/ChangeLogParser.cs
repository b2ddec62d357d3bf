/*
 * Parses a plain-text change log into sections, each holding a version, a date and its bullet
 * items in file order. A line starting with "__" opens a new section. A line starting with "*"
 * after trimming becomes an item of the most recently opened section. Empty lines are skipped, and
 * any other line raises QwcException. A NEXT_RELEASE heading gets the sentinel date and version
 * below, while dated headings must run newest first. The overload taking a date filters the parsed
 * list, so next-release sections always pass the filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces
{
    public class ChangeLogParser
    {
        /// <summary>
        /// One heading of the log together with the bullet lines that follow it, up to the next
        /// heading.
        /// </summary>
        public class ChangeLogSection
        {
            public class ChangeLogItem
            {
                /// <summary>
                /// Set when the lowercased line contains "breakin", so "Breaking" and "BREAKING
                /// CHANGE" both match.
                /// </summary>
                public bool IsBreaking;
                public string Text;
            }

            public Version Version;
            public DateTime Date;
            public List<ChangeLogItem> Items = new List<ChangeLogItem>();
        }

        /// <summary>
        /// DateTime.MaxValue keeps next-release sections after every real date, and no date filter
        /// can exclude them.
        /// </summary>
        public static readonly DateTime NEXT_RELEASE_DATE = DateTime.MaxValue;
        /// <summary>
        /// A parameterless Version is 0.0, the placeholder version for next-release sections.
        /// </summary>
        public static readonly Version NEXT_RELEASE_VERSION = new Version();

        public static IEnumerable<ChangeLogSection> ParseChangeLog(string txt, DateTime since)
        {
            // The inner call returns a fully built list, so a malformed line anywhere throws here,
            // even in sections older than the cut-off.
            return ParseChangeLog(txt).Where(a => a.Date >= since);
        }

        public static IEnumerable<ChangeLogSection> ParseChangeLog(string txt)
        {
            var sections = new List<ChangeLogSection>();
            using (var stringReader = new StringReader(txt))
            {
                var line = "";
                // Starting at MaxValue lets the first dated heading pass the ordering check.
                // NEXT_RELEASE headings never update this value.
                var lastDate = DateTime.MaxValue;
                ChangeLogSection currentSection = null;

                while ( (line = stringReader.ReadLine()) != null)
                {
                    // Headings are tested before the empty-line and item checks, so they take
                    // priority.
                    if (line.StartsWith("__"))
                    {
                        if (line.Contains("NEXT_RELEASE"))
                        {
                            currentSection = new ChangeLogSection{Date = NEXT_RELEASE_DATE, Version = NEXT_RELEASE_VERSION};
                            sections.Add(currentSection);
                        }
                        else
                        {
                            line = Regex.Replace(line, "-[0-9]+\\+[a-z0-9]+", ""); // strip a build suffix appended to the line, e.g. __2.2.0_-_25_Nov_2021-16+adf8428
                            line = Regex.Replace(line, @"\([a-zA-Z]+-\d{4}\)", ""); // strip a ticket reference, e.g. __2.11.0_-_10/07/2023_(ABC-1234)__

                            // Text before the first hyphen is the version, and text after the last
                            // hyphen is the date. Pieces in between are ignored, and a heading
                            // with no hyphen gives the same text for both.
                            var bits = line.Split(new []{"-"}, StringSplitOptions.None);
                            var versionString = bits[0].Replace("__", "").Trim();
                            var dateString = bits.Last().Replace("__", "").Trim();

                            Version version;
                            try
                            {
                                // Malformed numbers raise FormatException and get the specific
                                // message. Other failures, such as a single-component version,
                                // fall through to the general catch.
                                version = Version.Parse(versionString);
                            }
                            catch (FormatException fe)
                            {
                                throw new QwcException($"Cannot parse {versionString} in line {line} as Version - {fe}");
                            }
                            catch (Exception e)
                            {
                                throw new QwcException($"Error parsing line '{line}' -> {e}");
                            }
                            
                            var date = DateTime.MinValue;
                            // The invariant culture is used so "/" in these numeric patterns
                            // always matches a literal slash.
                            try { date = DateTime.ParseExact(dateString, new []{"dd/MM/yy", "dd/MM/yyyy","d/M/yyyy"}, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None); }
                            catch (FormatException) { throw new QwcException("Cannot parse " + dateString + " as date."); }
                            currentSection = new ChangeLogSection { Date = date, Version = version };
                            sections.Add(currentSection);
                            // Equal dates are allowed, so several sections can share a date. The
                            // section is already added, but the exception abandons the whole
                            // parse.
                            if (date > lastDate) { throw new QwcException(date + " > " + lastDate + " (" + dateString + ")"); } // Sections must be listed newest first

                            lastDate = date;
                        }
                        continue;
                    }

                    // Only truly empty lines are skipped. A line of spaces is not empty and ends
                    // in the "Unexpected line" exception.
                    if (string.IsNullOrEmpty(line))
                        continue;

                    if (line.Trim().StartsWith("*"))
                    {
                        if (currentSection == null)
                        {
                            throw new QwcException("Not expecting to find first line starting with * " + line);
                        }

                        // Text keeps the raw line, including its indentation and leading "*".
                        currentSection.Items.Add(new ChangeLogSection.ChangeLogItem
                        {
                            Text = line, 
                            IsBreaking = line.ToLower().Contains("breakin")
                        });
                        continue;
                    }

                    // Headings need two underscores, so a line with just one gets its own error
                    // message.
                    if (line.StartsWith("_"))
                    {
                        throw new QwcException("Not expecting to find line which begins with just _. Line is " + line);
                    }

                    throw new QwcException("Unexpected line not starting with * " + line);
                }
            }

            return sections;
        }
    }
}
