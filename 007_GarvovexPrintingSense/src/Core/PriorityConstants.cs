/*
 * The priority range runs from Min 0 to Max 100, with 50 as the default.
 */
namespace Garvovex.Printing.Sense.Core
{
    public static class PriorityConstants
    {
        public const int Max = 100;
        public const int Min = 0;
        public const int Default = 50;
    }
}
