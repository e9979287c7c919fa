using System.Reflection;
using System.Threading;
using QuadaVia.SecondChance.Logging.Api;

namespace Shared
{
    internal class ConsoleQuoteMessageBoxQuote
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Prints the text to the error console
        /// And does not wait
        /// 
        /// This can be used in Immediate Custom Actions, where console output cannot be used (since it has been made modal and will be ignored).
        /// 
        /// Then the output can be be seen in a remote desktop.
        /// 
        /// </summary>
        public void Show_DoNotWait(string text)
        {
            // Goes to standard error, not standard output.
            System.Console.Error.WriteLine(text);
            
            // Blocks the calling thread for three seconds before logging.
            Thread.Sleep(3000);

            // Quotes the text so leading or trailing spaces stay visible in the log.
            Logger.Debug("<< '" + text + "'");
        }
    }
}
