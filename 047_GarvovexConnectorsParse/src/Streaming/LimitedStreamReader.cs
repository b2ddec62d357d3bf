using System.IO;

namespace Garvovex.Connectors.Parse.Streaming
{
    /// <summary>
    /// Reads the text of a stream up to a limit of characters (read one at a time, as CsvReader
    /// does): reading past it sets IsLimitExceed and throws a ParserException, so no more of a
    /// large response is read than its first part.
    /// </summary>
    public class LimitedStreamReader : StreamReader
    {
        private readonly int limit;
        private int count;

        public LimitedStreamReader(Stream stream, int limit) : base(stream)
        {
            this.limit = limit;
        }

        public bool IsLimitExceed { get; private set; }

        public override int Read()
        {
            int c = base.Read();
            if (c >= 0 && ++count > limit)
            {
                IsLimitExceed = true;
                throw new ParserException("More than " + limit + " characters were read.");
            }
            return c;
        }
    }
}
