namespace YamlDotNet.Core
{
    using System;

    /// <summary>
    /// The exception that is thrown when there is an error during the emission of a stream of YAML events
    /// </summary>
    [Serializable]
    internal class YamlException : Exception
    {
        /// <summary>
        /// Gets the start of the error.
        /// </summary>
        /// <value>The start of the error.</value>
        public Mark Start { get; private set; }

        /// <summary>
        /// Gets the end of the error.
        /// </summary>
        /// <value>The end of the error.</value>
        public Mark End { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="YamlException"/> class.
        /// </summary>
        public YamlException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="YamlException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public YamlException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="YamlException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public YamlException(Mark start, Mark end, string message)
            : this(start, end, message, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="YamlException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public YamlException(Mark start, Mark end, string message, Exception inner) :
            base(String.Format("({0}) - ({1}): {2}", start, end, message), inner)
        {
            // The message already carries both positions as "(start) - (end): message". Start and
            // End keep them separately for callers that need the positions themselves.
            // Constructors without marks leave both at their default value.
            Start = start;
            End = end;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="YamlException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public YamlException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
