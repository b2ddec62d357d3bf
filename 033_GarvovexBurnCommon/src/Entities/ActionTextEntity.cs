namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// An installer action whose failure gets a message of its own: the package, a fragment of the
    /// action's text, and the resource with the message.
    /// </summary>
    public class ActionTextEntity
    {
        public string PackageName { get; set; }
        public string ActionTextFragment { get; set; }
        public string ResourceName { get; set; }
    }
}
