namespace YamlDotNet.Core
{
    using System;

    /// <summary>
    /// The exception that is thrown when there is a syntax error
    ///             during the emission of a stream of YAML events.
    /// </summary>
    [Serializable]
    internal class SyntaxErrorException : YamlException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxErrorException"/> class.
        /// </summary>
        public SyntaxErrorException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxErrorException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public SyntaxErrorException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxErrorException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="start">The start position of the error.</param>
        /// <param name="end">The end position of the error.</param>
        public SyntaxErrorException(Mark start, Mark end, string message)
            : base(start, end, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxErrorException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public SyntaxErrorException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
