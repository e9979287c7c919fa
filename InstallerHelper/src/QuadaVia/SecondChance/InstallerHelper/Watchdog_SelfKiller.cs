/*
 * Runs a background thread that ends the whole process with exit code -1 once a set number of
 * milliseconds has passed, unless Stop is called first. Start creates the thread and passes it the
 * token of the shared CancellationTokenSource. Stop cancels that source and joins the thread.
 * Dispose releases the source, so it belongs after Stop, because Cancel on a disposed source
 * throws ObjectDisposedException.
 */
using System;
using System.Reflection;
using System.Threading;
using QuadaVia.SecondChance.Logging.Api;

namespace QuadaVia.SecondChance.InstallerHelper
{
    class Watchdog_SelfKiller : IDisposable
    {
        /// <summary>
        /// The time limit the elapsed time is measured against. With zero or a negative value the
        /// wait loop never runs, so without cancellation the process exits at once.
        /// </summary>
        readonly int countOfMillisecondsThisProcessIsAllowedToRun;

        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly CancellationTokenSource cancellationTokenSource = new System.Threading.CancellationTokenSource();

        private Thread thread = null;

        public Watchdog_SelfKiller(int countOfMillisecondsThisProcessIsAllowedToRun)
        {
            this.countOfMillisecondsThisProcessIsAllowedToRun = countOfMillisecondsThisProcessIsAllowedToRun;
        }

        public void Dispose()
        {
            this.cancellationTokenSource.Dispose();
        }

        public void Start()
        {
            this.thread = new Thread(new System.Threading.ParameterizedThreadStart(ThreadMain));
            this.thread.Start(cancellationTokenSource.Token);
        }

        public void Stop()
        {
            // Cancel comes before Join because the thread only checks the token every 250 ms, so
            // Join waits at most about one poll. The null check covers Stop being called without
            // Start.
            this.cancellationTokenSource.Cancel();
            if (this.thread != null)
            {
                this.thread.Join();
            }
        }

        private void ThreadMain(object obj)
        {
            CancellationToken cancellationToken = (CancellationToken)obj;

            // The clock starts when the thread starts, not when the process started, and uses
            // wall-clock time, so a system clock change shortens or lengthens the wait.
            DateTime timeOfProcessStart = DateTime.Now;
            while ((DateTime.Now - timeOfProcessStart).TotalMilliseconds < this.countOfMillisecondsThisProcessIsAllowedToRun
                    && cancellationToken.IsCancellationRequested == false)
            {
                System.Threading.Thread.Sleep(250);
            }

            // Both conditions are tested again so that a Stop arriving during the last sleep wins.
            // For example, with a limit of 1000 ms, an exit happens somewhere between about 1000
            // and 1250 ms.
            if ((DateTime.Now - timeOfProcessStart).TotalMilliseconds >=
                    this.countOfMillisecondsThisProcessIsAllowedToRun
                    && cancellationToken.IsCancellationRequested == false)
            {
                Logger.Error(string.Format("The countOfMillisecondsThisProcessIsAllowedToRun {0} have passed. Killing this process.", this.countOfMillisecondsThisProcessIsAllowedToRun));
                Environment.Exit(-1);
            }
        }
    }
}
