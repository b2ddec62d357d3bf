/*
 * Event data holding the exception behind a communication failure; handlers may replace it.
 */
using System;

namespace SelneTro.JsonRpc
{
    public class CommunicationErrorEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
 
        protected internal CommunicationErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }
}
