/*
 * Marks a method as a REST endpoint and carries its routing and body/response settings. The
 * constructor sets defaults: undefined HTTP method, enabled and public, no file body or response,
 * no partial update and an empty accepted-content-type list.
 */
using System;

namespace SelneTro.Common.Communication.REST.Server
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RESTMethodAttribute : Attribute
    {
        private string _uriTemplate;
        private string _bodyParameter;

        public RESTMethodAttribute()
        {                        
            // Both IDs start as the string form of default(Guid), so they are never null unless
            // set to null.
            ID = default(Guid).ToString();
            StandardID = default(Guid).ToString();
            Method = HTTPMethod.Undefined;
            URITemplate = null;
            BodyParameter = null;
            Enabled = true;
            BodyIsFile = false;
            ResponseIsFile = false;
            CanPartialUpdate = false;
            Public = true;
            AcceptableFileContentTypes = new FileContentType[] { };
        }        
        public string ID { get; set; }
        public string StandardID { get; set; }
        public HTTPMethod Method { get; set; }
        public string URITemplate 
        { 
            get 
            { 
                return _uriTemplate; 
            }
            set
            {
                // Strips every leading slash, so "/api/items" and "//api/items" both become
                // "api/items"; null stays null.
                _uriTemplate = value?.TrimStart('/');                
            }
        }
        public string BodyParameter 
        { 
            get
            {
                return _bodyParameter;
            }
            set
            {
                // An empty string becomes null, so callers need only check for null.
                _bodyParameter = string.IsNullOrEmpty(value) ? null : value;
            }
        }            
        public bool Enabled { get; set; }
        public bool BodyIsFile { get; set; }
        public bool ResponseIsFile { get; set; }        
        public string ResponseContentType { get; set; }        
        public bool CanPartialUpdate { get; set; }
        public bool Public { get; set; }
        public FileContentType[] AcceptableFileContentTypes { get; set; }
    }
}
