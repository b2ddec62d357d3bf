using System;
using SelneTro.Communication.Communication;

namespace SelneTro.Common.Communication.Server
{
    public static class HttpListenerRequestWrapperExtensions
    {
        public static bool IsSelneTroAppContentType(this IHttpListenerRequestWrapper request)
        {
            // Exact match, ignoring case, so a charset or any other parameter makes this false.
            return string.Equals(request.ContentType, HttpConstants.CONTENT_TYPE_SELNETRO_APP, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A multipart/form-data body with its boundary.</summary>
        public static bool IsMultipartFormDataContentType(this IHttpListenerRequestWrapper request)
        {
            // Prefix match, since the header carries a boundary parameter. A missing header gives
            // false.
            return request.ContentType?.StartsWith(HttpConstants.CONTENT_TYPE_MULTIPART_FORMDATA, StringComparison.OrdinalIgnoreCase) == true;
        }
    }
}
