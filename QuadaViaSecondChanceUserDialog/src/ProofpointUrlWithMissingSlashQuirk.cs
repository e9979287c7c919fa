/*
 * Repairs URL-defense links whose wrapped URL has lost one slash after its scheme. Only URLs
 * starting with either URL-defense prefix, ignoring case, are touched. Four prefix rewrites are
 * then tried in order, and the first one that changes the URL wins.
 */
using QuadaVia.SecondChance.Logging.Api;
using System.Reflection;

namespace QuadaVia.SecondChance.UserDialog
{
  internal class ProofpointUrlWithMissingSlashQuirk
  {
    private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public string ImproveUrlIfNeeded(string url)
    {
      var result = url;
      if (url.StartsWith("https://urldefense.proofpoint.com/v", System.StringComparison.OrdinalIgnoreCase) ||
               url.StartsWith("https://urldefense.com/v", System.StringComparison.OrdinalIgnoreCase))
      {
        result =
          new StringBeginningReplacer()
            .ReplaceBeginningCaseInsensitive_IfNotBeginsWithTo(
              url: url,
              from: "https://urldefense.com/v3/__http:/",
              to: "https://urldefense.com/v3/__http://");
        if (result == url)
        {
          result =
            new StringBeginningReplacer()
              .ReplaceBeginningCaseInsensitive_IfNotBeginsWithTo(
                url: url,
                from: "https://urldefense.com/v3/__https:/",
                to: "https://urldefense.com/v3/__https://");
        }

        if (result == url)
        {
          result =
            new StringBeginningReplacer()
              .ReplaceBeginningCaseInsensitive_IfNotBeginsWithTo(
                url: url,
                from: "https://urldefense.proofpoint.com/v3/__http:/",
                to: "https://urldefense.proofpoint.com/v3/__http://");
        }

        if (result == url)
        {
          result =
            new StringBeginningReplacer()
              .ReplaceBeginningCaseInsensitive_IfNotBeginsWithTo(
                url: url,
                from: "https://urldefense.proofpoint.com/v3/__https:/",
                to: "https://urldefense.proofpoint.com/v3/__https://");
        }

        // Only a changed URL is logged; versions other than v3 pass the prefix check but come back
        // unchanged.
        if (result != url)
        {
          Logger.Debug("<< Converted '" + url + "' to '" + result + "'.");
        }
      }

      return result;
    }
  }
}
