namespace Garvovex.Burn.App.Common
{
    using System;

    /// <summary>
    /// A user validation failed exception.
    /// </summary>
    public class UserValidationFailedException : Exception
    {
        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserValidationFailedException"/> class.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="message">The message.</param>
        public UserValidationFailedException(string user, string message) : base(message)
        {
            // The message goes to the base Exception and the user separately to UserName, so
            // handlers can show which account was rejected. UserName stays settable and may be
            // null.
            UserName = user;
        }
    }
}
