/*
 * A recording has a settable category and renders itself as formatted lines for a file.
 */
using System.Collections.Generic;

namespace SelneTro.Common.Communication.Server
{
    public interface IRecording
    {
        string Category { get; set; }
        IEnumerable<string> AsFormattedLinesForFile();
    }
}
