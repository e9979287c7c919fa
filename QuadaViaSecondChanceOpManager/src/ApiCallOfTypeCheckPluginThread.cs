using System;
using System.Reflection;
using System.Threading;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using Shared;

namespace QuadaVia.SecondChance.OpManager
{
    /// <summary>
    /// Runs the daily check-in call on its own thread; the loop ends only when the token passed in
    /// is cancelled, never on its own.
    /// </summary>
    public class ApiCallOfTypeCheckPluginThread
    {

        #region Member variables

        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private CancellationToken cancellationToken;

        #endregion

        public ApiCallOfTypeCheckPluginThread(CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// The outer catch covers the logging and the parking loop, so no exception leaves this
        /// method to the thread that started it.
        /// </summary>
        public void ThreadFunc()
        {
            Logger.Debug(">>");
            try
            {
                try
                {
                    // Putting product WebApp into "non usable" status during the fake phishing campaign creation is not ok.
                    // Each API call consumes some of the resources of the machine!
                    // Each time making an API call when user reboots the workstation is not ok.
                    // So use long intervals between API calls, and also make the first API call only after some time!
                    // _CANCELLABLE_SLEEP_ is important!
                    new CancellableSleep(cancellationToken).Sleep(TimeSpan.FromMinutes(12), 100);
                    // _WHILE_NOT_CANCELLATION_REQUESTED_ is important!
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        // A throw here is logged and the next check-in still comes a day later.
                        try
                        {
                            new ApiCallOfTypeCheckOperational().DoApiCallOfTypeCheck();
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
                // Once the loop has failed, this parks the thread until cancellation so it still
                // ends at shutdown rather than early; polling every 250 ms keeps stop latency
                // under a second.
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

    class ApiCallOfTypeCheckPluginThreadStarter : ThreadStarter
    {
        public ApiCallOfTypeCheckPluginThreadStarter(CancellationToken cancellationToken)
            : base(ThreadFunc, cancellationToken, nameof(ApiCallOfTypeCheckPluginThreadStarter))
        {
        }

        /// <summary>
        /// The argument is expected to be a CancellationTokenAndObject; any other type makes the
        /// cast yield null and the token access throws.
        /// </summary>
        static void ThreadFunc(object cancellationTokenAndObject_AsObject)
        {
            new ApiCallOfTypeCheckPluginThread((cancellationTokenAndObject_AsObject as CancellationTokenAndObject).CancellationToken).ThreadFunc();
        }
    }
}
