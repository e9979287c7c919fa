/*
 * Shows a warning dialog for a link. Setting GenericPromptData fills the labels and buttons from
 * the reply's settings and resizes the form. The keep-going button closes the dialog with
 * DialogResult OK; every other way of closing leaves Cancel, which the constructor and Shown both
 * set. AdjustControlsFor picks one of two layouts: a single-URL layout when the unwrapped URL is
 * empty or equals the original ignoring case, or a two-URL layout that shows the original, a
 * warning text chosen by prompt type, and the unwrapped URL. Either layout grows the form by the
 * amount its auto-sized labels and panels exceed their minimum heights.
 */
using System;
using System.Windows.Forms;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    /// <summary>
    /// This is the main prompt used to warn about/alert on unknown links.
    /// </summary>
    public partial class MainDialog : Form
    {

        /// <summary>
        /// Height threshold for pnlMessage in the single-URL layout. Only the height beyond this
        /// value adds to the form's growth.
        /// </summary>
        private const int PanelSizeMaxNoPunyNoUnwind = 145;
        /// <summary>
        /// Height cap for the message and unwrapped-URL panels in the two-URL layout, applied once
        /// the message label is taller than this.
        /// </summary>
        private const int MAX_HALF_PANEL = 200;
        private const int PxlGapInControls = 5;
        
        private GenericPromptData genericPromptData;

        internal Button btnTBT;
        internal Button btnKeepGoing;

        public MainDialog()
        {
            InitializeComponent();
            Text = "QuadaVia Second Chance";
            DialogResult = DialogResult.Cancel; // default in case they just close the dialog somehow
        }

        /// <summary>
        ///     Data used to populate prompt
        /// </summary>
        public GenericPromptData GenericPromptData
        {
            get { return genericPromptData; }
            set
            {
                genericPromptData = value;
                // The layout is adjusted as soon as the value is set, so the value needs a
                // non-null DispositionReply and Settings. Control positions are shifted relative
                // to where they currently are, so the adjustment assumes the designer layout.
                AdjustControlsFor(value);
            }
        }

        private bool IsBadReply(QuadaVia.SecondChance.Rpc.DispositionReply reply)
        {
            return false;
        }

        /// <summary>
        ///     Bring the dialog to the front and give focus to the turn back time button
        /// </summary>
        private void MainDialog_Shown(object sender, EventArgs e)
        {
            TopMost = true;
            // Resetting the result to Cancel here makes closing by the title bar or Escape report
            // Cancel.
            DialogResult = DialogResult.Cancel;
            BringToFront();
            btnTBT.Focus();
        }

        /// <summary>
        ///     Handle the turn back time button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnTBT_Click(object sender, EventArgs e)
        {
            // The result stays Cancel, as set in the constructor and in Shown.
            Visible = false;
            Close();
        }

        /// <summary>
        ///     Handle the "It's Ok, Continue To This Site" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnKeepGoing_Click(object sender, EventArgs e)
        {
            // OK is the only result that reports that the user chose to continue to the link.
            DialogResult = DialogResult.OK;
            Visible = false;
            Close();
        }

        private void AdjustControlsFor(GenericPromptData data)
        {
            var reply = data.DispositionReply;
            var settings = reply.Settings;

            lblMessage.Text = reply.Url;
            lblHeaderBanner.Text = settings.UnkMessageBannerText.Text;
            lblPromptMessage.Text = settings.UnkMessagePromptText.Text;

            pnlPunyWarning.Visible = false;
            lblPunyWarning.Visible = lblPunyUrl2.Visible = false;
            pnlPunyMsg.Visible = false;

            btnKeepGoing.Visible = settings.UnkAllowButton.Visible;
            btnKeepGoing.Text = settings.UnkAllowButton.Text;
            btnTBT.Text = settings.UnkTurnBackTimeButton.Text;
            if (data.UnwrappedURL.Length == 0 || data.UnwrappedURL.ToLower() == data.OriginalURL.ToLower())
            {
                // This is how far the auto-sized prompt label grew past its minimum height, which
                // is 21 in the designer. A prompt that wraps to 42 px gives 21.
                int heightDiff = lblPromptMessage.Size.Height - lblPromptMessage.MinimumSize.Height;
                int shiftDown = heightDiff;
                // Attachment prompts show lblUnwindDownloaded below the prompt, shifted by
                // heightDiff. pnlMessage moves down by the same amount plus that label's growth
                // beyond its minimum height.
                if (data.PromptType == PromptTypeEnum.Attachment)
                {
                    try
                    {
                        lblUnwindDownloaded.Text = settings.AttachmentPromptText.Text;
                    }
                    catch
                    {
                        lblUnwindDownloaded.Text = "The attachment was downloaded from your email. The link you clicked will take you to:";
                    }
                    lblUnwindDownloaded.Top += heightDiff;
                    lblUnwindDownloaded.Visible = true;
                    shiftDown += lblUnwindDownloaded.Height;
                    pnlMessage.Top += heightDiff + lblUnwindDownloaded.Height - lblUnwindDownloaded.MinimumSize.Height;
                }
                else
                {
                    // With no attachment label, pnlMessage moves up by that label's minimum
                    // height, offset by heightDiff. Example: with heightDiff 0 and a 17 px
                    // minimum, Top goes from 115 to 98.
                    pnlMessage.Top += heightDiff - lblUnwindDownloaded.MinimumSize.Height;
                }

                int totalInc = shiftDown;
                // Example: a 24 px panel gives -121 and adds nothing. Only a panel taller than 145
                // px adds height.
                int msgExtra = pnlMessage.Size.Height - PanelSizeMaxNoPunyNoUnwind;
                if (msgExtra > 0)
                {
                    totalInc += msgExtra;
                }

                // The form only grows here; a negative total leaves its size unchanged.
                if (totalInc > 0)
                {
                    Size = new System.Drawing.Size(Width, Size.Height + totalInc);
                }
            }
            else
            {
                bool isMax = false;
                int maxPanelHeight = pnlMessage.MaximumSize.Height;

                // The two-URL layout shows the original URL in lblMessage, replacing reply.Url,
                // which was set above.
                lblMessage.Text = data.OriginalURL;
                lblPunyUrl2.Text = data.UnwrappedURL;
                switch (data.PromptType)
                {
                    case PromptTypeEnum.Unicode:
                        lblPunyWarning.Text = settings.UnkPunycodeText.Text;
                        break;

                    case PromptTypeEnum.Reverse:
                        lblPunyWarning.Text = settings.UnkReversePunycodeText.Text;
                        break;

                    case PromptTypeEnum.Unwrapped:
                        try
                        {
                            // If reading UnwindingPromptText throws, the fixed text in the catch
                            // block is shown instead.
                            lblPunyWarning.Text = settings.UnwindingPromptText.Text;
                        }
                        catch
                        {
                            lblPunyWarning.Text = "We've decoded this link for you. It actually takes you to:";
                        }
                        break;

                    // Any other prompt type, Attachment included, gets the punycode warning text.
                    default:
                        lblPunyWarning.Text = settings.UnkPunycodeText.Text;
                        break;
                }

                int heightDiff = lblPromptMessage.Size.Height - lblPromptMessage.MinimumSize.Height;
                int unwindHeight = lblUnwindDownloaded.MinimumSize.Height;
                // vertExtraPxls starts at heightDiff minus the unwind label's minimum height. With
                // no prompt growth, pnlMessage moves up 17 px, the same as in the single-URL
                // layout.
                int vertExtraPxls = heightDiff - unwindHeight;

                pnlMessage.Top += vertExtraPxls;

                // A message label taller than 200 px lowers the cap from the designer's 300 to
                // 200. The cap then also applies to pnlPunyMsg below.
                if (lblMessage.Height > MAX_HALF_PANEL)
                {
                    isMax = true;
                    maxPanelHeight = MAX_HALF_PANEL;
                }

                if (isMax && lblMessage.Height >= maxPanelHeight)
                {
                    // pnlMessage is pinned at the cap with a vertical scrollbar, so a long URL
                    // scrolls instead of growing the form further. The width is taken from
                    // pnlPunyMsg.
                    pnlMessage.Size = new System.Drawing.Size(pnlPunyMsg.Width, maxPanelHeight);
                    pnlMessage.MaximumSize = new System.Drawing.Size(pnlPunyMsg.Width, maxPanelHeight);
                    pnlMessage.Height = maxPanelHeight;
                    pnlMessage.VerticalScroll.Enabled = true;
                    pnlMessage.VerticalScroll.Visible = true;
                    pnlMessage.PerformLayout();
                }
                vertExtraPxls += pnlMessage.Height - pnlMessage.MinimumSize.Height;

                // The warning panel sits 20 px below the message panel and takes its label's
                // height, and the URL panel follows 10 px below it.
                pnlPunyWarning.Top = pnlMessage.Bottom + 20;
                pnlPunyWarning.Height = lblPunyWarning.Height;
                lblPunyWarning.Location = new System.Drawing.Point(0, 0);

                vertExtraPxls += pnlPunyWarning.Size.Height - pnlPunyWarning.MinimumSize.Height;

                pnlPunyMsg.Top = pnlPunyWarning.Bottom + 10;
                // The unwrapped-URL panel is capped at maxPanelHeight and scrolls. Example: a 350
                // px label with a 300 cap adds 300 - 24 = 276.
                if (lblPunyUrl2.Height > maxPanelHeight)
                {
                    pnlPunyMsg.Size = new System.Drawing.Size(pnlPunyMsg.Width, maxPanelHeight);
                    pnlPunyMsg.MaximumSize = new System.Drawing.Size(pnlPunyMsg.Width, maxPanelHeight);
                    pnlPunyMsg.Height = maxPanelHeight;
                    pnlPunyMsg.VerticalScroll.Enabled = true;
                    pnlPunyMsg.VerticalScroll.Visible = true;
                    pnlPunyMsg.PerformLayout();
                    vertExtraPxls += maxPanelHeight - pnlPunyMsg.MinimumSize.Height;
                }
                else
                {
                    vertExtraPxls += lblPunyUrl2.Size.Height - lblPunyUrl2.MinimumSize.Height;
                }
                lblPunyUrl2.Location = new System.Drawing.Point(0, 0);

                // Example: with every label at its designer minimum, the total is -17 + 0 + (17 -
                // 24) + 0 = -24, so the form keeps its size.
                if (vertExtraPxls > 0)
                {
                    Size = new System.Drawing.Size(Width, Size.Height + vertExtraPxls);
                    PerformLayout();
                }
                pnlPunyWarning.PerformLayout();

                // The warning controls are made visible only after they have been positioned.
                pnlPunyWarning.Visible = true;
                lblPunyWarning.Visible = true;
                pnlPunyMsg.Visible = true;
                lblPunyUrl2.Visible = true;
            }

            // Both layouts hide the info link and the remember checkbox.
            lnkInfo.Visible = false;

            chkRemember.Visible = false;
        }

        private void MainDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Allow one to re-open the window using up Arrow keyboard shortcut
            // after they already closed it once. Should never happen but can
            // if user keeps making decisions
            Visible = false;
        }

        private void MainDialog_Load(object sender, EventArgs e)
        {
            Visible = true;
        }
    }
}
