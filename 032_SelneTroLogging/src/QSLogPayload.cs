/*
 * Snapshot of one log entry, exposed through get-only properties. It copies the column values of
 * an ILogData into a dictionary, keeps the message, message id and exception, and builds one
 * StackTrace per exception in the InnerException chain, outermost first. PayloadJsonSerializer
 * relies on that order when labelling the outer and inner frame groups.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SelneTro.Logging
{
    public class QSLogPayload : IQSLogPayload
    {
        public QSLogPayload(ILogData logData, object message, Guid? msgId = null, Exception exception = null)
        {
            Message = message;

            // Columns stays null when no ILogData is given. A repeated header would make Add
            // throw.
            if (logData != null)
            {
                Columns = new Dictionary<string, string>();
                foreach (var column in logData.ColumnHeaders)
                {
                    Columns.Add(column, logData[column]);
                }
            }

            MessageId = msgId;
            Exception = exception;

            Exception outerException = exception;
            if (outerException != null)
            {
                // The true flag asks for file and line information, which appears only when debug
                // symbols are present.
                StackTrace = new List<StackTrace>() { new StackTrace(exception, true) };
                while (outerException.InnerException != null)
                {
                    StackTrace.Add(new StackTrace(outerException.InnerException, true));
                    outerException = outerException.InnerException;
                }
            }
            else
            {
                // Without an exception there are no frames, and the serializer writes no
                // StackTrace property.
                StackTrace = null;
            }
        }

        public Dictionary<string, string> Columns { get; }
        public object Message { get; }
        public Guid? MessageId { get; }
        public Exception Exception { get; }
        public List<StackTrace> StackTrace { get; }
    }
}
