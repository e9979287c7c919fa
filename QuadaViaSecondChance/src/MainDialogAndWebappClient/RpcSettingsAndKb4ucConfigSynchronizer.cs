/*
 * Copies a Settings message received over RPC into the shared KB4UCConfigCache singleton, field by
 * field, then saves the cache. Each prompt component supplies its text, foreground and background
 * colours, visibility and URL to matching config properties. Remember check boxes and info links
 * are instead reset on the incoming message and never copied. Scalar options, the etag, the prompt
 * policy and the client proxy URL follow, and Save runs last.
 */
using System.Linq;
using QuadaVia.SecondChance.Common;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.Rpc;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient {
	/// <summary>This class processes a Settings data object just received from the SC HTTP Service, to update
	/// corresponding values in the local KB4UCConfigCache object, which persists in C:\ProgramData.</summary>
	///
	internal class RpcSettingsAndKb4ucConfigSynchronizer {

		/// <summary>
		/// Mutates rpcSettings as well as the cache. If any step throws, the method stops there:
		/// properties already written stay changed in memory and Save is not reached.
		/// </summary>
		public void ProcessSettings(QuadaVia.SecondChance.Rpc.Settings rpcSettings, string settingsEtag) {

			// Google.Protobuf leaves unset message fields null, so a missing component such as
			// BadMessageBannerText makes this line throw NullReferenceException; the two try
			// blocks and the ClientProxy fallback below are the only guards against that.
			KB4UCConfigCache.Instance.Config.BadMessageBannerText = rpcSettings.BadMessageBannerText.Text;
			KB4UCConfigCache.Instance.Config.BadMessageBannerFgc = rpcSettings.BadMessageBannerText.ForegroundColor;
			KB4UCConfigCache.Instance.Config.BadMessageBannerBgc = rpcSettings.BadMessageBannerText.BackgroundColor;
			KB4UCConfigCache.Instance.Config.BadMessageBannerVisible = rpcSettings.BadMessageBannerText.Visible;
			KB4UCConfigCache.Instance.Config.BadMessageBannerUrl = rpcSettings.BadMessageBannerText.Url;

			KB4UCConfigCache.Instance.Config.BadMessagePromptText = rpcSettings.BadMessagePromptText.Text;
			KB4UCConfigCache.Instance.Config.BadMessagePromptFgc = rpcSettings.BadMessagePromptText.ForegroundColor;
			KB4UCConfigCache.Instance.Config.BadMessagePromptBgc = rpcSettings.BadMessagePromptText.BackgroundColor;
			KB4UCConfigCache.Instance.Config.BadMessagePromptVisible = rpcSettings.BadMessagePromptText.Visible;
			KB4UCConfigCache.Instance.Config.BadMessagePromptUrl = rpcSettings.BadMessagePromptText.Url;

			KB4UCConfigCache.Instance.Config.BadPunycodeText = rpcSettings.BadPunycodeText.Text;
			KB4UCConfigCache.Instance.Config.BadPunycodeFgc = rpcSettings.BadPunycodeText.ForegroundColor;
			KB4UCConfigCache.Instance.Config.BadPunycodeBgc = rpcSettings.BadPunycodeText.BackgroundColor;
			KB4UCConfigCache.Instance.Config.BadPunycodeVisible = rpcSettings.BadPunycodeText.Visible;
			KB4UCConfigCache.Instance.Config.BadPunycodeUrl = rpcSettings.BadPunycodeText.Url;

			KB4UCConfigCache.Instance.Config.BadReversePunycodeText = rpcSettings.BadReversePunycodeText.Text;
			KB4UCConfigCache.Instance.Config.BadReversePunycodeFgc = rpcSettings.BadReversePunycodeText.ForegroundColor;
			KB4UCConfigCache.Instance.Config.BadReversePunycodeBgc = rpcSettings.BadReversePunycodeText.BackgroundColor;
			KB4UCConfigCache.Instance.Config.BadReversePunycodeVisible = rpcSettings.BadReversePunycodeText.Visible;
			KB4UCConfigCache.Instance.Config.BadReversePunycodeUrl = rpcSettings.BadReversePunycodeText.Url;

			// The incoming message's remember check box and info link are overwritten with fresh
			// empty components, so whatever the server sent for them is discarded and nothing from
			// them reaches the config.
			rpcSettings.BadRememberCheckBox = new Settings.Types.Component();

			rpcSettings.BadInfoLink = new Settings.Types.Component();

			// The allow-button properties use ForeColor and BackColor in their names where the
			// other groups use Fgc and Bgc.
			KB4UCConfigCache.Instance.Config.BadAllowButtonText = rpcSettings.BadAllowButton.Text;
			KB4UCConfigCache.Instance.Config.BadAllowButtonForeColor = rpcSettings.BadAllowButton.ForegroundColor;
			KB4UCConfigCache.Instance.Config.BadAllowButtonBackColor = rpcSettings.BadAllowButton.BackgroundColor;
			KB4UCConfigCache.Instance.Config.BadAllowButtonVisible = rpcSettings.BadAllowButton.Visible;
			KB4UCConfigCache.Instance.Config.BadAllowButtonUrl = rpcSettings.BadAllowButton.Url;

			KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonText = rpcSettings.BadTurnBackTimeButton.Text;
			KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonFgc = rpcSettings.BadTurnBackTimeButton.ForegroundColor;
			KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonBgc = rpcSettings.BadTurnBackTimeButton.BackgroundColor;
			KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonVisible = rpcSettings.BadTurnBackTimeButton.Visible;
			KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonUrl = rpcSettings.BadTurnBackTimeButton.Url;

			KB4UCConfigCache.Instance.Config.UnkMessageBannerText = rpcSettings.UnkMessageBannerText.Text;
			KB4UCConfigCache.Instance.Config.UnkMessageBannerFgc = rpcSettings.UnkMessageBannerText.ForegroundColor;
			KB4UCConfigCache.Instance.Config.UnkMessageBannerBgc = rpcSettings.UnkMessageBannerText.BackgroundColor;
			KB4UCConfigCache.Instance.Config.UnkMessageBannerVisible = rpcSettings.UnkMessageBannerText.Visible;
			KB4UCConfigCache.Instance.Config.UnkMessageBannerUrl = rpcSettings.UnkMessageBannerText.Url;

			KB4UCConfigCache.Instance.Config.UnkMessagePromptText = rpcSettings.UnkMessagePromptText.Text;
			KB4UCConfigCache.Instance.Config.UnkMessagePromptFgc = rpcSettings.UnkMessagePromptText.ForegroundColor;
			KB4UCConfigCache.Instance.Config.UnkMessagePromptBgc = rpcSettings.UnkMessagePromptText.BackgroundColor;
			KB4UCConfigCache.Instance.Config.UnkMessagePromptVisible = rpcSettings.UnkMessagePromptText.Visible;
			KB4UCConfigCache.Instance.Config.UnkMessagePromptUrl = rpcSettings.UnkMessagePromptText.Url;

			KB4UCConfigCache.Instance.Config.UnkPunycodeText = rpcSettings.UnkPunycodeText.Text;
			KB4UCConfigCache.Instance.Config.UnkPunycodeFgc = rpcSettings.UnkPunycodeText.ForegroundColor;
			KB4UCConfigCache.Instance.Config.UnkPunycodeBgc = rpcSettings.UnkPunycodeText.BackgroundColor;
			KB4UCConfigCache.Instance.Config.UnkPunycodeVisible = rpcSettings.UnkPunycodeText.Visible;
			KB4UCConfigCache.Instance.Config.UnkPunycodeUrl = rpcSettings.UnkPunycodeText.Url;

			KB4UCConfigCache.Instance.Config.UnkReversePunycodeText = rpcSettings.UnkReversePunycodeText.Text;
			KB4UCConfigCache.Instance.Config.UnkReversePunycodeFgc = rpcSettings.UnkReversePunycodeText.ForegroundColor;
			KB4UCConfigCache.Instance.Config.UnkReversePunycodeBgc = rpcSettings.UnkReversePunycodeText.BackgroundColor;
			KB4UCConfigCache.Instance.Config.UnkReversePunycodeVisible = rpcSettings.UnkReversePunycodeText.Visible;
			KB4UCConfigCache.Instance.Config.UnkReversePunycodeUrl = rpcSettings.UnkReversePunycodeText.Url;

			rpcSettings.UnkRememberCheckBox = new Settings.Types.Component();
			rpcSettings.UnkInfoLink = new Settings.Types.Component();
			KB4UCConfigCache.Instance.Config.UnkAllowButtonText = rpcSettings.UnkAllowButton.Text;
			KB4UCConfigCache.Instance.Config.UnkAllowButtonForeColor = rpcSettings.UnkAllowButton.ForegroundColor;
			KB4UCConfigCache.Instance.Config.UnkAllowButtonBackColor = rpcSettings.UnkAllowButton.BackgroundColor;
			KB4UCConfigCache.Instance.Config.UnkAllowButtonVisible = rpcSettings.UnkAllowButton.Visible;
			KB4UCConfigCache.Instance.Config.UnkAllowButtonUrl = rpcSettings.UnkAllowButton.Url;

			KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonText = rpcSettings.UnkTurnBackTimeButton.Text;
			KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonFgc = rpcSettings.UnkTurnBackTimeButton.ForegroundColor;
			KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonBgc = rpcSettings.UnkTurnBackTimeButton.BackgroundColor;
			KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonVisible = rpcSettings.UnkTurnBackTimeButton.Visible;
			KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonUrl = rpcSettings.UnkTurnBackTimeButton.Url;

			// When UnwindingPromptText is absent the read throws, the catch gives rpcSettings an
			// empty component, and the config keeps its previous UnwindingPromptText because the
			// assignment never ran. AttachmentPromptText follows the same pattern.
			try {
				// this settting will not o exist on old settings
				KB4UCConfigCache.Instance.Config.UnwindingPromptText = rpcSettings.UnwindingPromptText.Text;
			} catch {
				rpcSettings.UnwindingPromptText = new Settings.Types.Component();
			}

			try {
				// this settting will not o exist on old settings
				KB4UCConfigCache.Instance.Config.AttachmentPromptText = rpcSettings.AttachmentPromptText.Text;
			} catch {
				rpcSettings.AttachmentPromptText = new Settings.Types.Component();
			}
			// These options are assigned straight from the message with no fallback, unlike the
			// two prompt texts above.
			KB4UCConfigCache.Instance.Config.Anonymize = rpcSettings.Anonymize;
			KB4UCConfigCache.Instance.Config.UnwrapRewriters = rpcSettings.UnwrapRewriters;
			KB4UCConfigCache.Instance.Config.UnwrapShorteners = rpcSettings.UnwrapShorteners;
			KB4UCConfigCache.Instance.Config.PromptOnInternalHosts = rpcSettings.PromptOnInternalHosts;
			KB4UCConfigCache.Instance.Config.PromptForPhishingTests = rpcSettings.PromptForPhishingTests;
			KB4UCConfigCache.Instance.Config.UseOrion = rpcSettings.UseOrion;

			// The etag passed by the caller is written with the values so the Save below persists
			// both together.
			KB4UCConfigCache.Instance.Config.SettingsEtag = settingsEtag;

			// The numeric value is cast directly: 2 becomes KNOWN_BAD_AND_UNKNOWN, and a number
			// outside 0 to 4 is stored as an unnamed ShowPromptOptionsEnum value without any
			// error.
			KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum = (ShowPromptOptionsEnum)rpcSettings.ShowPromptOptions;

			// A null ClientProxy is replaced with an empty one on the message itself, so the next
			// line reads the protobuf default Url instead of throwing.
			rpcSettings.ClientProxy = rpcSettings.ClientProxy ?? new QuadaVia.SecondChance.Rpc.Settings.Types.ClientProxy();
			KB4UCConfigCache.Instance.Config.ClientProxyUrl = rpcSettings.ClientProxy.Url;

			// Save is the only persistence step and runs after every field is set, so the saved
			// state reflects this whole message.
			KB4UCConfigCache.Instance.Save();

		}// ProcessSettings

	}// RpcSettingsAndKb4ucConfigSynchronizer




}// namespace
