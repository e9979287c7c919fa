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

    public AppMainLoopForm()
    {
      ShowInTaskbar = false;
    }

    /// <summary>
    /// The form is never shown. Application.Run still creates its handle, and the queued call runs
    /// inside the message loop, where MainDialogWrapper captures the UI thread's synchronization
    /// context.
    /// </summary>
    protected override void SetVisibleCore(bool value)
    {
      if (!IsHandleCreated)
      {
        CreateHandle();
        BeginInvoke(new Action(MainDialogWrapper.Initialize));
      }
      base.SetVisibleCore(false);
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
