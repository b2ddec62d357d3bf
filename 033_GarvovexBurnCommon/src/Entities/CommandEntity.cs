using System.Collections.Generic;
using Garvovex.Burn.Common.CommandLine;

namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// One command-line switch as CommandHelper builds it from a CommandAttribute; the parsers
    /// write the value given on the command line into Value.
    /// </summary>
    public class CommandEntity : ICommandEntity
    {
        public CommandEntity()
        {
            CommandValidators = new List<ICommandValidator>();
        }

        public string[] CommandText { get; set; }
        public string Value { get; set; }
        public string CommandHelp { get; set; }
        public bool HasArgumentValue { get; set; }
        public bool Hide { get; set; }
        public bool Required { get; set; }
        public string SyntaxDescription { get; set; }
        public bool RequireConsole { get; set; }
        public bool IsList { get; set; }
        public bool IsBoolean { get; set; }
        public ICommandMapper CommandMapper { get; set; }
        public IList<ICommandValidator> CommandValidators { get; set; }
    }
}
