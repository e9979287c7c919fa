/*
 * Covers the user dialog program in three parts: a full run of its message-loop form with one
 * injected link, decoding base64 hook data into a URL, and a URL quirk that restores a lost slash.
 * Pointer, Text and Number build the hook byte layouts. A pointer is eight zero bytes, and a
 * number is four bytes. Text is a 4-byte length that counts the terminator, then the UTF-16 text
 * with its null, so "open" gives the length 5 followed by ten bytes.
 */
using QuadaVia.SecondChance.MainDialogAndWebappClient;
using QuadaVia.SecondChance.UserDialog;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace QuadaVia.SecondChance.Tests
{
    public class UserDialogTests
    {
        private static byte[] Pointer() => new byte[8];

        private static byte[] Text(string text) =>
            BitConverter.GetBytes(text.Length + 1).Concat(Encoding.Unicode.GetBytes(text + "\0")).ToArray();

        private static byte[] Number(int number) => BitConverter.GetBytes(number);

        [Fact]
        public void OpenedLinkRaisesTheDialogAndTurningBackDeniesIt()
        {
            using (var server = new ApiServerStandIn())
            {
                AppMainLoopForm appMainLoopForm = null;
                // The form runs its own message loop on an STA thread, as WinForms requires.
                var uiThread = new Thread(() =>
                {
                    appMainLoopForm = new AppMainLoopForm();
                    Application.Run(appMainLoopForm);
                });
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.Start();
                // MainDialogWrapper is static and other tests of this process initialized it
                // without a UI context, so the link is injected once the form's queued
                // initialization has run on the UI thread.
                while (appMainLoopForm == null || !appMainLoopForm.Created)
                {
                    Thread.Sleep(50);
                }
                // Invoke returns only after the UI thread has run everything queued before this
                // empty action.
                appMainLoopForm.Invoke(new Action(() => { }));
                new InjecterOfOneEvent(appMainLoopForm, "http://unknown.example/page").InjectOneEvent();

                string shownUrl = null;
                // Every half second, up to 120 times (about a minute) or until the UI thread ends,
                // this queues a search for visible MainDialog forms. It records each form's URL
                // and clicks its btnTBT.
                for (int i = 0; i < 120 && !uiThread.Join(500); i++)
                {
                    appMainLoopForm.BeginInvoke(new Action(() =>
                    {
                        foreach (var dialog in Application.OpenForms.OfType<MainDialog>().Where(form => form.Visible).ToList())
                        {
                            shownUrl = dialog.GenericPromptData.OriginalURL;
                            dialog.btnTBT.PerformClick();
                        }
                    }));
                }

                Assert.Equal("http://unknown.example/page", shownUrl);
                // After btnTBT, the form refuses navigation and the server records the action as
                // ABORTED.
                bool isAllowedToNavigate = appMainLoopForm.IsAllowedToNavigate;
                Assert.False(isAllowedToNavigate);
                Assert.Contains("\"actionTaken\": \"ABORTED\"", server.LastAction());
            }
        }

        [Fact]
        public void HookDataDecodesAndRefusesBytesLeftOver()
        {
            // The first layout is a pointer, two texts and three integers. The second is two
            // pointers, an integer, two texts and six integers. Quotes around the first URL are
            // dropped from the result.
            byte[] shellExecute = Pointer().Concat(Text("open")).Concat(Text("\"https://bad.example/x\"")).Concat(Number(0)).Concat(Number(0)).Concat(Number(1)).ToArray();
            byte[] shellExecuteEx = Pointer().Concat(Pointer()).Concat(Number(0)).Concat(Text("open")).Concat(Text("https://good.example/"))
                                             .Concat(Number(0)).Concat(Number(0)).Concat(Number(60)).Concat(Number(0)).Concat(Number(0)).Concat(Number(1)).ToArray();

            Assert.Equal("https://bad.example/x", new HookFactory(Convert.ToBase64String(shellExecute)).Create(0).Url);
            Assert.Equal("https://good.example/", new HookFactory(Convert.ToBase64String(shellExecuteEx)).Create(1).Url);
            // Two extra bytes after either layout raise InvalidDataException, and so does a hook
            // kind other than 0 or 1.
            Assert.Throws<InvalidDataException>(() => new HookFactory(Convert.ToBase64String(shellExecute.Concat(new byte[2]).ToArray())).Create(0));
            Assert.Throws<InvalidDataException>(() => new HookFactory(Convert.ToBase64String(shellExecuteEx.Concat(new byte[2]).ToArray())).Create(1));
            Assert.Throws<InvalidDataException>(() => new HookFactory(Convert.ToBase64String(shellExecute)).Create(2));
        }

        [Fact]
        public void ProofpointLinksGetTheirMissingSlashBack()
        {
            var quirk = new ProofpointUrlWithMissingSlashQuirk();

            // Only urldefense hosts, in any letter case, get the missing slash after http: or
            // https: restored, and their host comes back in lower case. A URL that already has
            // both slashes, or one on another host, is returned unchanged.
            Assert.Equal("https://urldefense.com/v3/__https://example.com/a__;!!x", quirk.ImproveUrlIfNeeded("https://urldefense.com/v3/__https:/example.com/a__;!!x"));
            Assert.Equal("https://urldefense.proofpoint.com/v3/__http://example.com", quirk.ImproveUrlIfNeeded("https://URLDEFENSE.proofpoint.com/v3/__http:/example.com"));
            Assert.Equal("https://urldefense.com/v3/__https://example.com", quirk.ImproveUrlIfNeeded("https://urldefense.com/v3/__https://example.com"));
            Assert.Equal("https://other.example/v3/__https:/x", quirk.ImproveUrlIfNeeded("https://other.example/v3/__https:/x"));
        }
    }
}
