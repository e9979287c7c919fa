/*
 * Initialize validates the license, creates the Prompter with the calling thread's
 * SynchronizationContext, then sets a flag. Show polls that flag every 50 ms until it is set or
 * cancellation is requested, then asks the Prompter whether navigation is allowed.
 */
using System.Threading;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    public class MainDialogWrapper
    {
        private static bool isInitialized;

        public static void Initialize()
        {
            new OperationalInitializer().InitializeOperational_ValidateLicenseKey();
            Prompter.Initialize(SynchronizationContext.Current);
            isInitialized = true;
        }

        public static bool Show(GenericPromptData genericPromptData, CancellationToken cancellationToken)
        {
            while (!isInitialized && !cancellationToken.IsCancellationRequested)
            {
                Thread.Sleep(50);
            }

            return new Prompter().EventInIsAllowedToNavigateOut(genericPromptData, cancellationToken);
        }
    }
}
