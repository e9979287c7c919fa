/*
 * Decides, for each suspended navigation, whether it may go ahead and, when it is doubtful, shows
 * a WinForms dialog so the user can decide. HandlePromptEvent asks the service for a disposition
 * of the URL, or builds one locally when offline, then walks through a series of checks. Each
 * check that allows the URL posts a ContinuedNoPrompt action and marks the dialog finished.
 * Otherwise it builds prompt data and posts ShowPromptInUIThread to the stored
 * SynchronizationContext, and MainDialog_VisibleChanged later posts Continued or Aborted and
 * records the result. The static flags carry that result back to EventInIsAllowedToNavigateOut,
 * which polls them, so Initialize must run before any prompt is handled.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using QuadaVia.SecondChance.Logging.Api;
using QuadaVia.SecondChance.Rpc;
using Google.Protobuf;
using DialogResult = System.Windows.Forms.DialogResult;
using QuadaVia.SecondChance.Authorities;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{

    internal class Prompter
    {

        /// <summary>
        /// Logger named after the declaring type, found by reflection on the static initializer's
        /// method.
        /// </summary>
        private static readonly ILogger Logger = LoggerFactory.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Identity attached to every posted action; set by Initialize and replaced by a
        /// placeholder identity if reading it ever throws.
        /// </summary>
        private static WhoAmI whoAmI;
        /// <summary>
        /// Static, so it is shared by every Prompter instance, including the new ones
        /// MainDialog_VisibleChanged creates; set only through MainDialogHasFinished and cleared by
        /// EventInIsAllowedToNavigateOut.
        /// </summary>
        private static bool isMainDialogFinished = false;
        /// <summary>
        /// Result read by EventInIsAllowedToNavigateOut once the finished flag is set; static for
        /// the same reason as the flag above.
        /// </summary>
        private static bool isAllowedToNavigate = false;

        /// <summary>
        /// Context that the dialog is posted to; when it is null, HandlePromptEvent lets the
        /// navigation continue without a prompt.
        /// </summary>
        public static SynchronizationContext Context { get; set; }

        /// <summary>
        /// Must run before prompts are handled: if whoAmI is still null, DoPostActionRequest hits
        /// an exception reading it and falls back to the placeholder identity.
        /// </summary>
        public static void Initialize(SynchronizationContext synchronizationContext)
        {
            whoAmI = ApiAccess.PopulateWhoAmI();
            Context = synchronizationContext;
        }


        private void KickClientInHead(GenericPromptData genericPromptData, bool continueToPage)
        {
            // Leave the prompt for future versions...
        }

        /// <summary>
        /// Blocking entry point. It clears both static flags, runs HandlePromptEvent synchronously,
        /// then polls every 50 ms until a finished flag is set or the token is cancelled. Every
        /// non-UI outcome sets the flag before HandlePromptEvent returns, so the loop ends at once.
        /// When a dialog is posted, the loop waits for its VisibleChanged handler. On cancellation
        /// the result is whatever was last stored, normally the false set here. The flags are
        /// static, so overlapping calls share one result.
        /// </summary>
        public bool EventInIsAllowedToNavigateOut(GenericPromptData genericPromptData, CancellationToken cancellationToken)
        {
            isMainDialogFinished = false;
            isAllowedToNavigate = false;
            // If Context runs posted callbacks on this same thread, the dialog cannot appear while
            // the loop below sleeps; the loop then ends only through the token.
            HandlePromptEvent(genericPromptData, cancellationToken);
            while (!isMainDialogFinished && !cancellationToken.IsCancellationRequested)
                Thread.Sleep(50);
            return isAllowedToNavigate;
        }

        /// <summary>
        /// Decision pipeline for one suspended URL. It gets a disposition, then applies in order:
        /// internal host, invalid URL, admin known good, KB4 known good with admin unknown, URL
        /// unwrapping and punycode labelling, observer mode, and phishing tests not prompted. Only
        /// a URL that passes all of these reaches the dialog. Any exception falls into the catch
        /// below, which allows navigation and posts Unknown dispositions.
        /// </summary>
        public void HandlePromptEvent(GenericPromptData genericPromptData, CancellationToken cancellationToken)
        {
           
            // Kept outside the try so the catch block can log and post whatever URL had been read
            // before the failure; it stays empty if the failure came earlier.
            string url = string.Empty;
            try
            {
                // Get disposition, setup KickClientInHead
                var dispositionRequest = new DispositionRequest();
                var dispositionReply = new DispositionReply();

                // An empty or null URL skips the lookup entirely and goes to the else branch,
                // which allows navigation.
                if (!string.IsNullOrEmpty(genericPromptData.SuspensionInfo.Url))
                {
                    url = genericPromptData.SuspensionInfo.Url;
                    dispositionRequest.Url = url;
                    // These request fields are filled from the cached local config, and the cached
                    // SettingsEtag lets the reply say whether that config is out of date.
                    dispositionRequest.UseOrion = KB4UCConfigCache.Instance.Config.UseOrion;
                    dispositionRequest.UnwrapRewriters = KB4UCConfigCache.Instance.Config.UnwrapRewriters;
                    dispositionRequest.UnwrapShorteners = KB4UCConfigCache.Instance.Config.UnwrapShorteners;
                    dispositionRequest.SettingsEtag = KB4UCConfigCache.Instance.Config.SettingsEtag;
                    // Offline handling is in the else branch below, which builds a local reply
                    // instead of calling the service.
                    if (new IsNetworkConnectedDetector().IsNetworkAvailable())
                    {
                        var apiAccess = new ApiAccess();
                        WebResult dispositionResult = apiAccess.ApiCall(ApiAccess.ApiType.Disposition, dispositionRequest);
                        // A failed lookup does not block the user: it posts Unknown dispositions
                        // with ContinuedNoPrompt and allows navigation.
                        if (dispositionResult.IsError)
                        {
                            Logger.Error("Error accessing API " + dispositionResult.Message + ".");
                            KickClientInHead(genericPromptData, true);
                            var actionRequest = new PostActionRequest()
                            {
                                Url = url,
                                AdminDisposition = Disposition.Unknown,
                                Kb4Disposition = Disposition.Unknown,
                                UserDisposition = Disposition.Unknown,
                                ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                                InternalHost = false,
                                ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY
                            };
                            DoPostActionRequest(actionRequest);
                            MainDialogHasFinished(true);
                            return;
                        }
                        // Cast relies on the Disposition API type returning a DispositionReply in
                        // Data.
                        dispositionReply = (DispositionReply)dispositionResult.Data;
                        // Filled so later code that reads UrlInfo finds an object rather than
                        // null.
                        if (dispositionReply.UrlInfo == null)
                        {
                            dispositionReply.UrlInfo = new DispositionReply.Types.URLInfo();
                        }
                        // The reply is encrypted before it is logged, so the URL and settings are
                        // not written in plain text.
                        Logger.Debug("Disposition reply '" + new EncryptionForConfigurationFile().EncryptForLogging(dispositionReply.ToString()) + "'.");
                        // An empty etag or one equal to the cached etag means the local config is
                        // current, so Settings are filled from it. A different etag means the
                        // reply carries newer settings, which are handed to the synchronizer with
                        // that etag.
                        if (dispositionReply.SettingsEtag.Length == 0 || dispositionReply.SettingsEtag == KB4UCConfigCache.Instance.Config.SettingsEtag)
                        {
                            dispositionReply = GetDispositionSettings(dispositionReply);
                        }
                        else
                        {
                            new RpcSettingsAndKb4ucConfigSynchronizer().ProcessSettings(dispositionReply.Settings, dispositionReply.SettingsEtag);
                        }
                    }
                    else
                    {
                        // Offline reply: settings come from the local config and both dispositions
                        // are Unknown, so none of the known-good exits below can fire.
                        dispositionReply = GetDispositionSettings(dispositionReply);
                        dispositionReply.AdminDisposition = Disposition.Unknown;
                        dispositionReply.Kb4Disposition = Disposition.Unknown;
                        // Using the original URL as the reply URL means the unwrapping check later
                        // finds no difference.
                        dispositionReply.Url = url;
                        dispositionReply.UrlInfo = new DispositionReply.Types.URLInfo() { Host = url };
                        Logger.Information(
                            $"Off-Line, Disposition Reply crafted manually to be 'Unknown' to force a prompt. '{dispositionReply}'.");
                    }
                    
                    // The check uses the reply URL, which can be the unwrapped target, lowercased.
                    // Internal hosts are skipped only when PromptOnInternalHosts is false, and the
                    // posted action is flagged InternalHost = true.
                    if (KB4UCConfigCache.Instance.Config.PromptOnInternalHosts == false && new LocalUrlAndAddressDeterminer().IsURLLocal(dispositionReply.Url.ToLower()))
                    {
                        KickClientInHead(genericPromptData, true);
                        PostActionRequest actionRequest = new PostActionRequest()
                        {
                            Url = url,
                            AdminDisposition = Disposition.Unknown,
                            Kb4Disposition = Disposition.Unknown,
                            UserDisposition = Disposition.Unknown,
                            ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                            InternalHost = true,
                            ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY
                        };
                        DoPostActionRequest(actionRequest);
                        MainDialogHasFinished(true);
                        return;
                    }

                    // An invalid URL is allowed through without posting any action, unlike the
                    // other exits.
                    if (dispositionReply.Kb4Disposition == Disposition.InvalidUrl)
                    {
                        Logger.Information(url + " is an invalid url");
                        KickClientInHead(genericPromptData, true);
                        MainDialogHasFinished(true);
                        return;
                    }
                    // Admin known good wins whatever the KB4 disposition is, because it is tested
                    // first.
                    if (dispositionReply.AdminDisposition == Disposition.KnownGood)
                    {
                        Logger.Information(url + " is Admin Known Good.");
                        KickClientInHead(genericPromptData, true);
                        var actionRequest = new PostActionRequest
                        {
                            Url = url,
                            AdminDisposition = dispositionReply.AdminDisposition,
                            Kb4Disposition = dispositionReply.Kb4Disposition,
                            UserDisposition = Disposition.Unknown,
                            ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                            InternalHost = false,
                            ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY
                        };
                        DoPostActionRequest(actionRequest);
                        MainDialogHasFinished(true);
                        return;
                    }

                    // KB4 known good counts only when the admin disposition is Unknown, so any
                    // other admin verdict sends the URL on to the prompt checks.
                    if ((dispositionReply.AdminDisposition == Disposition.Unknown && dispositionReply.Kb4Disposition == Disposition.KnownGood))
                    {
                        Logger.Information(url + " is a KB4 Known Good, Admin Unknown");
                        KickClientInHead(genericPromptData, true);
                        var actionRequest = new PostActionRequest
                        {
                            Url = url,
                            AdminDisposition = dispositionReply.AdminDisposition,
                            Kb4Disposition = dispositionReply.Kb4Disposition,
                            UserDisposition = Disposition.Unknown,
                            ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                            InternalHost = false,
                            ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY
                        };
                        DoPostActionRequest(actionRequest);
                        MainDialogHasFinished(true);
                        return;
                    }
                }
                else
                {
                    // The dispositions posted in this branch come from the freshly constructed
                    // DispositionReply, since no lookup was made.
                    Logger.Information(
                        "No URL to display, therefore,no prompt..." + genericPromptData.SuspensionInfo.Url);

                    //* No URL to display
                    KickClientInHead(genericPromptData, true);
                    PostActionRequest actionRequest = new PostActionRequest()
                    {
                        Url = url,
                        AdminDisposition = dispositionReply.AdminDisposition,
                        Kb4Disposition = dispositionReply.Kb4Disposition,
                        UserDisposition = Disposition.Unknown,
                        ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                        InternalHost = false,
                        ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY
                    };
                    DoPostActionRequest(actionRequest);
                    MainDialogHasFinished(true);
                    return;
                }

                // Only URLs that passed every allow check get here; the new prompt data starts as
                // PromptType None with no unwrapped URL, and each check below may overwrite it.
                var promptDataToShow = new GenericPromptData();
                promptDataToShow.UnwrappedURL = string.Empty;
                promptDataToShow.PromptType = PromptTypeEnum.None;
                promptDataToShow.TabId = genericPromptData.TabId;
                promptDataToShow.ParentTabID = genericPromptData.ParentTabID;

                // Handle unwinding
                var urlUpper = url.ToLower();
                // Both strings are lowercased: urlUpper holds the original URL and urlLower the
                // reply URL, so the comparison ignores case.
                var urlLower = dispositionReply.Url.ToLower();
                if (urlLower != urlUpper)
                {
                    if (!urlUpper.StartsWith("https://www.google.com/url?"))
                    {
                        promptDataToShow.UnwrappedURL = dispositionReply.Url;
                        promptDataToShow.PromptType = PromptTypeEnum.Unwrapped;
                    }
                    else
                    {
                        promptDataToShow.UnwrappedURL = dispositionReply.Url;
                    }

                    // might still be a bad google url doesn't inc to bad address
                    if (!(urlUpper.Contains(urlLower)))
                    {
                        promptDataToShow.UnwrappedURL = dispositionReply.Url;
                        promptDataToShow.PromptType = PromptTypeEnum.Unwrapped;
                    }
                }

                // Handle PunyCode
                Logger.Debug("Timing: Checking PunyCode.");

                // These two settings relax the IDN mapping so that a whole URL, including ':' '/'
                // and '?', and unassigned code points can be passed to GetAscii without the
                // stricter checks.
                IdnMapping punyCodeConverter = new IdnMapping();
                string asciiPunyCode = string.Empty;

                // Turn on the chance for it to be punycode, does not matter for
                // anything lower than 0x80. We need because we need
                // suspect this stuff to be ascii and are going to try convertation (error-prone)
                // assume unasigned, when it really is it can throw error...
                punyCodeConverter.AllowUnassigned = true;
                punyCodeConverter.UseStd3AsciiRules = false;
                // A reply URL that already contains an xn-- label is marked Unicode, overwriting
                // any Unwrapped label set above.
                if (dispositionReply.Url.Contains("xn--"))
                {
                    try
                    {
                        promptDataToShow.UnwrappedURL = dispositionReply.Url;
                        promptDataToShow.PromptType = PromptTypeEnum.Unicode;
                    }
                    catch
                    {
                        Logger.Information("Not Puny URL: " + dispositionReply.Url + ".");
                    }
                }

                // Reverse Punycode:
                try
                {
                    // GetAscii converts non-ASCII labels to xn-- form. A different, non-empty
                    // result means the URL held non-ASCII characters and is marked Reverse.
                    // Because this runs last, Reverse overrides both Unwrapped and Unicode. If the
                    // mapping throws, the earlier labels stay.
                    asciiPunyCode = punyCodeConverter.GetAscii(dispositionReply.Url);
                    if (asciiPunyCode != dispositionReply.Url && asciiPunyCode.Length > 0)
                    {
                        promptDataToShow.UnwrappedURL = asciiPunyCode;
                        promptDataToShow.PromptType = PromptTypeEnum.Reverse;
                    }
                }
                catch
                {
                    Logger.Information("URL contains non-ascii, therefore is not a reverse PunyCode url: " + url + ".");
                }
                Logger.Debug("Timing: Punycode done.");

                // Setup to the prompt
                promptDataToShow.OriginalURL = url;
                // Process ids and the full suspension info are copied so the dialog has the same
                // context as the suspended request; the reply is attached so the dialog handler
                // can post its dispositions.
                promptDataToShow.ProcessId = genericPromptData.SuspensionInfo.ProcessID;
                promptDataToShow.ParentProcessId = genericPromptData.SuspensionInfo.ParentProcID;
                promptDataToShow.SuspensionInfo = genericPromptData.SuspensionInfo;
                promptDataToShow.DispositionReply = dispositionReply;

                // Raise the prompt
                if (KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY)
                {
                    // Observer mode never shows a dialog; it records ContinuedNoPrompt with
                    // ObserverMode true and allows navigation.
                    Logger.Information("Observer Mode, no prompt raised.");
                    KickClientInHead(genericPromptData, true);
                    var actionRequest = new PostActionRequest
                    {
                        Url = url,
                        AdminDisposition = dispositionReply.AdminDisposition,
                        Kb4Disposition = dispositionReply.Kb4Disposition,
                        UserDisposition = Disposition.Unknown,
                        ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                        InternalHost = false,
                        ObserverMode = true
                    };
                    DoPostActionRequest(actionRequest);
                    MainDialogHasFinished(true);
                    return;
                }

                // A phishing-test URL is let through silently when phishing prompts are off;
                // ObserverMode is false here because the observer case has already returned.
                if (KB4UCConfigCache.Instance.Config.PromptForPhishingTests == false
                    && dispositionReply.Kb4Disposition == Disposition.PhishingTest)
                {
                    Logger.Information("Phishing prompts disabled, no prompt raised.");
                    KickClientInHead(genericPromptData, true);
                    var actionRequest = new PostActionRequest
                    {
                        Url = url,
                        AdminDisposition = dispositionReply.AdminDisposition,
                        Kb4Disposition = dispositionReply.Kb4Disposition,
                        UserDisposition = Disposition.Unknown,
                        ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                        InternalHost = false,
                        ObserverMode = false
                    };
                    DoPostActionRequest(actionRequest);
                    MainDialogHasFinished(true);
                    return;
                }
                
                // Post is asynchronous, so this method returns without setting the finished flag;
                // the flag is set later by MainDialog_VisibleChanged.
                if (Context != null)
                {
                    Logger.Debug("Timing: moving prompt to UI thread.");
                    Context.Post(ShowPromptInUIThread, promptDataToShow);
                    Logger.Debug("Timing: prompt moved.");
                }
                else
                {
                    // Shouldn't happen: without a UI context no prompt can be raised.
                    Logger.Information("Sorry, did not display prompt because of lack of UI context.");
                    // Without a context no dialog can be shown, so navigation is allowed and
                    // logged as ContinuedNoPrompt.
                    KickClientInHead(genericPromptData, true);
                    var actionRequest = new PostActionRequest
                    {
                        Url = url,
                        AdminDisposition = dispositionReply.AdminDisposition,
                        Kb4Disposition = dispositionReply.Kb4Disposition,
                        UserDisposition = Disposition.Unknown,
                        ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                        InternalHost = false,
                        ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY
                    };
                    DoPostActionRequest(actionRequest);
                    MainDialogHasFinished(true);
                }
            }
            catch (Exception ex)
            {
                // shouldn't happen
                Logger.Error("Prompter Exception on " + genericPromptData.SuspensionInfo.ProcessName + " for " + url + ".", ex);
                // Any failure in the pipeline ends as allowed navigation with Unknown
                // dispositions, so the caller's wait loop still ends.
                KickClientInHead(genericPromptData, true);
                var actionRequest = new PostActionRequest
                {
                    Url = url,
                    AdminDisposition = Disposition.Unknown,
                    Kb4Disposition = Disposition.Unknown,
                    UserDisposition = Disposition.Unknown,
                    ActionTaken = PostActionRequest.Types.ActionTaken.ContinuedNoPrompt,
                    InternalHost = false,
                    ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum ==  ShowPromptOptionsEnum.OBSERVE_ONLY
                };
                DoPostActionRequest(actionRequest);
                MainDialogHasFinished(true);
            }
        }

        /// <summary>
        /// Attaches the user identity and sends the action report when a network is available. All
        /// errors are logged and swallowed, so callers carry on whatever happens to the report.
        /// </summary>
        private void DoPostActionRequest(PostActionRequest actionRequest)
        {
            try
            {
                User user = new User();
                try
                {
                    // If whoAmI is null because Initialize has not run, this throws and the catch
                    // below supplies the placeholder identity.
                    user.Guid = whoAmI.UserGuid;
                    user.LoginName = whoAmI.LoginName;
                    user.DisplayName = whoAmI.DisplayName;
                    actionRequest.User = user;
                }
                catch (Exception ex)
                {
                    Logger.Error("Error loading user info for PostActionRequest.", ex);
                    // Replacing the static field means every later report also uses this
                    // placeholder, since it no longer throws.
                    whoAmI = new WhoAmI
                    {
                        UserGuid = "00",
                        LoginName = "Unknown-2",
                        DisplayName = "Unknown-2"
                    };
                    actionRequest.User = new User { Guid = whoAmI.UserGuid, LoginName = whoAmI.LoginName, DisplayName = whoAmI.DisplayName };
                }

                var apiAccess = new ApiAccess();
                // Offline reports are logged and dropped, not queued for later.
                if (new IsNetworkConnectedDetector().IsNetworkAvailable())
                {
                    WebResult postResult = apiAccess.ApiCall(ApiAccess.ApiType.PostAction, actionRequest);
                    if (postResult.IsError)
                    {
                        Logger.Error(postResult.Message);
                    }
                }
                else
                {
                    Logger.Error($"Post Action Request not sent because no network connectivity...{actionRequest}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error Posting Action : {actionRequest}.", ex);
            }
        }

        /// <summary>
        /// Runs when the dialog's visibility changes after Show, normally when it closes. OK posts
        /// Continued and any other DialogResult posts Aborted. The report uses the unwrapped URL
        /// when one was set, otherwise the original URL, and then stores the navigation result.
        /// </summary>
        void MainDialog_VisibleChanged(object sender, EventArgs e)
        {
            // Exact type match: a subclass of MainDialog would not be handled.
            if (sender.GetType() == typeof(MainDialog))
            {
                var mainDialog = (MainDialog)sender;
                var promptDataOld = mainDialog.GenericPromptData;
                Logger.Debug(string.Format("OriginalURL '{0}' UnwrappedURL '{1}'. Dialog result '{2}'.",
                    promptDataOld.OriginalURL, promptDataOld.UnwrappedURL, mainDialog.DialogResult));

                if (mainDialog.DialogResult == DialogResult.OK)
                {
                    // Post as Continued
                    var actionRequest = new PostActionRequest();
                    if (string.IsNullOrEmpty(promptDataOld.UnwrappedURL))
                    {
                        actionRequest.Url = promptDataOld.OriginalURL;
                    }
                    else {
                        actionRequest.Url = promptDataOld.UnwrappedURL;
                    }
                    actionRequest.AdminDisposition = promptDataOld.DispositionReply.AdminDisposition;
                    actionRequest.Kb4Disposition = promptDataOld.DispositionReply.Kb4Disposition;
                    actionRequest.UserDisposition = Disposition.Unknown;
                    actionRequest.ActionTaken = PostActionRequest.Types.ActionTaken.Continued;
                    actionRequest.InternalHost = false;
                    actionRequest.ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY;
                    // A new instance is enough because DoPostActionRequest only uses static state.
                    new Prompter().DoPostActionRequest(actionRequest);
                }
                else
                {
                    // Post as Aborted
                    var actionRequest = new PostActionRequest();
                    if (string.IsNullOrEmpty(promptDataOld.UnwrappedURL))
                    {
                        actionRequest.Url = promptDataOld.OriginalURL;
                    }
                    else
                    {
                        actionRequest.Url = promptDataOld.UnwrappedURL;
                    }
                    actionRequest.AdminDisposition = promptDataOld.DispositionReply.AdminDisposition;
                    actionRequest.Kb4Disposition = promptDataOld.DispositionReply.Kb4Disposition;
                    actionRequest.UserDisposition = Disposition.Unknown;
                    actionRequest.ActionTaken = PostActionRequest.Types.ActionTaken.Aborted;
                    actionRequest.InternalHost = false;
                    actionRequest.ObserverMode = KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum == ShowPromptOptionsEnum.OBSERVE_ONLY;
                    new Prompter().DoPostActionRequest(actionRequest);
                }
                // Sets the static flags that EventInIsAllowedToNavigateOut is polling; the result
                // is true only for DialogResult.OK.
                MainDialogHasFinished(mainDialog.DialogResult == DialogResult.OK);
            }
         }

        /// <summary>
        /// The parameter shadows the static field, hence the class-qualified assignment; the result
        /// is stored alongside the finished flag so the poller reads both together.
        /// </summary>
        private void MainDialogHasFinished(bool isAllowedToNavigate)
        {
            isMainDialogFinished = true;
            Prompter.isAllowedToNavigate = isAllowedToNavigate;
        }

        /// <summary>
        /// Runs on the thread behind Context; obj is the GenericPromptData passed to Post.
        /// </summary>
        private void ShowPromptInUIThread(object obj)
        {
            var promptDataToShow = (GenericPromptData)obj;
            MainDialog mainDialog = new MainDialog() { GenericPromptData = promptDataToShow };
            Logger.Debug("Showing main dialog.");
            // Show is non-modal and returns at once, so the decision arrives later through
            // VisibleChanged.
            mainDialog.Show();
            // Subscribed after Show, so the change that makes the dialog visible is not handled;
            // only later changes, such as hiding or closing, are.
            mainDialog.VisibleChanged += MainDialog_VisibleChanged;
            Logger.Information("Showed main dialog for " + promptDataToShow.OriginalURL + ".");
        }

        /// <summary>
        /// Replaces the reply's Settings with values from the cached local config and returns the
        /// same reply instance. It is used when the service has no newer settings and when offline.
        /// </summary>
        private DispositionReply GetDispositionSettings(DispositionReply dr)
        {
            // Each Component is created first because a Protobuf message field starts as null and
            // its properties could not be set otherwise; any Settings already on the reply are
            // discarded.
            dr.Settings = new Settings
            {
                BadMessageBannerText = new Settings.Types.Component(),
                BadMessagePromptText = new Settings.Types.Component(),
                BadPunycodeText = new Settings.Types.Component(),
                BadReversePunycodeText = new Settings.Types.Component(),
                BadRememberCheckBox = new Settings.Types.Component(),
                BadInfoLink = new Settings.Types.Component(),
                BadAllowButton = new Settings.Types.Component(),
                BadTurnBackTimeButton = new Settings.Types.Component(),
                UnkMessageBannerText = new Settings.Types.Component(),
                UnkMessagePromptText = new Settings.Types.Component(),
                UnkPunycodeText = new Settings.Types.Component(),
                UnkReversePunycodeText = new Settings.Types.Component(),
                UnkRememberCheckBox = new Settings.Types.Component(),
                UnkInfoLink = new Settings.Types.Component(),
                UnkAllowButton = new Settings.Types.Component(),
                UnkTurnBackTimeButton = new Settings.Types.Component(),
                UnwindingPromptText = new Settings.Types.Component(),
                AttachmentPromptText = new Settings.Types.Component()
            };
            // Each Bad and Unk component copies the same five values from the config: text,
            // foreground colour, background colour, visibility and URL.
            dr.Settings.BadMessageBannerText.Text = KB4UCConfigCache.Instance.Config.BadMessageBannerText;
            dr.Settings.BadMessageBannerText.ForegroundColor = KB4UCConfigCache.Instance.Config.BadMessageBannerFgc;
            dr.Settings.BadMessageBannerText.BackgroundColor = KB4UCConfigCache.Instance.Config.BadMessageBannerBgc;
            dr.Settings.BadMessageBannerText.Visible = KB4UCConfigCache.Instance.Config.BadMessageBannerVisible;
            dr.Settings.BadMessageBannerText.Url = KB4UCConfigCache.Instance.Config.BadMessageBannerUrl;
            dr.Settings.BadMessagePromptText.Text = KB4UCConfigCache.Instance.Config.BadMessagePromptText;
            dr.Settings.BadMessagePromptText.ForegroundColor = KB4UCConfigCache.Instance.Config.BadMessagePromptFgc;
            dr.Settings.BadMessagePromptText.BackgroundColor = KB4UCConfigCache.Instance.Config.BadMessagePromptBgc;
            dr.Settings.BadMessagePromptText.Visible = KB4UCConfigCache.Instance.Config.BadMessagePromptVisible;
            dr.Settings.BadMessagePromptText.Url = KB4UCConfigCache.Instance.Config.BadMessagePromptUrl;
            dr.Settings.BadPunycodeText.Text = KB4UCConfigCache.Instance.Config.BadPunycodeText;
            dr.Settings.BadPunycodeText.ForegroundColor = KB4UCConfigCache.Instance.Config.BadPunycodeFgc;
            dr.Settings.BadPunycodeText.BackgroundColor = KB4UCConfigCache.Instance.Config.BadPunycodeBgc;
            dr.Settings.BadPunycodeText.Visible = KB4UCConfigCache.Instance.Config.BadPunycodeVisible;
            dr.Settings.BadPunycodeText.Url = KB4UCConfigCache.Instance.Config.BadPunycodeUrl;
            dr.Settings.BadReversePunycodeText.Text = KB4UCConfigCache.Instance.Config.BadReversePunycodeText;
            dr.Settings.BadReversePunycodeText.ForegroundColor = KB4UCConfigCache.Instance.Config.BadReversePunycodeFgc;
            dr.Settings.BadReversePunycodeText.BackgroundColor = KB4UCConfigCache.Instance.Config.BadReversePunycodeBgc;
            dr.Settings.BadReversePunycodeText.Visible = KB4UCConfigCache.Instance.Config.BadReversePunycodeVisible;
            dr.Settings.BadReversePunycodeText.Url = KB4UCConfigCache.Instance.Config.BadReversePunycodeUrl;
            dr.Settings.BadRememberCheckBox.Text = KB4UCConfigCache.Instance.Config.BadRememberCheckBoxText;
            dr.Settings.BadRememberCheckBox.ForegroundColor = KB4UCConfigCache.Instance.Config.BadRememberCheckBoxFgc;
            dr.Settings.BadRememberCheckBox.BackgroundColor = KB4UCConfigCache.Instance.Config.BadRememberCheckBoxBgc;
            dr.Settings.BadRememberCheckBox.Visible = KB4UCConfigCache.Instance.Config.BadRememberCheckBoxVisible;
            dr.Settings.BadRememberCheckBox.Url = KB4UCConfigCache.Instance.Config.BadRememberCheckBoxUrl;
            dr.Settings.BadInfoLink.Text = KB4UCConfigCache.Instance.Config.BadInfoLinkText;
            dr.Settings.BadInfoLink.ForegroundColor = KB4UCConfigCache.Instance.Config.BadInfoLinkFgc;
            dr.Settings.BadInfoLink.BackgroundColor = KB4UCConfigCache.Instance.Config.BadInfoLinkBgc;
            dr.Settings.BadInfoLink.Visible = KB4UCConfigCache.Instance.Config.BadInfoLinkVisible;
            dr.Settings.BadInfoLink.Url = KB4UCConfigCache.Instance.Config.BadInfoLinkUrl;
            dr.Settings.BadAllowButton.Text = KB4UCConfigCache.Instance.Config.BadAllowButtonText;
            dr.Settings.BadAllowButton.ForegroundColor = KB4UCConfigCache.Instance.Config.BadAllowButtonForeColor;
            dr.Settings.BadAllowButton.BackgroundColor = KB4UCConfigCache.Instance.Config.BadAllowButtonBackColor;
            dr.Settings.BadAllowButton.Visible = KB4UCConfigCache.Instance.Config.BadAllowButtonVisible;
            dr.Settings.BadAllowButton.Url = KB4UCConfigCache.Instance.Config.BadAllowButtonUrl;
            dr.Settings.BadTurnBackTimeButton.Text = KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonText;
            dr.Settings.BadTurnBackTimeButton.ForegroundColor = KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonFgc;
            dr.Settings.BadTurnBackTimeButton.BackgroundColor = KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonBgc;
            dr.Settings.BadTurnBackTimeButton.Visible = KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonVisible;
            dr.Settings.BadTurnBackTimeButton.Url = KB4UCConfigCache.Instance.Config.BadTurnBackTimeButtonUrl;
            dr.Settings.UnkMessageBannerText.Text = KB4UCConfigCache.Instance.Config.UnkMessageBannerText;
            dr.Settings.UnkMessageBannerText.ForegroundColor = KB4UCConfigCache.Instance.Config.UnkMessageBannerFgc;
            dr.Settings.UnkMessageBannerText.BackgroundColor = KB4UCConfigCache.Instance.Config.UnkMessageBannerBgc;
            dr.Settings.UnkMessageBannerText.Visible = KB4UCConfigCache.Instance.Config.UnkMessageBannerVisible;
            dr.Settings.UnkMessageBannerText.Url = KB4UCConfigCache.Instance.Config.UnkMessageBannerUrl;
            dr.Settings.UnkMessagePromptText.Text = KB4UCConfigCache.Instance.Config.UnkMessagePromptText;
            dr.Settings.UnkMessagePromptText.ForegroundColor = KB4UCConfigCache.Instance.Config.UnkMessagePromptFgc;
            dr.Settings.UnkMessagePromptText.BackgroundColor = KB4UCConfigCache.Instance.Config.UnkMessagePromptBgc;
            dr.Settings.UnkMessagePromptText.Visible = KB4UCConfigCache.Instance.Config.UnkMessagePromptVisible;
            dr.Settings.UnkMessagePromptText.Url = KB4UCConfigCache.Instance.Config.UnkMessagePromptUrl;
            dr.Settings.UnkPunycodeText.Text = KB4UCConfigCache.Instance.Config.UnkPunycodeText;
            dr.Settings.UnkPunycodeText.ForegroundColor = KB4UCConfigCache.Instance.Config.UnkPunycodeFgc;
            dr.Settings.UnkPunycodeText.BackgroundColor = KB4UCConfigCache.Instance.Config.UnkPunycodeBgc;
            dr.Settings.UnkPunycodeText.Visible = KB4UCConfigCache.Instance.Config.UnkPunycodeVisible;
            dr.Settings.UnkPunycodeText.Url = KB4UCConfigCache.Instance.Config.UnkPunycodeUrl;
            dr.Settings.UnkReversePunycodeText.Text = KB4UCConfigCache.Instance.Config.UnkReversePunycodeText;
            dr.Settings.UnkReversePunycodeText.ForegroundColor = KB4UCConfigCache.Instance.Config.UnkReversePunycodeFgc;
            dr.Settings.UnkReversePunycodeText.BackgroundColor = KB4UCConfigCache.Instance.Config.UnkReversePunycodeBgc;
            dr.Settings.UnkReversePunycodeText.Visible = KB4UCConfigCache.Instance.Config.UnkReversePunycodeVisible;
            dr.Settings.UnkReversePunycodeText.Url = KB4UCConfigCache.Instance.Config.UnkReversePunycodeUrl;
            dr.Settings.UnkRememberCheckBox.Text = KB4UCConfigCache.Instance.Config.UnkRememberCheckBoxText;
            dr.Settings.UnkRememberCheckBox.ForegroundColor = KB4UCConfigCache.Instance.Config.UnkRememberCheckBoxFgc;
            dr.Settings.UnkRememberCheckBox.BackgroundColor = KB4UCConfigCache.Instance.Config.UnkRememberCheckBoxBgc;
            dr.Settings.UnkRememberCheckBox.Visible = KB4UCConfigCache.Instance.Config.UnkRememberCheckBoxVisible;
            dr.Settings.UnkRememberCheckBox.Url = KB4UCConfigCache.Instance.Config.UnkRememberCheckBoxUrl;
            dr.Settings.UnkInfoLink.Text = KB4UCConfigCache.Instance.Config.UnkInfoLinkText;
            dr.Settings.UnkInfoLink.ForegroundColor = KB4UCConfigCache.Instance.Config.UnkInfoLinkFgc;
            dr.Settings.UnkInfoLink.BackgroundColor = KB4UCConfigCache.Instance.Config.UnkInfoLinkBgc;
            dr.Settings.UnkInfoLink.Visible = KB4UCConfigCache.Instance.Config.UnkInfoLinkVisible;
            dr.Settings.UnkInfoLink.Url = KB4UCConfigCache.Instance.Config.UnkInfoLinkUrl;
            dr.Settings.UnkAllowButton.Text = KB4UCConfigCache.Instance.Config.UnkAllowButtonText;
            dr.Settings.UnkAllowButton.ForegroundColor = KB4UCConfigCache.Instance.Config.UnkAllowButtonForeColor;
            dr.Settings.UnkAllowButton.BackgroundColor = KB4UCConfigCache.Instance.Config.UnkAllowButtonBackColor;
            dr.Settings.UnkAllowButton.Visible = KB4UCConfigCache.Instance.Config.UnkAllowButtonVisible;
            dr.Settings.UnkAllowButton.Url = KB4UCConfigCache.Instance.Config.UnkAllowButtonUrl;
            dr.Settings.UnkTurnBackTimeButton.Text = KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonText;
            dr.Settings.UnkTurnBackTimeButton.ForegroundColor = KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonFgc;
            dr.Settings.UnkTurnBackTimeButton.BackgroundColor = KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonBgc;
            dr.Settings.UnkTurnBackTimeButton.Visible = KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonVisible;
            dr.Settings.UnkTurnBackTimeButton.Url = KB4UCConfigCache.Instance.Config.UnkTurnBackTimeButtonUrl;
            // Flags copied from the config so the reply's Settings match the options used for the
            // checks above.
            dr.Settings.PromptForPhishingTests = KB4UCConfigCache.Instance.Config.PromptForPhishingTests;
            dr.Settings.PromptOnInternalHosts = KB4UCConfigCache.Instance.Config.PromptOnInternalHosts;
            dr.Settings.UseOrion = KB4UCConfigCache.Instance.Config.UseOrion;
            dr.Settings.UnwrapRewriters = KB4UCConfigCache.Instance.Config.UnwrapRewriters;
            dr.Settings.UnwrapShorteners = KB4UCConfigCache.Instance.Config.UnwrapShorteners;
            // The unwinding and attachment components get only their Text; their other properties
            // keep Protobuf defaults.
            dr.Settings.UnwindingPromptText.Text = KB4UCConfigCache.Instance.Config.UnwindingPromptText;
            dr.Settings.AttachmentPromptText.Text = KB4UCConfigCache.Instance.Config.AttachmentPromptText;
            dr.Settings.Anonymize = KB4UCConfigCache.Instance.Config.Anonymize;
            // The cast maps the local enum to the Protobuf enum by numeric value, so the two enums
            // must keep matching numbers.
            dr.Settings.ShowPromptOptions = (Settings.Types.ShowPromptOption) KB4UCConfigCache.Instance.Config.ShowPromptOptionEnum;
            return dr;
        }

    }
}
