using System;
using System.Runtime.Serialization;

namespace SOLTALIX.Database
{
    /// <summary>
    /// Occurs when entity has invalid schema for database.
    /// </summary>
    [Serializable]
    public class InvalidEntityTypeException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SOLTALIX.Database.InvalidEntityTypeException"/> class.
        /// </summary>
        public InvalidEntityTypeException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SOLTALIX.Database.InvalidEntityTypeException"/> class with a specified error
        ///  message.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        public InvalidEntityTypeException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SOLTALIX.Database.InvalidEntityTypeException"/> class with a specified
        /// error message and a reference to the inner exception that is the cause of this
        /// exception.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception. If the <paramref name="innerException"/> parameter
        ///  is not a null reference, the current exception is raised in a catch block that
        /// handles the inner exception.
        /// </param>
        public InvalidEntityTypeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SOLTALIX.Database.InvalidEntityTypeException"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="serializationInfo">
        /// The object that holds the serialized object data.
        /// </param>
        /// <param name="streamingContext">
        /// The contextual information about the source or destination.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="serializationInfo"/> object is null.
        /// </exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// The class name is null or <see cref="System.Exception.HResult"/> is zero (0).
        /// </exception>
        protected InvalidEntityTypeException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
