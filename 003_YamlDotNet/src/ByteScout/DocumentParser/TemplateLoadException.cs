using System;

namespace ByteScout.DocumentParser
{
    internal class TemplateLoadException : Exception
    {
        public TemplateLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
