/*
 * Builds command entities from the CommandAttribute marks on a type and later writes parsed values
 * back onto a new configuration object. GetCommands runs first and returns the full list of known
 * switches. A parser then matches that list against the command line and fills in values.
 * CreateConfiguration takes the filled entities, finds each one's property again by alias and sets
 * it. Help text comes from a resource manager and validators come from a factory, both passed in
 * by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.CommandLine
{
    public static class CommandHelper
    {
        public static List<CommandEntity> GetCommands(Type type, ResourceManager resourceManager, ICommandValidatorFactory commandValidatorFactory)
        {
            var commands = new List<CommandEntity>();
            // Scans every public member, but only properties can carry CommandAttribute, so each
            // marked property yields one entity.
            foreach (var memberInfo in type.GetMembers())
            {
                foreach (var attribute in memberInfo.GetCustomAttributes(true))
                {
                    var commandAttribute = attribute as CommandAttribute;
                    if (commandAttribute != null)
                    {
                        ICommandMapper commandMapper = null;
                        if (commandAttribute.Mapper != null)
                        {
                            // The mapper type needs a parameterless constructor. A type that does
                            // not implement ICommandMapper gives null here, leaving the command
                            // without a mapper.
                            commandMapper = Activator.CreateInstance(commandAttribute.Mapper) as ICommandMapper;
                        }

                        var isList = IsList(memberInfo);
                        // CommandHelp is a resource key. A missing key yields null, and with no
                        // resource manager the key itself becomes the help text.
                        var commandHelpText = GetLocalizedString(resourceManager, commandAttribute.CommandHelp);
                        var commandEntity = new CommandEntity()
                                            {
                                                CommandText = commandAttribute.CommandText,
                                                CommandHelp = commandHelpText,
                                                HasArgumentValue = commandAttribute.HasArgumentValue,
                                                CommandMapper = commandMapper,
                                                Hide = commandAttribute.Hide,
                                                Required = commandAttribute.Required,
                                                SyntaxDescription = commandAttribute.SyntaxDescription,
                                                IsList = isList,
                                                IsBoolean = commandAttribute.IsBoolean
                                            };
                        if(commandAttribute.Validators != null)
                        {
                            // Unknown validator names are skipped without error, because the
                            // factory returns null for them.
                            foreach(var validatorName in commandAttribute.Validators)
                            {
                                var validator = commandValidatorFactory.GetValidator(validatorName);
                                if(validator != null)
                                {
                                    commandEntity.CommandValidators.Add(validator);
                                }
                            }
                        }
                        commands.Add(commandEntity);
                    }
                }
            }

            return commands;
        }

        private static bool IsList(MemberInfo member)
        {
            var propertyInfo = member as PropertyInfo;
            // True only for properties typed List<string> or a subclass of it; a string[] property
            // is treated as a single value.
            if (propertyInfo != null && typeof(List<string>).IsAssignableFrom(propertyInfo.PropertyType))
            {
                //property i a list, so we want to make an array of the values that follow the command
                return true;
            }
            return false;
        }

        private static string GetLocalizedString(ResourceManager resourceManager, string key)
        {
            if (resourceManager != null)
            {
                return resourceManager.GetString(key);
            }
            return key;
        }

        /// <summary>
        /// T needs a public parameterless constructor. A matched entity that takes a value sets its
        /// property from the mapper output, a list or the raw string. A switch with no value sets
        /// the property to true, so that property must be bool. Entities with no matching property
        /// are ignored.
        /// </summary>
        public static T CreateConfiguration<T>(List<CommandEntity> commands)
        {
            var configuration = typeof (T);
            var config = Activator.CreateInstance<T>();

            foreach (var command in commands)
            {
                var prop = GetPropertyInfoFromCommand(command, configuration);

                if (prop != null && command.HasArgumentValue)
                {
                    if (command.CommandMapper != null)
                    {
                        var value = command.CommandMapper.Map(command.Value);
                        prop.SetValue(config, value, null);
                    }
                    else if (command.IsList)
                    {
                        // Trailing spaces are removed, then the value is split at each single
                        // space: "a b c " gives [a, b, c], while "a  b" gives [a, "", b].
                        var valueList = command.Value.TrimEnd().Split(' ').ToList();
                        prop.SetValue(config, valueList, null);
                    }
                    else
                    {
                        prop.SetValue(config, command.Value, null);
                    }
                }
                else if (prop != null && !command.HasArgumentValue)
                {
                    prop.SetValue(config, true, null);
                }
            }
            return config;

        }

        private static PropertyInfo GetPropertyInfoFromCommand(CommandEntity command, Type type)
        {
            // Compares only the entity's first alias against every alias of each property's
            // attribute, and returns the first property that matches, or null.
            foreach (PropertyInfo prop in type.GetProperties())
            {
                foreach (var attribute in prop.GetCustomAttributes(true))
                {
                    var commandAttribute = attribute as CommandAttribute;
                    if (commandAttribute != null)
                    {
                        //compare commandtext for configuration attribute with the command text from the supplied commandline
                        if (commandAttribute.CommandText.FirstOrDefault(x => x == command.CommandText.FirstOrDefault()) != null)
                        {
                            return prop;
                        }
                    }
                }
            }
            return null;
        }


        public static void PressAKeyIfDebug()
        {
            
        }
    }
}
