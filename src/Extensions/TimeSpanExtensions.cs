/*
 * Steps a TimeSpan by one second and tests its sign. Dec holds only at exactly zero, so a span of
 * half a second still steps down to minus half a second.
 */
using System;

namespace SOLTALIX.Extensions
{
    public static class TimeSpanExtensions
    {
        public static TimeSpan Inc (this TimeSpan timeSpan)
        {
            return timeSpan.Add( TimeSpan.FromSeconds(1));
        }

        public static TimeSpan Dec (this TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero)
            {
                return timeSpan;
            }

            return timeSpan.Add (TimeSpan.FromSeconds (-1));
        }

        public static bool IsPositive (this TimeSpan timeSpan)
        {
            return timeSpan > TimeSpan.Zero;
        }
    }
}
