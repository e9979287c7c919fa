using System;

namespace QuadaVia.SecondChance.Logging.Api
{
    public interface ILogger
    {
        void Debug(string message);

        void Information(string message);

        void Warning(string message);

        void Warning(string message, Exception exc);

        /// <summary>
        /// exc may be left out, and then FileLogger writes the message line alone.
        /// </summary>
        void Error(string message, Exception exc = null);
    }
}
