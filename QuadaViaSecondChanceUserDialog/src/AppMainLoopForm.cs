using QuadaVia.SecondChance.MainDialogAndWebappClient;
using System;
using System.Threading;
using System.Windows.Forms;

namespace QuadaVia.SecondChance.UserDialog
{
  /// <summary>
  /// Hidden form that runs the message loop: the prompt for the injected link is raised on its UI
  /// thread, and the form closes once the user (or Prompter) has decided.
  /// </summary>
  internal class AppMainLoopForm : Form
  {
    public bool IsAllowedToNavigate { get; private set; }

    /// <summary>
    /// Never seen: minimized, transparent and out of the taskbar. Load runs on the UI thread inside
    /// the message loop, where MainDialogWrapper captures the thread's synchronization context.
    /// </summary>
    public AppMainLoopForm()
    {
      ShowInTaskbar = false;
      WindowState = FormWindowState.Minimized;
      Opacity = 0;
      Load += (sender, e) => MainDialogWrapper.Initialize();
    }

    /// <summary>
    /// Called from the injecter's thread; MainDialogWrapper.Show waits until Initialize has run.
    /// </summary>
    public void OnUrlAccessed(UrlOpenedEventArgs urlOpenedEventArgs)
    {
      var genericPromptData = new GenericPromptDataGenerator().GenerateOneGenericPromptData(urlOpenedEventArgs);
      IsAllowedToNavigate = MainDialogWrapper.Show(genericPromptData, CancellationToken.None);
      BeginInvoke(new Action(Close));
    }
  }
}
