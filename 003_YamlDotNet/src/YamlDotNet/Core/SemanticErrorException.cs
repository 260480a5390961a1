namespace YamlDotNet.Core
{
    using System;

    /// <summary>
    /// The exception that is thrown when there is an error in the semantic
    ///             processing of a stream of YAML events
    /// </summary>
    [Serializable]
    internal class SemanticErrorException : YamlException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SemanticErrorException"/> class.
        /// </summary>
        public SemanticErrorException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SemanticErrorException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public SemanticErrorException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SemanticErrorException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public SemanticErrorException(Mark start, Mark end, string message) : base(start, end, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SemanticErrorException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public SemanticErrorException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
