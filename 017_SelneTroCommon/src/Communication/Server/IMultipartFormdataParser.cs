namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// The responsibility of this type is to be able to parse a Formdata Multipart from a Http Request
    /// </summary>
    public interface IMultipartFormdataParser
    {
        // example:
        // string contentType = @"multipart/form-data; boundary=""----------------------------etyrth14b4nakfhkjbnvcmg""";
        // string requestBodyTemp = @"------------------------------etyrth14b4nakfhkjbnvcmg
        // Content-Disposition: attachment; filename=""myname.jpg""
        // Content-Type: image/jpeg
        // 
        // [bytes of image]
        // ------------------------------etyrth14b4nakfhkjbnvcmg
        // Content-Disposition: attachment; filename=""myname.png""
        // Content-Type: image/png
        // 
        // [bytes of image]
        // ------------------------------etyrth14b4nakfhkjbnvcmg--";
        // byte[] requestBodyBytes = Encoding.Unicode.GetBytes(requestBodyTemp);
        // MemoryStream sourceStream = new MemoryStream(requestBodyBytes);
        IFormdataContainer GetFormdataContainer(IHttpListenerRequestWrapper httpRequest);
    }
}
