using System;
using System.Reflection;
using System.Threading;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using Shared;

namespace QuadaVia.SecondChance.OpManager
{
    /// <summary>
    /// Runs the updater on its own thread once a day after a three-minute delay, until the token is
    /// cancelled.
    /// </summary>
    public class AutoupdatePluginThread
    {

        #region Member variables

        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private CancellationToken cancellationToken;

        #endregion

        public AutoupdatePluginThread(CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Every exception is caught and logged here because the thread must not throw towards
        /// other threads.
        /// </summary>
        public void ThreadFunc()
        {
            Logger.Debug(">>");
            try
            {
                try
                {
                    // Putting product WebApp into "non usable" status during the fake phishing campaign creation is not ok.
                    // Updating the product while loading the webapp (Firefox makes a lot to do) is not ok.
                    // So use long intervals between running the updater, and also run the updater first only after some time!
                    // _CANCELLABLE_SLEEP_ is important!
                    new CancellableSleep(cancellationToken).Sleep(TimeSpan.FromMinutes(3), 100);
                    // _WHILE_NOT_CANCELLATION_REQUESTED_ is important!
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        // The setting is read again on every pass, so a change to AutoUpdate takes
                        // effect at the next daily run without a restart. A throw here is logged and
                        // the next run still comes a day later.
                        try
                        {
                            if (KB4UCConfigCache.Instance.Config.AutoUpdate == false)
                            {
                              Logger.Information("Automatic update is disabled. Not running updater.");
                            }
                            else
                            {
                             // This only starts the updater through cmd.exe; the loop then sleeps for
                             // a day without waiting for the updater to finish.
                             new UpdaterExeProcessLauncher().RunUpdaterProcess();
                            }
                        }
                        catch (Exception e)
                        {
                            // [DoesNotNeedToTerminate]
                            Logger.Error("[AcknowledgedException]. This thread should not terminate until it is signaled to do so.", e);
                        }
                        // _CANCELLABLE_SLEEP_ is important!
                        new CancellableSleep(cancellationToken).Sleep(TimeSpan.FromDays(1), 100);
                    }
                }
                catch (Exception e)
                {
                    // [DoesNotNeedToTerminate]
                    Logger.Error("[AcknowledgedException]. This thread should not terminate until it is signaled to do so.", e);
                }
                // After a failure outside the daily run the thread neither retries nor exits; it
                // waits here, checking every 250 ms, until cancellation is requested.
                while (!cancellationToken.IsCancellationRequested)
                {
                    System.Threading.Thread.Sleep(250);
                }
            }
            catch (Exception e)
            {
                // [ShouldAvoidToTerminateThread]
                Logger.Error($"[AcknowledgedException]. Main function of thread {System.Threading.Thread.CurrentThread.Name}. We are not allowed to throw exceptions towards other threads.", e);
            }
            Logger.Debug("<<");
        }

    }

    class AutoupdatePluginThreadStarter : ThreadStarter
    {

        public AutoupdatePluginThreadStarter(CancellationToken cancellationToken)
            : base(ThreadFunc, cancellationToken, nameof(AutoupdatePluginThreadStarter))
        {
        }

        /// <summary>
        /// Expects a CancellationTokenAndObject; any other argument makes the cast yield null and
        /// the token access throws.
        /// </summary>
        static void ThreadFunc(object cancellationTokenAndObject_AsObject)
        {
            new AutoupdatePluginThread((cancellationTokenAndObject_AsObject as CancellationTokenAndObject).CancellationToken).ThreadFunc();
        }
    }
}
