using System;
using System.Globalization;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.Rpc;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    /// <summary>
    /// Brings the agent into operation: loads the config and registers the licence key with the
    /// web service, which answers with the endpoint id and its tokens.
    /// </summary>
    public class OperationalInitializer
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Registers the stored key when this endpoint is not registered yet.
        /// </summary>
        public void InitializeOperational_ValidateLicenseKey()
        {
            KB4UCConfigCache.Instance.Initialize();
            if (KB4UCConfigCache.Instance.Config.EndPointId == 0)
            {
                string licenseKey = new LicenseKeyStore().Read().Trim();
                if (string.IsNullOrEmpty(licenseKey))
                {
                    Logger.Error("The endpoint is not registered and no license key is stored.");
                    return;
                }
                InitializeOperational_ValidateLicenseKey(licenseKey, out bool isValid);
            }
        }

        public void InitializeOperational_ValidateLicenseKey(string licenseKey, out bool isValid)
        {
            isValid = false;
            KB4UCConfigCache.Instance.Initialize();
            var registerRequest = new RegisterRequest { LicenseKey = licenseKey, Device = GetDevice() };
            WebResult webResult = new ApiAccess().ApiCall(ApiAccess.ApiType.Register, registerRequest);
            if (webResult.IsError)
            {
                Logger.Error("License key validation failed: " + webResult.Message);
                return;
            }
            var reply = (RegisterReply)webResult.Data;
            var config = KB4UCConfigCache.Instance.Config;
            config.EndPointId = reply.EndpointID;
            config.LicenseKey = licenseKey;
            if (reply.AuthToken != null)
            {
                config.AuthToken = reply.AuthToken.Token;
                config.AuthTokenExpiresAt = reply.AuthToken.TokenExpiresAt;
                config.AuthRefreshToken = reply.AuthToken.RefreshToken;
                config.AuthTokenRefreshExpiresAt = reply.AuthToken.RefreshTokenExpiresAt;
            }
            KB4UCConfigCache.Instance.Save();
            new LicenseKeyStore().Write(licenseKey);
            Logger.Information($"Registered as endpoint {reply.EndpointID}.");
            isValid = true;
        }

        private static Device GetDevice()
        {
            var osVersionInfo = SystemInfoHelper.GetOSVersionInfo();
            var outlookDetector = new InstalledOutlookDetector();
            bool isOutlookInstalled = false;
            try
            {
                isOutlookInstalled = outlookDetector.IsOutlookInstalled();
            }
            catch (NotImplementedException exception)
            {
                // COM ProgIDs exist only on Windows; elsewhere no mail client is reported.
                Logger.Information("Outlook detection unavailable: " + exception.Message);
            }
            var version = new Shared.VersionOfProduct().GetVersionOfProduct();
            return new Device
            {
                Uid = new Sha1FromStringCalculator().GetSha1FromString(Environment.MachineName + "\\" + Environment.UserDomainName),
                Name = Environment.MachineName,
                OsVersionInfo = new OSVersionInfo
                {
                    Major = (uint)osVersionInfo.dwMajorVersion,
                    Minor = (uint)osVersionInfo.dwMinorVersion,
                    BuildNumber = (uint)osVersionInfo.dwBuildNumber,
                    ServicePackName = osVersionInfo.szCSDVersion ?? string.Empty,
                },
                OsLocale = CultureInfo.CurrentCulture.Name,
                AgentVersion = $"{version.Major}.{version.Minor}.{version.Build}",
                MailClient = isOutlookInstalled ? "Outlook" : string.Empty,
                MailClientVersion = isOutlookInstalled ? outlookDetector.GetOutlookVersion() : string.Empty,
            };
        }
    }
}
