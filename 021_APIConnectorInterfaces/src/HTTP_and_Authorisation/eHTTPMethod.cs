namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
	/// <summary>
	/// The HTTP Method to invoke when making an HTTP request
	/// </summary>
	public enum eHTTPMethod
	{
        /// <summary>
        /// The numbers are fixed explicitly so that stored or serialised values keep their meaning.
        /// </summary>
        POST = 0,
        GET = 1,
        PUT = 2,
        DELETE = 3,
        FILE = 4,
        PATCH = 5,
        HEAD = 6
	}
}
