/*
 * Maps content-type strings to serializer instances created once in the static constructor. Only
 * "application/json" is registered, backed by one shared JSONSerializer.
 */
using System.Collections.Generic;
using System.Linq;
using SelneTro.ExtendedFramework.Collections;

namespace SelneTro.Common.Serialization
{
    public static class ContentTypeSerializers
    {
        private static readonly ReadOnlyDictionary<string, ISerializer> _byContentType;

        static ContentTypeSerializers()
        {
            _byContentType = new ReadOnlyDictionary<string, ISerializer>(
                new Dictionary<string, ISerializer>
                {
                    {"application/json", new JSONSerializer()}
                });
        }

        public static ISerializer JSON { get { return GetSerializerByContentType("application/json"); } }

        public static ISerializer GetSerializerByContentType(string contentType)
        {
            // Each ';'-separated segment is looked up as it stands, without trimming. So
            // "application/json; charset=utf-8" matches on its first segment, and null is returned
            // when no segment matches.
            return contentType.Split(';')
                .Where(acceptType => _byContentType.ContainsKey(acceptType))
                .Select(acceptType => _byContentType[acceptType])
                .FirstOrDefault();
        }

        public static bool ContentTypeIsSupported(string contentType)
        {
            return contentType.Split(';').Any(acceptType => _byContentType.ContainsKey(acceptType));
        }
    }
}
