using Autofac;
using Garvovex.Connectors.SDK.Common.Commands;

namespace Garvovex.Connectors.SDK.Common.Factories
{
    public interface ICommandFactory
    {
        /// <summary>The command the connector registered under the name (a keyed IConnectorCommand).</summary>
        IConnectorCommand Create(string commandName);
    }

    public class CommandFactory : ICommandFactory
    {
        private readonly IComponentContext container;

        public CommandFactory(IComponentContext container)
        {
            this.container = container;
        }

        public IConnectorCommand Create(string commandName)
        {
            // A null name is refused before the keyed lookup and gets the same user-facing error
            // as a name nobody registered.
            if (commandName == null || !container.TryResolveKeyed(commandName, typeof(IConnectorCommand), out var command))
            {
                throw new UserNotificationException("The connector has no command " + commandName + ".") { Title = "Unknown command" };
            }
            // The cast holds because the lookup asked for IConnectorCommand.
            return (IConnectorCommand)command;
        }
    }
}
