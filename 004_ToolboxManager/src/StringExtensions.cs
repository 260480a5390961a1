using System;
using System.IO;

namespace ToolboxManager
{
    public static class StringExtensions
    {
        /// <summary>
        /// A command-line argument without the blanks and quotes around it.
        /// </summary>
        public static string CleanArgument(this string argument)
        {
            return argument.Trim().Trim('"').Trim();
        }

        /// <summary>
        /// The full path, with environment variables expanded, as Visual Studio runs in another folder.
        /// </summary>
        public static string ExpandPath(this string path)
        {
            return Path.GetFullPath(Environment.ExpandEnvironmentVariables(path.CleanArgument()));
        }

        /// <summary>
        /// The exception's message followed by the messages of its inner exceptions.
        /// </summary>
        public static string ExToString(this Exception exception)
        {
            string text = exception.Message;
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
                text += "\n" + inner.Message;
            return text;
        }
    }
}
