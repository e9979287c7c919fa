using System;
using System.Net;
using QuadaVia.SecondChance.Logging.Api;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    /// <summary>
    /// Downloads a URL to a file, using the proxy from ApiAccess.
    /// </summary>
    public class WebDownloader
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Downloads through the configured proxy; false, with the reason logged, when it fails.
        /// </summary>
        public bool DownloadFileTo(string url, string filePath)
        {
            try
            {
                using (var webClient = new WebClient())
                {
                    // The proxy is set before DownloadFile. Any exception, from the proxy lookup
                    // through writing the file, is logged below and returns false instead of
                    // propagating.
                    webClient.Proxy = ApiAccess.GetProxy();
                    webClient.DownloadFile(url, filePath);
                }
                return true;
            }
            catch (Exception exception)
            {
                Logger.Error($"Download of '{url}' to '{filePath}' failed.", exception);
                return false;
            }
        }
    }
}
