/*
 * Carries the context of one incoming request: application id, request type, client host address,
 * response format and an optional list of batched argument sets. All properties are set only in
 * the constructor. ConvertBatchedArgsToList maps each batched argument set through a
 * caller-supplied function. It returns an empty list when BatchedArgs is null. An exception from
 * the function is rethrown, so no partial list is returned.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace APIConnectorInterfaces.Tables_and_Data
{
    public class AdditionalRequestInfo
    {
        public string ApplicationIdentifier { get; private set; }
        public eResponseFormat ResponseFormat { get; private set; }
        public eRequestType RequestType { get; private set; }
        public string UserHostAddress { get; private set; }
        public IList<NameValueCollection> BatchedArgs { get; private set; }

        public AdditionalRequestInfo(string appId, eRequestType requestType, string userHostAddress, eResponseFormat format, IList<NameValueCollection> batchedArgs = null)
        {
            this.ApplicationIdentifier = appId;
            this.RequestType = requestType;
            this.UserHostAddress = userHostAddress;
            this.ResponseFormat = format;
            this.BatchedArgs = batchedArgs;
        }

        /// <summary>
        /// Produces results in the same order as BatchedArgs. Example: three argument sets give a
        /// three-item list, unless f throws on any of them.
        /// </summary>
        public List<T> ConvertBatchedArgsToList<T>(Func<NameValueCollection, T> f)
        {
            List<T> retList = new List<T>();
            if (this.BatchedArgs == null)
            {
                return retList;
            }
            foreach (NameValueCollection args in this.BatchedArgs)
            {
                try
                {
                    T res = f(args);
                    retList.Add(res);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return retList;
        }
    }
}
