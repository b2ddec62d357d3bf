using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// One line of a validation list, shown with the icon of its type and an optional link.
    /// </summary>
    public class ValidationMessageEntity
    {
        public MessageTypeEnum MessageType { get; set; }
        public string Message { get; set; }
        public ValidationMessageLinkEntity LinkEntity { get; set; }
        public ExitCodes ExitCode { get; set; }

        /// <summary>
        /// Set on the message after which a page stops checking again.
        /// </summary>
        public bool LoopKiller { get; set; }
    }
}
