/*
 * Sleeps in short steps and returns early once the token given to the constructor is cancelled.
 */
using System;
using System.Threading;

namespace Shared
{
    public class CancellableSleep
    {
        private readonly CancellationToken cancellationToken;

        public CancellableSleep(CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Checks the token and the elapsed time before each step, so the wait can overshoot by up
        /// to one step. A 250 ms timeout in steps of 100 sleeps about 300 ms.
        /// </summary>
        public void Sleep(int millisecondsTimeout, int millisecondsBetweenChecksForShouldStop = 100)
        {
            var startTime = DateTime.Now;

            while (!cancellationToken.IsCancellationRequested && (DateTime.Now - startTime).TotalMilliseconds < millisecondsTimeout)
            {
                Thread.Sleep(millisecondsBetweenChecksForShouldStop);
            }
        }

        /// <summary>
        /// Same loop, with the limit given as a TimeSpan.
        /// </summary>
        public void Sleep(TimeSpan timeout, int millisecondsBetweenChecksForShouldStop = 100)
        {
            var startTime = DateTime.Now;

            while (!cancellationToken.IsCancellationRequested && (DateTime.Now - startTime) < timeout)
            {
                Thread.Sleep(millisecondsBetweenChecksForShouldStop);
            }
        }

    }
}
