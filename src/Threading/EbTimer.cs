/*
 * Wraps a System.Timers.Timer so its Elapsed event can be consumed as an IObservable sequence of
 * ElapsedEventArgs. The constructor only creates the timer, so ticks arrive after Start is called,
 * Reset changes the period, and Stop halts the ticks.
 */
namespace SOLTALIX.Threading
{
    using System;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Timers;

    public class EbTimer
    {
        private TimeSpan interval;
        private readonly Timer timer;
        private readonly IObservable<ElapsedEventArgs> elapsed;

        public EbTimer()
            : this(TimeSpan.FromMinutes(1))
        {
        }

        public EbTimer(TimeSpan interval)
        {
            // Zero or negative intervals are rejected here and in Reset, because the timer needs a
            // positive millisecond period.
            if (interval <= TimeSpan.Zero)
            {
                throw new ArgumentOutOfRangeException("interval");
            }

            this.interval = interval;

            timer = new Timer(this.interval.TotalMilliseconds);

            // The handler is attached to timer.Elapsed for each subscription and detached when
            // that subscription is disposed; only the EventArgs are passed on, and the sender is
            // dropped.
            elapsed = Observable.FromEventPattern<ElapsedEventHandler, ElapsedEventArgs>(handler => (s, args) => handler(s, args), e => timer.Elapsed += e, e => timer.Elapsed -= e)
                .Select(args => args.EventArgs);
        }

        public IObservable<ElapsedEventArgs> Elapsed
        {
            get { return elapsed; }
        }

        public void Reset(TimeSpan newinterval)
        {
            if (newinterval <= TimeSpan.Zero)
            {
                throw new ArgumentOutOfRangeException("newinterval");
            }

            this.interval = newinterval;
            timer.Interval = interval.TotalMilliseconds;
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }
    }
}
