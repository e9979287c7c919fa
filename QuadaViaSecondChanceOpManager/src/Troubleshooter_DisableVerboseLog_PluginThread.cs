/*
 * Runs a background thread that launches the troubleshooter executable from this process's own
 * directory through cmd.exe, with --DisableVerboseLog --IfTimeIntervalHasPassed. The first launch
 * comes five minutes after start, and then one follows each day until the cancellation token is
 * signalled. The starter class supplies the static thread entry point, unwraps the
 * CancellationTokenAndObject passed to the thread and runs one instance's loop.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using Shared;

namespace QuadaVia.SecondChance.OpManager
{
    public class Troubleshooter_DisableVerboseLog_PluginThread
    {

        #region member variables

        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private CancellationToken cancellationToken;

        #endregion

        public Troubleshooter_DisableVerboseLog_PluginThread(CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;
        }

        public void ThreadFunc()
        {
            Logger.Debug(">>");
            try
            {
                try
                {
                    // _CANCELLABLE_SLEEP_ is important!
                    new CancellableSleep(cancellationToken).Sleep(TimeSpan.FromMinutes(5), 100);
                    // _WHILE_NOT_CANCELLATION_REQUESTED_ is important!
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        // The launch has no try of its own, so a throw while building the path or
                        // starting the process ends the daily loop for good; the outer catch logs
                        // it.
                        string commandLine_PathOfExeFile = Path.Combine(new ExecutableOfThisProcess().GetDirectoryOfExecutableOfThisProcess(), 
                                                                        "quadavia.secondchance.troubleshooter.exe");
                        // The exe path is wrapped in quotes so a directory containing spaces stays
                        // one argument, and /c makes cmd.exe exit once the command is done.
                        string commandLine_FullArgs = @"cmd.exe /c """ + commandLine_PathOfExeFile + @""" --DisableVerboseLog --IfTimeIntervalHasPassed";
                        new CommandLineProcessStarter().StartCommandLineStartingWithCmdexe(commandLine_FullArgs);
                        // _CANCELLABLE_SLEEP_ is important!
                        new CancellableSleep(cancellationToken).Sleep(TimeSpan.FromDays(1), 100);
                    }
                }
                catch (Exception e)
                {
                    // [DoesNotNeedToTerminate]
                    Logger.Error("[AcknowledgedException]. This thread should not terminate until it is signaled to do so.", e);
                }
                // Returns at once if the loop ended by cancellation; after a failure it keeps the
                // thread alive, launching nothing, polling every 250 ms until cancellation.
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

    class Troubleshooter_DisableVerboseLog_PluginThreadStarter : ThreadStarter
    {

        public Troubleshooter_DisableVerboseLog_PluginThreadStarter(CancellationToken cancellationToken)
            : base(ThreadFunc, cancellationToken, nameof(Troubleshooter_DisableVerboseLog_PluginThread))
        {
        }

        static void ThreadFunc(object cancellationTokenAndObject_AsObject)
        {
            // The as cast gives null for any other argument type, and reading CancellationToken
            // from null would then throw NullReferenceException.
            new Troubleshooter_DisableVerboseLog_PluginThread((cancellationTokenAndObject_AsObject as CancellationTokenAndObject).CancellationToken).ThreadFunc();
        }
    }
}
