// Stand-in for Devart's provider (not served): what a connection does after it was lost.
namespace Devart.Common
{
    public enum RetryMode
    {
        Raise,
        Reexecute
    }
}
