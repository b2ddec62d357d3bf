using System.Text.RegularExpressions;

namespace Garvovex.Connectors.SDK.Common.Utilities
{
    /// <summary>
    /// Reads the file of a load statement, e.g. LOAD * FROM [folder/data.csv] (txt): the path as
    /// written between brackets, double or single quotes, or up to the next blank.
    /// </summary>
    public static class LoadFileStatementParserUtils
    {
        private static readonly Regex FromFile = new Regex(@"\bFROM\s+(?:\[(?<path>[^\]]+)\]|""(?<path>[^""]+)""|'(?<path>[^']+)'|(?<path>[^\s;(]+))", RegexOptions.IgnoreCase);

        public static LoadFileStatement ExtractFileInfo(string query)
        {
            var match = FromFile.Match(query ?? string.Empty);
            if (!match.Success) return new LoadFileStatement();
            var path = match.Groups["path"].Value.Trim();
            return new LoadFileStatement { Success = true, FilePath = path, FileName = path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1) };
        }
    }

    public class LoadFileStatement
    {
        public bool Success { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
    }
}
