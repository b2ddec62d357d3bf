using System;

namespace APIConnectorInterfaces.Exceptions
{
	/// <summary>
	/// The base type of all exceptions thrown explicitly by SelneTro Connectors
	/// </summary>
	public class APIConnectorException : Exception
	{
		private readonly object _sender;
		/// <summary>
		/// A null sender comes back as the string "null", never as null.
		/// </summary>
		public object Sender => _sender != null ? _sender : "null";

        private readonly string _detailedMessage;
        /// <summary>
        /// HasDetailedMessage is false both when no detailed message is given and when it is empty.
        /// </summary>
        public bool HasDetailedMessage => !string.IsNullOrEmpty(_detailedMessage);
		public string DetailedMessage => _detailedMessage;

        public AdditionalInfo AdditionalInfo { get; protected set; }

		public APIConnectorException(string message, object sender, AdditionalInfo additionalInfo = null) : base(message)
		{
			_sender = sender;
			AdditionalInfo = additionalInfo;
		}
		
		public APIConnectorException(string message, object sender, Exception exception, AdditionalInfo additionalInfo = null) : base(message, exception)
		{
			_sender = sender;
			AdditionalInfo = additionalInfo;
		}

		/// <summary>
		/// Create exception with a detailed message for Garvovex
		/// </summary>
		public APIConnectorException(string message, string detailedMessage, object sender, AdditionalInfo additionalInfo = null) : this(message, sender, additionalInfo)
		{
			_detailedMessage = detailedMessage;
		}

		/// <summary>
		/// Create exception with a detailed message for Garvovex
		/// </summary>
		public APIConnectorException(string message, string detailedMessage, object sender, Exception exception, AdditionalInfo additionalInfo = null) : this(message, sender, exception, additionalInfo)
		{
			_detailedMessage = detailedMessage;
		}
    }
}
