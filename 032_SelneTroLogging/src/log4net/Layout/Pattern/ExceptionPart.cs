/*
 * Names parts of an exception, from message and source to stack traces, plus Default (0) and None
 * (8).
 */
using SelneTro.Logging.log4net.Layout.Pattern;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public enum ExceptionPart
    {
        Default,
        Message,
        InnermostMessage,
        Source,
        StackTrace,
        TargetSite,
        HelpLink,
        InnermostStackTrace,
        None,
    }
}
