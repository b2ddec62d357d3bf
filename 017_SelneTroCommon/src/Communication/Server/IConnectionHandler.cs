/*
 * Contract exposing only a readable and writable connection name.
 */
namespace SelneTro.Common.Communication.Server
{
    public 
        interface IConnectionHandler
    {
        string ConnectionName
        {
            get; set;
        }
    };
}
