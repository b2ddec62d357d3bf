using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.Communication.REST.Server
{
    [DebuggerDisplay("ParsedMethod: {URITemplate}")]
    public class ParsedMethod
    {
        internal ParsedMethod()
        {
        }

        internal ParsedMethod(MethodInfo method, Guid id, Guid standardID, HTTPMethod httpMethod, string rootPath,
            string uriTemplate, string bodyParameter, bool bodyIsFile,
            bool responseIsFile, Type resourceType, string responseContentType, bool canPartialUpdate, bool isPublic,
            FileContentType[] acceptableFileContentTypes)
        {
            // A new instance starts invalid. IsValid has a public setter so it can be set later,
            // and FormatReponse lists only methods where it is true.
            IsValid = false;

            Method = method;
            ID = id;
            StandardID = standardID;
            // A method without a declaring type gets its bare name without a dot prefix.
            MethodFullName = (method.DeclaringType != null ? method.DeclaringType.FullName + "." : string.Empty) + Method.Name;
            HTTPMethod = httpMethod;
            RootPath = rootPath;
            URITemplate = uriTemplate;
            BodyParameter = bodyParameter;
            BodyIsFile = bodyIsFile;
            ResponseIsFile = responseIsFile;
            PathParts = new List<PathPart>();
            QueryParameters = new Dictionary<string, QueryParameter>();
            ResourceType = resourceType;
            ResponseContentType = responseContentType;
            CanPartialUpdate = canPartialUpdate;
            IsPublic = isPublic;
            AcceptableFileContentTypes = acceptableFileContentTypes;
        }

        public bool IsValid { get; set; }

        public MethodInfo Method { get; }

        public string MethodFullName { get; }

        public Guid ID { get; set; }

        public Guid StandardID { get; set; }

        public HTTPMethod HTTPMethod { get; }

        public string RootPath { get; }

        public string URITemplate { get; }

        public string BodyParameter { get; }

        public bool HasBodyParameter => !string.IsNullOrEmpty(BodyParameter);

        public bool BodyIsFile { get; }

        public bool ResponseIsFile { get; }

        public IList<PathPart> PathParts { get; set; }

        public IDictionary<string, QueryParameter> QueryParameters { get; set; }

        public Type ResourceType { get; }

        public string ResponseContentType { get; }

        public bool CanPartialUpdate { get; }

        public bool IsPublic { get; }

        public FileContentType[] AcceptableFileContentTypes { get; }

        /// <summary>
        /// Returns true when the query string has no fewer entries than the required parameters and
        /// no more than all parameters. With 1 required and 3 in total, counts 0 and 4 give false, and
        /// 1 to 3 give true.
        /// </summary>
        public bool PotentialQueryStringMatch(System.Collections.Specialized.NameValueCollection queryString)
        {
            if (QueryParameters == null)
                return queryString.Count == 0;

            return !((queryString.Count < QueryParameters.Count(x => !x.Value.IsOptional)) ||
                (queryString.Count > QueryParameters.Count));
        }

        /// <summary>
        /// Two methods match if they have the same number of query parameter and the parameter
        /// values match, if expected.
        /// To determine equality, we need to figure out which methodA has non-optional query parameters,
        /// and if methodB doesnt have them (the same) then we can immediately determine that they dont match.
        /// Example:
        /// METHOD A: GET '/ping'
        /// METHOD B: GET '/ping?ourOnlyParameter='...' and value matches and type is correct
        /// Then we cant be sure that they are 'equal' (pun intended) since there is nothing to allow a callout
        /// for MethodB when ping with a query has been called (no query parameter).
        /// Checks are done:
        /// First for methodA parameters against methodB. We already know that if methodA has required parameters, and methodB does not have
        /// a parameter with the same name, these methods are not ambiguous. (theyre NOT the same)
        /// secondly, if optional parameters exist for either of the parameters with the same name, they must be of the same type
        /// and have the same value. 
        /// </summary>
        /// <param name="methodA">The ParsedMethod to check with</param>
        /// <param name="methodB">The ParsedMethod to check against</param>
        /// <param name="doReverseCheck">Should the check be done as a reverse check too</param>
        /// <returns>True if the parameter signatures are distinct (they are NOT the same)</returns>
        public static bool DistinctQueryParameterSignature(ParsedMethod methodA, ParsedMethod methodB, bool doReverseCheck = true)
        {
            // A method without a query parameter collection is distinct only from one that has a
            // collection, even an empty one. Two null collections count as the same signature.
            if (methodA.QueryParameters == null)
            {
                return methodB.QueryParameters != null; //Distinct only if methodB.QueryParameters is not null
            }
            if (methodB.QueryParameters == null)
            {
                return true;
            }
            // Differing counts of required parameters settle the question at once. With A
            // requiring {id} and B requiring {id, name}, the counts 1 and 2 differ, so the result
            // is true without comparing names.
            if (methodA.QueryParameters.Count(qp => !qp.Value.IsOptional) != methodB.QueryParameters.Count(qp => !qp.Value.IsOptional))
            {
                return true;
            }

            //The main check. See: "Checks are done". Ensure that every required parameter from methodA has a matching parameter in methodB.
            foreach (var parameterA in methodA.QueryParameters.Values)
            {
                QueryParameter parameterB;
                if (!methodB.QueryParameters.TryGetValue(parameterA.Name, out parameterB))
                {
                    // A missing optional parameter cannot tell the two apart, because a request
                    // may simply leave it out.
                    if (parameterA.IsOptional)
                        continue;
                    return true; //Distinct since methodB lacks a parameter that is required by methodA.
                }

                // A parameter with an identifier is a typed placeholder, while one without it
                // carries a fixed literal value. The branches below compare placeholder with
                // placeholder by type, placeholder with literal by convertibility, and literal
                // with literal by text.
                if (parameterA.HasIdentifier)
                {
                    if (parameterB.HasIdentifier)
                    {
                        // Two placeholders of different types separate the methods, e.g. int
                        // against Guid. Two placeholders of the same type cannot be separated by
                        // this parameter.
                        if (parameterA.Type != parameterB.Type)
                        {
                            return true;
                        } 
                    }
                    else if (!Converter.CanConvertValue(parameterB.Value, parameterA.Type))
                    {
                        return true;
                    }
                }
                else if (parameterB.HasIdentifier)
                {
                    if (!Converter.CanConvertValue(parameterA.Value, parameterB.Type)) //Only need to check if the value can be converted to the type of parameterB since the type is unknown in 'parameterA'
                    {
                        return true;
                    }
                }
                else if (parameterA.Value != parameterB.Value) //No 'Id's defined on the parameters. Check the direct value.
                {
                    return true;
                }
            }
            // The reverse call passes false so that the recursion stops after one swap. The
            // methods are distinct if either direction finds a difference.
            return doReverseCheck ? DistinctQueryParameterSignature(methodB, methodA, false) : false;
        }

        [DebuggerDisplay("ParsedMethod.PathPart: Value={Value}, Id={Identifier}")]
        public class PathPart : IParameterIdentifier
        {
            public PathPart()
            {
                Value = null;
                Identifier = null;
                Type = null;
            }

            public string Value { get; set; }

            public string Identifier { get; set; }

            public Type Type { get; set; }

            public bool HasIdentifier => Identifier != null;

            /// <summary>
            /// Type is compared by reference, which is the same as equality for runtime Type
            /// objects.
            /// </summary>
            protected bool Equals(PathPart other)
            {
                return string.Equals(Value, other.Value) && string.Equals(Identifier, other.Identifier) && Type == other.Type;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                    return false;
                if (ReferenceEquals(this, obj))
                    return true;
                if (obj.GetType() != GetType())
                    return false;
                return Equals((PathPart)obj);
            }

            /// <summary>
            /// 397 is an odd prime multiplier that spreads the field hashes. unchecked lets the
            /// products wrap around instead of throwing on overflow. Null fields contribute 0.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    int hashCode = (Value != null ? Value.GetHashCode() : 0);
                    hashCode = (hashCode*397) ^ (Identifier != null ? Identifier.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (Type != null ? Type.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }

        public class QueryParameter : IParameterIdentifier
        {
            public QueryParameter()
            {
                Name = null;
                Value = null;
                Identifier = null;
                Type = null;
                IsOptional = false;
            }

            public string Name { get; set; }

            public bool IsOptional { get; set; }

            public string Value { get; set; }

            public string Identifier { get; set; }

            public Type Type { get; set; }

            public bool HasIdentifier => Identifier != null;

            protected bool Equals(QueryParameter other)
            {
                // Every field, including IsOptional, takes part in equality, so the same name with
                // a different optional flag gives unequal parameters. GetHashCode below hashes the
                // same fields to keep the two consistent.
                return string.Equals(Name, other.Name) && IsOptional.Equals(other.IsOptional) && string.Equals(Value, other.Value) && string.Equals(Identifier, other.Identifier) && Equals(Type, other.Type);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                    return false;
                if (ReferenceEquals(this, obj))
                    return true;
                if (obj.GetType() != GetType())
                    return false;
                return Equals((QueryParameter)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    int hashCode = (Name != null ? Name.GetHashCode() : 0);
                    hashCode = (hashCode*397) ^ IsOptional.GetHashCode();
                    hashCode = (hashCode * 397) ^ (Value != null ? Value.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (Identifier != null ? Identifier.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (Type != null ? Type.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }

        internal interface IParameterIdentifier
        {
            string Value { get; set; }
            string Identifier { get; set; }
            bool HasIdentifier { get; }
            Type Type { get; set; }
        }
    }

    /// <summary>
    /// The AboutAPIEndpointUtil class provides a method for formatting parsed methods into a readable format.
    /// </summary>
    public static class AboutAPIEndpointUtil
    {
        private const string JSON = "JSON";

        /// <summary>
        /// Create a list of description on the parsedMethods
        /// </summary>
        /// <param name="parsedMethods">methods to include</param>
        /// <param name="serverRootPath">root path of the REST API endpoints</param>
        /// <param name="orderByFunc">func to sort the methods</param>
        /// <param name="extended">false to only generated a compact description</param>
        /// <param name="method">filtering of methods</param>
        /// <param name="format">json or other formatting of resulting strings</param>
        /// <returns>formatted list of methods</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.String.ToUpper")]
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.String.ToLower")]
        public static List<string> FormatReponse(this IEnumerable<ParsedMethod> parsedMethods, string serverRootPath, Func<ParsedMethod, bool> orderByFunc, bool extended = false, string method = null, string format = null)
        {
            // A null source yields an empty list rather than throwing.
            if (parsedMethods == null)
            {
                return new List<string>();
            }

            const string subKey = "resource";
            // Only valid methods are listed. The optional method filter compares the HTTP verb
            // name case-insensitively. The sort keys are the caller's key first, then the
            // lower-cased path without the server root, then the verb.
            var descriptions = parsedMethods
                  .Where(parsedMethod => parsedMethod.IsValid)
                  .Where(
                      parsedMethod =>
                          string.IsNullOrEmpty(method) ||
                          parsedMethod.HTTPMethod.ToString().Equals(method, StringComparison.CurrentCultureIgnoreCase))
                  .OrderBy(orderByFunc)
                  .ThenBy(parsedMethod => RESTEngine.RemoveDoubleSlashes(parsedMethod.RootPath + "/" + parsedMethod.URITemplate).TrimEnd('/').ToLower())
                  .ThenBy(parsedMethod => parsedMethod.HTTPMethod.ToString())
                  .Select(parsedMethod => new
                  {
                      Method =
                          parsedMethod.HTTPMethod.ToString().ToUpper(),
                      Path = RESTEngine.RemoveDoubleSlashes(serverRootPath + parsedMethod.RootPath + "/" + parsedMethod.URITemplate).TrimEnd('/').ToLower(),
                      Extended =
                          extended ? "[" + subKey + "=" + GetResourceVariant(parsedMethod.Method.DeclaringType) + ", bodytype=" + GetBodyParameterType(parsedMethod).GetPrettyName() + ", returntype=" + parsedMethod.Method.ReturnType.GetPrettyName() + (parsedMethod.QueryParameters.Count(x => x.Value.IsOptional) > 0 ? ", optional=" + parsedMethod.QueryParameters.Values.Where(x => x.IsOptional).Aggregate(string.Empty, (x, y) => x + ";" + y.Name).Trim(';') : string.Empty) + "]" : string.Empty
                  })
                  .ToList();
            // The format is compared to "JSON" case-insensitively. Any other value, or null, gives
            // aligned plain text.
            if (format != null && format.ToUpper() == JSON)
            {
                // Camel casing turns the anonymous properties into "method", "path" and "extended"
                // in each JSON line.
                var settings = new Newtonsoft.Json.JsonSerializerSettings { ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver() };
                return descriptions.Select(x => Newtonsoft.Json.JsonConvert.SerializeObject(x, settings)).ToList();
            }
            // Each column is padded to its widest entry plus two spaces. With verbs GET and
            // DELETE, GET gets 6-3+2=5 spaces and DELETE gets 2. The maxima are evaluated per
            // element, so an empty list returns empty without calling Max on nothing.
            return descriptions.Select(x => x.Method + new string(' ', descriptions.Select(y => y.Method.Length).Max() - x.Method.Length + 2) + x.Path + (extended ? new string(' ', descriptions.Select(y => y.Path.Length).Max() - x.Path.Length + 2) + x.Extended : string.Empty)).ToList();
        }

        /// <summary>
        /// Returns "generated" when the type has a ModelType property. For an interface, it returns
        /// "generated" when any type in the interface's own assembly that implements it has that
        /// property. Everything else, including null, is "manual".
        /// </summary>
        private static string GetResourceVariant(Type resourceType)
        {
            if (resourceType == null)
            {
                return "manual";
            }

            Func<Type, bool> hasConstructorViewModelType = type => type.GetProperty("ModelType") != null;
            // Calling GetTypes on the interface's assembly loads every type in it, which makes
            // this check costly for large assemblies.
            if ((resourceType.IsInterface
                ? resourceType.Assembly.GetTypes().Where(x => x.GetInterface(resourceType.FullName) != null).Any(hasConstructorViewModelType)
                : hasConstructorViewModelType(resourceType))
                == false)
            {
                return "manual";
            }

            return "generated";
        }

        /// <summary>
        /// A null BodyParameter reports void. Otherwise, BodyParameter must name a parameter of
        /// Method, or First throws InvalidOperationException.
        /// </summary>
        private static Type GetBodyParameterType(ParsedMethod parsedMethod)
        {
            if (parsedMethod.BodyParameter == null)
            {
                return typeof(void);
            }
            return parsedMethod.Method.GetParameters().First(x => x.Name == parsedMethod.BodyParameter).ParameterType;
        }
    }
}
