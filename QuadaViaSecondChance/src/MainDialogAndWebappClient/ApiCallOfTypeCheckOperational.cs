/*
 * Asks the server for a check reply, copies any returned auth tokens into the shared config cache
 * and saves it, and passes changed settings on for processing. DoApiCallOfTypeCheck calls Check
 * first, so tokens are stored before the settings etag is compared. Check returns null on an error
 * result, and DoApiCallOfTypeCheck then does nothing more.
 */
using System.Reflection;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.Rpc;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    /// <summary>
    ///     Calls API APi.Operational.
    /// </summary>
    public class ApiCallOfTypeCheckOperational
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void DoApiCallOfTypeCheck()
        {
            var checkReply = Check();
            // Settings are reprocessed only when the reply's etag is non-empty and differs from
            // the cached one. An empty etag, or one equal to the cached etag, leaves the settings
            // as they are.
            if (checkReply != null && checkReply.SettingsEtag.Length > 0 &&
                checkReply.SettingsEtag != KB4UCConfigCache.Instance.Config.SettingsEtag)
            {
                new RpcSettingsAndKb4ucConfigSynchronizer().ProcessSettings(checkReply.Settings, checkReply.SettingsEtag);
            }
        }

        /// <summary>
        ///     Calls API ApiConfiguration.Operational.
        /// </summary>
        /// <returns>The result of the ApiConfiguration.Operational call of type CheckReply, or null if not successful.</returns>
        public CheckReply Check()
        {
            CheckReply reply = null;
            var apiAccess = new ApiAccess();

            var webResult = apiAccess.ApiCall(ApiAccess.ApiType.Check);
            if (webResult.IsError)
            {
                Logger.Error("Check failed... Error = " + webResult.Message + ".");
            }
            else
            {
                reply = (CheckReply) webResult.Data;
                // The reply's string form goes through EncryptForLogging before it reaches the
                // debug log.
                Logger.Debug("Check reply '" + new EncryptionForConfigurationFile().EncryptForLogging(reply.ToString()) + "'.");

                // Any exception while reading the token or saving the cache is swallowed, so Check
                // still returns the reply. An empty token leaves the cached tokens unchanged.
                try
                {
                    if (reply.AuthToken.Token.Length > 0)
                    {
                        // All four token fields are written first and then saved with a single
                        // Save call.
                        KB4UCConfigCache.Instance.Config.AuthToken = reply.AuthToken.Token;
                        KB4UCConfigCache.Instance.Config.AuthTokenExpiresAt = reply.AuthToken.TokenExpiresAt;
                        KB4UCConfigCache.Instance.Config.AuthRefreshToken = reply.AuthToken.RefreshToken;
                        KB4UCConfigCache.Instance.Config.AuthTokenRefreshExpiresAt = reply.AuthToken.RefreshTokenExpiresAt;
                        KB4UCConfigCache.Instance.Save();
                    }
                }
                catch
                {
                    // ignore
                }
            }

            return reply;
        }
    }
}
