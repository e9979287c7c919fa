/*
 * Runs the Windows service that validates the license key on start and then launches three plugin
 * threads, all sharing one cancellation token. On stop, the token is cancelled and a watchdog task
 * is started. After a one-second pause, each plugin starter is told to end. The watchdog polls a
 * flag that OnStop sets once stopping finishes; if the flag is still unset after about 60 seconds,
 * it dumps memory and kills the process.
 */
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;

namespace QuadaVia.SecondChance.OpManager {
    public class OpManagerService : ServiceBase {

        /// <summary>
        /// Logger is tagged with the declaring type, found through reflection.
        /// </summary>
        static readonly ILogger Logger = LoggerFactory.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        CancellationTokenSource stopPlugins_cancellationTokenSource;
        Troubleshooter_DisableVerboseLog_PluginThreadStarter troubleshooter_DisableVerboseLogIfNeededThreadStarter;
        ApiCallOfTypeCheckPluginThreadStarter apiCallOfTypeCheckPluginThreadStarter;
        AutoupdatePluginThreadStarter autoupdatePluginThreadStarter;
        /// <summary>
        /// Written by OnStop and polled by the watchdog task on another thread.
        /// </summary>
        bool serviceStopSucceeded = false;
        IContainer components;

        public OpManagerService() {
            InitializeComponent();
        }

        protected override void OnStart( string[] args ) {
            OnStart();
        }

        /// <summary>
        /// Lets the start path run without service arguments. If license validation throws,
        /// StartPlugins is skipped and no plugin starts.
        /// </summary>
        public void OnStart() {
            Logger.Debug( ">>" );
                new OperationalInitializer().InitializeOperational_ValidateLicenseKey();
                StartPlugins();
            Logger.Debug( "<<" );
        }

        void StartPlugins() {
            Logger.Debug( ">>" );
                // One source serves all three starters, so a single Cancel in StopPlugins signals
                // every plugin.
                stopPlugins_cancellationTokenSource = new CancellationTokenSource();

                //---------
                troubleshooter_DisableVerboseLogIfNeededThreadStarter = new Troubleshooter_DisableVerboseLog_PluginThreadStarter( stopPlugins_cancellationTokenSource.Token );
                troubleshooter_DisableVerboseLogIfNeededThreadStarter.Start( null );

                //---------
                autoupdatePluginThreadStarter = new AutoupdatePluginThreadStarter( stopPlugins_cancellationTokenSource.Token );
                autoupdatePluginThreadStarter.Start( null );

                //---------
                apiCallOfTypeCheckPluginThreadStarter = new ApiCallOfTypeCheckPluginThreadStarter( stopPlugins_cancellationTokenSource.Token );
                apiCallOfTypeCheckPluginThreadStarter.Start( null );
            Logger.Debug( "<<" );
        }

        protected override void OnStop() {
            Logger.Debug( ">>" );
                try {
                    StopPlugins();
                } finally {
                    // In finally so the watchdog sees completion and does not force-kill even when
                    // StopPlugins throws.
                    serviceStopSucceeded = true;
                }
            Logger.Debug( "<<" );
        }
        void StopPlugins() {
            Logger.Debug( ">>" );
                // Null when StartPlugins never ran, for example after failed license validation;
                // then no watchdog is started either.
                if ( stopPlugins_cancellationTokenSource == null ) {
                    return;
                }

                stopPlugins_cancellationTokenSource.Cancel();

                // The watchdog is fire-and-forget and is started after Cancel, so it times the
                // pause and all EndStop calls that follow.
                Task.Run(
                    () => {
                        OnWindowsServiceStop_KillSelfIfNeeded_ThreadFunc();
                        return;
                    }
                );

                // Gives the plugin threads one second after cancellation before EndStop is called
                // on each.
                Thread.Sleep( 1000 );

                // Null checks cover starters that were never created if StartPlugins threw partway
                // through.
                if ( troubleshooter_DisableVerboseLogIfNeededThreadStarter != null ) {
                    troubleshooter_DisableVerboseLogIfNeededThreadStarter.EndStop();
                }
                if ( autoupdatePluginThreadStarter != null ) {
                    autoupdatePluginThreadStarter.EndStop();
                }
                if ( apiCallOfTypeCheckPluginThreadStarter != null ) {
                    apiCallOfTypeCheckPluginThreadStarter.EndStop();
                }
            Logger.Debug( "<<" );
        }
        void OnWindowsServiceStop_KillSelfIfNeeded_ThreadFunc() {
            Logger.Debug( ">>" );
                try {
                    DateTime tryStart_DateTime = DateTime.Now;
                    TimeSpan passedTotalSeconds;
                    // Sleeps before each check, so the flag is tested about every 500 ms. If the
                    // flag is set at 30 s, the loop breaks on the next wake; with no stop, it runs
                    // roughly 120 times before elapsed time reaches 60 s.
                    do {
                        Thread.Sleep( 500 );
                        if ( serviceStopSucceeded ) {
                            break;
                        }
                        passedTotalSeconds = DateTime.Now - tryStart_DateTime;
                    } while ( passedTotalSeconds.TotalSeconds < 60 );

                    if ( !serviceStopSucceeded ) {
                        Logger.Warning( "Service not stopped in due time. Forcing close." );
                        // The dump is written before Kill, while the stuck state still exists.
                        new ProcessMemoryDumper().CreateMemoryDump( 0 );
                        var currentProcess = Process.GetCurrentProcess();
                        currentProcess.Kill();

                    } else {
                        Logger.Information( "Service stop check passed." );
                    }
                } catch ( Exception exception ) {
                    // Catches everything so no exception escapes the background task; it is only
                    // logged.
                    Logger.Error( "[AcknowledgedException]. Main function of thread " + Thread.CurrentThread.Name + ". We are not allowed to throw exceptions towards other threads.", exception );
                }
            Logger.Debug( "<<" );
        }
        protected override void Dispose( bool disposing ) {
            // This is the standard dispose pattern: designer components are released only on
            // explicit disposal, not from a finalizer.
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

    }
}
