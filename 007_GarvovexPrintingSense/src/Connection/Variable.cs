/*
 * Wraps an engine variable and reads its raw content once, at construction, as its default value.
 */
using Garvovex.Engine;

namespace Garvovex.Printing.Sense.Connection
{
    class Variable : BaseObject
    {
        private readonly Engine.Variable _variable;
        private readonly string defaultValue;

        public Variable(Connection connection, Engine.Variable variable) : base(connection)
        {
            _variable = variable;
            defaultValue = _variable.GetRawContent();
        }
    }
}
