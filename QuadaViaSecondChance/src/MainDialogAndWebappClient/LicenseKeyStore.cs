/*
 * Reads and writes the license key as the whole text of one file. The path is either passed in or
 * resolved from the product paths on first use.
 */
namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
	using System.IO;
	using QuadaVia.SecondChance.Logging;
	using Logging.Api;

	public class LicenseKeyStore
	{
		private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private string filePath;

		public LicenseKeyStore(string filePath = null)
		{
			this.filePath = filePath;
		}

		public string GetFilePath()
		{
			// A null or empty path is resolved once and then cached in the field.
			if (string.IsNullOrEmpty(filePath))
			{
				filePath = new QuadaVia.SecondChance.BrandingNS.ProductPaths().GetFilePath(QuadaVia.SecondChance.BrandingNS.ProductFileName.LicenseTxt);
			}

			return filePath;
		}

		public void Write(string licenseKey)
		{
			File.WriteAllText(GetFilePath(), licenseKey);
			Logger.Debug("<< license key written");
		}

		public string Read()
		{
			var filePath = GetFilePath();
			if (!File.Exists(filePath))
			{
				// A missing file reads as an empty key rather than throwing.
				return string.Empty;
			}
			else
			{
				return File.ReadAllText(filePath, new System.Text.UTF8Encoding(false));
			}
		}
	}
}
