/*
 * Locker.Lock returns this disposable token, and disposing it releases the lock.
 */
using System;


namespace SOLTALIX.Threading
{
    public struct LockToken : IDisposable
    {
        private Locker locker;

        public LockToken(Locker locker)
        {
            this.locker = locker;
        }

        public void Dispose()
        {
            if (locker != null)
            {
                this.locker.Unlock();
                // Clearing the field turns any later Dispose call into a no-op.
                this.locker = null;
            }
        }
    }
}
