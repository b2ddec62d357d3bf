/*
 * Lets a connector turn a failed request into AdditionalInfo, given its RequestPackage, the
 * exception and the web error details.
 */
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorInterfaces.Tables_and_Data;
using System;
using APIConnectorInterfaces.HTTP_and_Authorisation;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface ICanProvideErrorHelp
    {
        AdditionalInfo ParseError(RequestPackage rp, Exception originalException,WebExceptionDetails error);

    }

}
