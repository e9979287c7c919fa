using System;

namespace QuadaVia.SecondChance.Logging.Api
{
    public static class LoggerFactory
    {
        public static ILogger GetLogger(Type type)
        {
            // A null type logs with an empty name instead of throwing. Each call makes a new
            // logger.
            return new FileLogger(type?.FullName ?? string.Empty);
        }
    }
}
