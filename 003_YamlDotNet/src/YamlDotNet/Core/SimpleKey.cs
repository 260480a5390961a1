namespace YamlDotNet.Core
{
    using System;

    using YamlDotNet.Core.Events;

    /// <summary>
    /// Represents a simple key.
    /// </summary>
    [Serializable]
    internal class SimpleKey
    {
        /// <summary>
        /// Holds a Cursor instance of its own. The four position getters below read from it on
        /// every access.
        /// </summary>
        private readonly Cursor cursor;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SimpleKey"/> is possible.
        /// </summary>
        /// <value><c>true</c> if this instance is possible; otherwise, <c>false</c>.</value>
        public bool IsPossible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a simple key is required (it is in block context and the current indentation level is 'column').
        /// </summary>
        /// <value><c>true</c> if this instance is required; otherwise, <c>false</c>.</value>
        public bool IsRequired { get; private set; }

        /// <summary>
        /// Gets or sets the number of tokens produced since the beginning of the stream that correspond to the key's starting position.
        ///             This information helps determine if the key is valid, since a key can only span a single line.
        /// </summary>
        /// <value>The index of the token number.</value>
        public int TokenNumber { get; private set; }

        /// <summary>
        /// Gets the index of the key in the input stream.
        /// </summary>
        /// <value>The index of the key.</value>
        public int Index
        {
            get { return cursor.Index; }
        }

        /// <summary>
        /// Gets the line of the key in the input stream.
        /// </summary>
        /// <value>The line of the key.</value>
        public int Line
        {
            get { return cursor.Line; }
        }

        /// <summary>
        /// Gets the column of the key in the input stream.
        /// </summary>
        /// <value>The column of the key.</value>
        public int LineOffset
        {
            get { return cursor.LineOffset; }
        }

        /// <summary>
        /// Gets the position of the key in the input stream.
        /// </summary>
        /// <value>The position of the key.</value>
        public Mark Mark
        {
            // Mark() is called on each read, so every access builds its Mark from the cursor's
            // current state.
            get { return cursor.Mark(); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleKey"/> class.
        /// </summary>
        public SimpleKey()
        {
            // Leaves IsPossible and IsRequired false and TokenNumber zero.
            cursor = new Cursor();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleKey"/> class.
        /// </summary>
        /// <param name="isPossible">if set to <c>true</c> the simple key is possible.</param>
        /// <param name="isRequired">if set to <c>true</c> the simple key is required.</param>
        /// <param name="tokenNumber">The token number of the key in the stream.</param>
        /// <param name="cursor">The position of the key in the stream.</param>
        public SimpleKey(bool isPossible, bool isRequired, int tokenNumber, Cursor cursor)
        {
            // IsPossible keeps a public setter so the scanner can rule the key out in place. The
            // other values are fixed here.
            IsPossible = isPossible;
            IsRequired = isRequired;
            TokenNumber = tokenNumber;
            // A new Cursor is built from the argument rather than keeping the caller's instance.
            this.cursor = new Cursor(cursor);
        }
    }
}
