namespace Garvovex.Engine
{
    /// <summary>
    /// A free-form JSON object that the engine stores and returns as is.
    /// </summary>
    public class JsonObject : AbstractStructure
    {
    }
}
