namespace Garvovex.Burn.Common.EventArg
{
    /// <summary>
    /// Event data carrying the text of a detailed MSI message.
    /// </summary>
    public class DetailedMsiMessageEventArgs : System.EventArgs
    {
        /// <summary>
        /// Value for Detailed message, not for Basic message.
        /// </summary>
        public string DetailedMessage { get; set; }

        public DetailedMsiMessageEventArgs(string detailedMessage)
        {
            DetailedMessage = detailedMessage;
        }
    }
}
