/*
 * Signs log data with a digester that the given provider builds once, in the constructor, from the
 * given parameters; each Digest call returns that digester's signature of the input.
 */
using SelneTro.Common.Security.Cryptography;
using SelneTro.Logging;
using System;

namespace SelneTro.Common.Security.Logging
{
    public class LoggingSignatureAlgortihm : ILoggingSignatureAlgortihm
    {
        private readonly ILoggingDigester _logFileDigester;
        public LoggingSignatureAlgortihm(Func<LoggingDigesterParameters, ILoggingDigester> loggingDigesterProvider, LoggingDigesterParameters loggingDigesterParameters)
        {
            _logFileDigester = loggingDigesterProvider.Invoke(loggingDigesterParameters);
        }
        public byte[] Digest(byte[] input)
        {
            return _logFileDigester.CreateSignature(input);
        }
    }
}
