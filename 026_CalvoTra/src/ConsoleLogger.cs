/*
 * Writes each log message, and the message of any exception, to standard output, ignoring type,
 * level and extra info; Shutdown does nothing.
 */
using GarvovexView.Qvx.QvxLibrary.Logging;
using System;
using System.Collections.Generic;

public class ConsoleLogger : ILogger
{
    public void Log(Type type, LoggingLevel level, string message, Exception exception, IDictionary<string, string> additionalInfo = null)
    {
        Console.WriteLine(message);
        if (exception != null)
        {
            Console.WriteLine(exception.Message);
        }
    }

    public void Shutdown()
    {
    }
}
