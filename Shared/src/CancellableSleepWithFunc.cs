/*
 * Sleeps in steps like CancellableSleep, but asks a caller-supplied predicate instead of a token
 * whether to stop.
 */
using System;
using System.Threading;

namespace Shared
{
    public class CancellableSleepWithFunc
    {
        private readonly Func<bool> shouldStopFunc;

        public CancellableSleepWithFunc(Func<bool> shouldStopFunc)
        {
            this.shouldStopFunc = shouldStopFunc;
        }

        /// <summary>
        /// The predicate is called before every step, and at least once even when the timeout is
        /// zero.
        /// </summary>
        public void Sleep(int millisecondsTimeout, int millisecondsBetweenChecksForShouldStop = 100)
        {
            var startTime = DateTime.Now;

            while (!shouldStopFunc() && (DateTime.Now - startTime).TotalMilliseconds < millisecondsTimeout)
            {
                Thread.Sleep(millisecondsBetweenChecksForShouldStop);
            }
        }
    }

}
