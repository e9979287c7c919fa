/*
 * Runs a delegate on a named background thread and later waits for it. Start passes a
 * CancellationTokenAndObject holding the constructor's token and the caller's object, so the
 * delegate must cast its argument to that type and watch the token. EndStop only joins: the thread
 * ends when the delegate returns, which the caller prompts by cancelling the token's source first.
 */
using QuadaVia.SecondChance.Logging;
using QuadaVia.SecondChance.Logging.Api;
using System.Reflection;
using System.Threading;

namespace Shared
{
    public class ThreadStarter
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ParameterizedThreadStart parameterizedThreadStart;
        private readonly CancellationToken cancellationToken;
        private readonly string name;
        private Thread thread;

        public ThreadStarter(ParameterizedThreadStart parameterizedThreadStart, CancellationToken cancellationToken, string name = "")
        {
            this.parameterizedThreadStart = parameterizedThreadStart;
            this.cancellationToken = cancellationToken;
            this.name = name;
        }

        public void Start(object obj = null)
        {
            Logger.Debug(">>");

            // Background threads do not keep the process alive at exit.
            thread = new Thread(parameterizedThreadStart)
            {
                IsBackground = true,
                Name = name,
            };

            thread.Start(new CancellationTokenAndObject()
            {
                CancellationToken = cancellationToken,
                Obj = obj,
            });
        }

        /// <summary>
        /// Call only after Start, which sets the thread. After several starts, only the latest
        /// thread is joined.
        /// </summary>
        public void EndStop()
        {
            Logger.Debug(">>");

            // Blocks with no time limit until the delegate returns.
            thread.Join();

            Logger.Debug("<<");
        }
    }

    public class CancellationTokenAndObject
    {
        public CancellationToken CancellationToken;
        public object Obj;
    }
}
