/*
 * Carries one optional callback field that receives an IWebRequestAndResponse.
 */
using System;

namespace APIConnectorInterfaces.Interfaces
{
    public class AdditionalProcessHttpRequestCfg
    {
        public Action<IWebRequestAndResponse> OnBeforeFirstWrite;
    }
}
