/*
 * Locker.Lock throws this exception when the monitor cannot be entered within the timeout. The
 * constructors pass a message, an inner exception or serialization data through to the base
 * Exception.
 */
using System;


namespace SOLTALIX.Threading
{
    [Serializable]
    public class LockTimeoutException : Exception
    {
        //
        // For guidelines regarding the creation of new exception types, see
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconerrorraisinghandlingguidelines.asp
        // and
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dncscol/html/csharp07192001.asp
        //

        public LockTimeoutException()
        {
        }

        public LockTimeoutException(string message) : base(message)
        {
        }

        public LockTimeoutException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that goes with the Serializable attribute and rebuilds the
        /// exception from stored data.
        /// </summary>
        protected LockTimeoutException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
