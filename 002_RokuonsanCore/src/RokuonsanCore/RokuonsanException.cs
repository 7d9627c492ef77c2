/*
 * Application exception built on CheckedException. With a message and an inner exception, the two
 * messages are joined by CRLF, so innerException must not be null.
 */
using System;
using DorteRa.Core;

namespace RokuonsanCore
{
    public class RokuonsanException : CheckedException
    {
        public RokuonsanException(string message, Exception innerException)
            : base(message + "\r\n" + innerException.Message, innerException)
        {
        }

        public RokuonsanException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        public RokuonsanException(string message)
            : base(message)
        {
        }
    }
}
