/*
 * Wraps one ProgressTypeEnum value, set at construction, so subscribers learn which kind of
 * progress an event reports.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.EventArg
{
    public class ProgressTypeEventArgs : System.EventArgs
    {
        public ProgressTypeEnum ProgressTypeEnum { get; set; }

        public ProgressTypeEventArgs(ProgressTypeEnum progressTypeEnum)
        {
            ProgressTypeEnum = progressTypeEnum;
        }
    }
}
