/*
 * Delivers one URL-opened event to the main form from a background thread. The event carries the
 * current process's parent process id and name, plus the URL to judge.
 */
using QuadaVia.SecondChance.Pinvoke;
using System.Threading;

namespace QuadaVia.SecondChance.UserDialog
{
  internal delegate void OnUrlOpenedDelegate(UrlOpenedEventArgs args);

  internal class InjecterOfOneEvent
  {
    /// <summary>
    /// These fields are static, so each new instance overwrites the form and URL that any running
    /// thread reads.
    /// </summary>
    private static AppMainLoopForm appMainLoopFormField;
    private static string urlToNavigateTo;

    public InjecterOfOneEvent(AppMainLoopForm appMainLoopForm, string urlToNavigateTo)
    {
      appMainLoopFormField = appMainLoopForm;
      InjecterOfOneEvent.urlToNavigateTo = urlToNavigateTo;
    }

    public void InjectOneEvent()
    {
      var thread = new Thread(new ThreadStart(ThreadFunc));
      // A background thread does not keep the process alive once the form's loop ends.
      thread.IsBackground = true;
      thread.Name = "InjecterOfOneEvent";
      thread.Start();
    }

    private static void ThreadFunc()
    {
      // If there is no parent process, the event gets id 0 and an empty name; a null URL becomes
      // empty.
      var parentProcessOfCurrentProcess = NtdllDll.GetParentProcessOfCurrentProcess();
      appMainLoopFormField.OnUrlAccessed(
          new UrlOpenedEventArgs
          {
            ProcessId = parentProcessOfCurrentProcess != null ? parentProcessOfCurrentProcess.Id : 0,
            ProcessName = parentProcessOfCurrentProcess != null ? parentProcessOfCurrentProcess.ProcessName : string.Empty,
            Url = urlToNavigateTo ?? string.Empty
          });
    }
  }
}
