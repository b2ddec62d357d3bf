namespace SelneTro.Communication.Communication.Proxy
{
    /// <summary>
    /// Ok is zero, so a default value permits anonymous access.
    /// </summary>
    public enum SubpathAnonymousAccess
    {
        /// <summary>
        /// Anonymous access is okay
        /// </summary>
        Ok,

        /// <summary>
        /// The request is not allowed for anonymous users
        /// </summary>
        NotOk,

        /// <summary>
        /// The path is not related to a specific user. The result of the request depends on the AnonymousController for the subpath
        /// </summary>
        DoNotForce
    }
}
