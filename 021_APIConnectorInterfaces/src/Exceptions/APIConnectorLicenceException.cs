/*
 * Licence error carrying a message and sender; the base receives null as its inner exception.
 */
namespace APIConnectorInterfaces.Exceptions
{
    public class APIConnectorLicenceException : APIConnectorException
    {
        public APIConnectorLicenceException(string message, object sender) : base(message,sender,null)
        {

        }
    }
}
