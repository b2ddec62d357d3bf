/*
 * Choices for what a content node returns when its content is empty.
 */
namespace Garvovex.Printing.Sense.Core
{
    public enum ContentNodeEmptyStrategy
    {
        ReturnDefault = 0,
        ReturnEmpty = 1
    }
}
