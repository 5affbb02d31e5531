using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security;

namespace teste
{
    /// <summary>
    /// The exception that is thrown when there is an error processing JSON text.
    /// </summary>
    public class JsonReaderCustomizedException : Exception
    {
        #region Constructors
        /// <summary>
        /// Constructs a new <see cref="JsonReaderCustomizedException"/> instance.
        /// </summary>
        public JsonReaderCustomizedException()
        {
        }

        /// <summary>
        /// Constructs a new <see cref="JsonReaderCustomizedException"/> instance with the specified error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public JsonReaderCustomizedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="JsonReaderCustomizedException"/> instance with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception,
        /// or a null reference if no inner exception is specified.
        /// </param>
        public JsonReaderCustomizedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
