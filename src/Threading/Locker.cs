/*
 * Guards a private monitor object and hands out LockToken values, so callers can release it with a
 * using block. Lock enters the monitor with the given or default timeout in milliseconds and
 * throws LockTimeoutException when that time runs out. Unlock exits the monitor, and
 * LockToken.Dispose calls Unlock. The nested Validator checks timeouts and accepts zero, positive
 * values and -1 (Timeout.Infinite).
 */
using System;
using System.Globalization;
using System.Threading;


namespace SOLTALIX.Threading
{
    public sealed class Locker
    {
        private readonly int defaultTimeout;

        /// <summary>
        /// Waits forever, as with Monitor.TryEnter's infinite timeout.
        /// </summary>
        public Locker() : this(Timeout.Infinite)
        {
        }

        /// <summary>
        /// The lock object is private, so outside code cannot take the same monitor.
        /// </summary>
        private readonly object monitor = new object();

        public Locker(int defaultTimeout)
        {
            Validator.ValidateDefaultTimeout(defaultTimeout);

            this.defaultTimeout = defaultTimeout;
        }

        public LockToken Lock()
        {
            return this.Lock(this.defaultTimeout);
        }

        public LockToken Lock(int timeout)
        {
            Validator.ValidateTimeout(timeout);
            // A timeout of 0 makes a single attempt without waiting, and -1 waits until the lock
            // is free.
            if (!Monitor.TryEnter(this.monitor, timeout))
            {
                throw new LockTimeoutException("Failed to acquire the lock.");
            }
            return new LockToken(this);
        }

        public void Unlock()
        {
            // Monitor.Exit throws if the calling thread does not hold the monitor, so Unlock must
            // run on the thread that took the lock.
            Monitor.Exit(this.monitor);
        }

        private static class Validator
        {
            private const string DefaultTimeoutOutOfRange = @"Default timeout for locker must be in range [-1; {0}]";
            private const string TimeoutOutOfRange = @"Timeout for lock operation must be in range [-1; {0}]";

            public static void ValidateDefaultTimeout(int defaultTimeout)
            {
                InternalValidateTimeout(defaultTimeout, "defaultTimeout", DefaultTimeoutOutOfRange);
            }

            public static void ValidateTimeout(int timeout)
            {
                InternalValidateTimeout(timeout, "timeout", TimeoutOutOfRange);
            }

            private static void InternalValidateTimeout(int timeout, string paramName, string errorTemplate)
            {
                if (timeout < 0 && timeout != Timeout.Infinite)
                {
                    string error = string.Format(CultureInfo.InvariantCulture, errorTemplate, int.MaxValue);
                    throw new ArgumentOutOfRangeException(paramName, error);
                }
            }
        }
    }
}
