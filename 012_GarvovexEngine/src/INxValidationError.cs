using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Error object indicating errors in open communication. Contains a numerical error code.
	/// </summary>
	[JsonObject]
	[ValueClass]
    public interface INxValidationError : IAbstractStructure
    {
		/// <summary>
		/// Error code (1-10).<br />
		/// For code <c>&lt;0</c> and <c>&gt;10</c> see <c>ExtendedMessage</c>
		/// </summary>
		[JsonProperty(PropertyName = "qErrorCode")]
		int ErrorCode { get; set; }
        
        /// <summary>
        /// Returned upon failures:<br/>
        /// <list type="bullet">
        /// <item>invalid syntax for open (<c>qError = 2, 6</c>)</item>
        /// <item>maximum number of user for selected license level reached (<c>qError = 7</c>)</item>
        /// <item>user is blocked by administrator (<c>qError = 8</c>)</item>
        /// </list>
        /// <para>Can also return internal description for unknown errors.</para>
        /// </summary>
		[JsonProperty(PropertyName = "qContext")]
		string Context { get; set; }

		/// <summary>
		/// Extended version of message string. Contain date/time stamp and possibly extended version of an internal error that can be reported to Garvovex. Might be localized.<br />
		/// NOTE: Not for object errors!
		/// </summary>
		[JsonProperty(PropertyName = "qExtendedMessage")]
		string ExtendedMessage { get; set; }
    }
}
