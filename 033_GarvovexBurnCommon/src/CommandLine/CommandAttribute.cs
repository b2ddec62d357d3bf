/*
 * Declares a command-line switch on a configuration property: its aliases, its help key, whether
 * it takes a value, an optional mapper type and validator names. CommandHelper reads these
 * attributes twice. It reads them first to build the list of known command entities, and again to
 * find which property a parsed command sets.
 */
using System;

namespace Garvovex.Burn.Common.CommandLine
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class CommandAttribute : Attribute
    {
        /// <summary>
        /// Leaves CommandText null. Alias matching in CommandHelper dereferences it, so a property
        /// that must be found there needs one of the other constructors.
        /// </summary>
        public CommandAttribute()
        {
        }

        public CommandAttribute(string commandText, string commandHelp, bool hasArgumentValue, bool isBoolean) : this(new[] { commandText }, commandHelp, hasArgumentValue, null, isBoolean)
        {
                    
        }

        /// <summary>
        /// This form always marks the switch as taking a value, as in name=x.
        /// </summary>
        public CommandAttribute(string commandText, string commandHelp, bool isBoolean) : this(new[] { commandText }, commandHelp, true, null, isBoolean)
        {
                    
        }

        public CommandAttribute(string[] commandText, string commandHelp, bool hasArgumentValue, Type mapper, bool isBoolean)
        {
            CommandText = commandText;
            CommandHelp = commandHelp;
            Mapper = mapper;
            HasArgumentValue = hasArgumentValue;
            IsBoolean = isBoolean;
        }

        /// <summary>
        /// Several-alias form that is not a boolean; isBasicCommand is false for the switches that
        /// only the server bundles know.
        /// </summary>
        public CommandAttribute(string[] commandText, string commandHelp, bool hasArgumentValue, bool isBasicCommand = true) : this(commandText, commandHelp, hasArgumentValue, null, false)
        {
            // Runs after the initializer that sets true, so this is the only constructor that can
            // make a switch non-basic.
            IsBasicCommand = isBasicCommand;
        }

        public CommandAttribute(string[] commandText, string commandHelp, bool hasArgumentValue, Type mapper) : this(commandText, commandHelp, hasArgumentValue, mapper, false)
        {
        }

        public string[] CommandText { get; private set; }
        public string CommandHelp { get; private set; }
        public Type Mapper { get; set; }
        public bool HasArgumentValue { get; private set; }
        public bool Hide { get; set; }
        public bool Required { get; set; }
        public string SyntaxDescription { get; set; }
        public string[] Validators { get; set; }

        public bool IsBoolean { get; set; }

        public bool IsBasicCommand { get; private set; } = true;
    }
}
