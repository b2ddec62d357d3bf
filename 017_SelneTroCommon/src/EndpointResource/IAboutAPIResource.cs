/*
 * REST contract for a self-description endpoint. Each method is bound by RESTMethod to an HTTP GET
 * URI template, with {placeholders} standing for its parameters, and to a fixed ID.
 */
using System.Collections.Generic;
using SelneTro.Common.Communication.REST.Server;

namespace SelneTro.Common.EndpointResource
{
    public interface IAboutAPIResource
    {
        /// <summary>
        /// All three parameters are optional, with C# defaults of false, null and null.
        /// </summary>
        [RESTMethod(Method = HTTPMethod.Get,
            URITemplate = "description?extended={extended}&method={method}&format={format}",
            ID = "15AE5962-4782-4F96-BBF7-0084395F615C")]
        IList<string> GetDescription(bool extended = false, string method = null, string format = null);

        /// <summary>
        /// The placeholder {listEntries} matches the parameter name, while the query key itself is
        /// the lowercase listentries.
        /// </summary>
        [RESTMethod(Method = HTTPMethod.Get, URITemplate = "default?listentries={listEntries}",
            ID = "3D1A3502-A020-4A37-8DA3-90B7E030792E")]
        IDictionary<string, object> GetAllDefaults(bool listEntries = true);

        [RESTMethod(Method = HTTPMethod.Get, URITemplate = "relations",
            ID = "FFB2E685-46EF-49F8-B65D-007EF6D743BD")]
        IList<string> GetRelations();

        [RESTMethod(Method = HTTPMethod.Get, URITemplate = "enums",
            ID = "25C796AE-8BF6-438D-85BC-2DE02B213BDD")]
        IDictionary<string, EnumDescription> GetEnumDescriptions();
    }
}
