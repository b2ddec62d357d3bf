namespace Garvovex.Engine
{
    /// <summary>
    /// A free-form JSON object that the engine stores and returns as is.
    /// </summary>
    public class JsonObject : AbstractStructure, IJsonObject
    {
    }
}

namespace Garvovex.Engine
{
    /// <summary>
    /// The members of <see cref="JsonObject"/>: none beyond those of a structure.
    /// </summary>
    public interface IJsonObject : IAbstractStructure
    {
    }
}
