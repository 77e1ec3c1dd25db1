/*
 * Tests EbTimer's start, stop and interval reset, and that it refuses intervals that are not
 * positive. It also checks that Locker makes another thread time out while the lock is held and
 * refuses timeouts outside its range.
 */
using System;
using System.Threading;
using SOLTALIX.Threading;
using Xunit;

namespace SOLTALIX.Tests
{
    public class ThreadingTests
    {
        [Fact]
        public void TimerTicksAfterStartAndNotAfterStop()
        {
            // Until Start is called the timer must not tick, which the 100 ms sleep below checks.
            var timer = new EbTimer(TimeSpan.FromMilliseconds(20));
            int ticks = 0;
            var ticked = new ManualResetEventSlim();
            // The callback may run on the timer's own thread, so the count uses Interlocked and
            // the event signals the test.
            timer.Elapsed.Subscribe(e =>
                {
                    Interlocked.Increment(ref ticks);
                    ticked.Set();
                });

            Thread.Sleep(100);
            Assert.Equal(0, ticks);

            timer.Start();
            Assert.True(ticked.Wait(TimeSpan.FromSeconds(5)));
            timer.Stop();
            // Waiting after Stop lets a tick already in progress finish before the count is
            // sampled.
            Thread.Sleep(100);
            int stoppedAt = ticks;
            Thread.Sleep(200);
            Assert.Equal(stoppedAt, ticks);

            ticked.Reset();
            // Reset changes the interval, and a later Start resumes ticking.
            timer.Reset(TimeSpan.FromMilliseconds(10));
            timer.Start();
            Assert.True(ticked.Wait(TimeSpan.FromSeconds(5)));
            timer.Stop();
        }

        [Fact]
        public void TimerRefusesAnIntervalThatIsNotPositive()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new EbTimer(TimeSpan.Zero));
            Assert.Throws<ArgumentOutOfRangeException>(() => new EbTimer().Reset(TimeSpan.FromSeconds(-1)));
        }

        /// <summary>
        /// Tries the lock on a separate thread so it competes with a lock held by the test thread.
        /// Returns the exception thrown, or null if the lock was taken and released.
        /// </summary>
        private static Exception LockOnAnotherThread(Locker locker)
        {
            Exception error = null;
            var thread = new Thread(() =>
                {
                    try
                    {
                        locker.Lock().Dispose();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                });
            thread.Start();
            thread.Join();
            return error;
        }

        [Fact]
        public void SecondThreadTimesOutWhileTheLockIsHeld()
        {
            var locker = new Locker(50);
            using (locker.Lock())
            {
                // While the using block holds the lock, the other thread's attempt fails with
                // LockTimeoutException. After disposal releases the lock, the attempt succeeds.
                Assert.IsType<LockTimeoutException>(LockOnAnotherThread(locker));
            }

            Assert.Null(LockOnAnotherThread(locker));
        }

        [Fact]
        public void LockTimeoutsOutsideTheirRangeAreRefused()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new Locker(-2));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Locker().Lock(-2));
        }
    }
}
