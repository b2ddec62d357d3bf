/*
 * Contract pairing a schema path with error text, both readable and writable.
 */
namespace SelneTro.Common.Exceptions.Support
{
    public interface IBrokenRule
    {
        string SchemaPath
        {
            get; set;
        }

        string ErrorText
        {
            get; set;
        }
    }
}
