/*
 * Stores the proxy server setting as the whole text of one file. Like the license key store, it
 * resolves its path lazily and reads a missing file as empty.
 */
namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
	using System.IO;
	using QuadaVia.SecondChance.BrandingNS;

	using Logging.Api;

	public class ProxyServerStore
	{
		private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private string filePath;

		public ProxyServerStore(string filePath = null)
		{
			this.filePath = filePath;
		}

		public string GetFilePath()
		{
			// A null or empty path is resolved once from the product paths and cached.
			if (string.IsNullOrEmpty(filePath))
			{
				filePath = new QuadaVia.SecondChance.BrandingNS.ProductPaths().GetFilePath(ProductFileName.ProxyTxt);
			}

			return filePath;
		}

		public void Write(string proxyServer)
		{
			File.WriteAllText(GetFilePath(), proxyServer);
			// The proxy value itself is written to the debug log.
			Logger.Debug($"<< '{proxyServer}'");
		}

		public string Read()
		{
			var filePath = GetFilePath();
			if (!File.Exists(filePath))
			{
				// An empty string is returned when no proxy has been written yet.
				return string.Empty;
			}
			else
			{
				return File.ReadAllText(filePath, new System.Text.UTF8Encoding(false));
			}
		}
	}
}
