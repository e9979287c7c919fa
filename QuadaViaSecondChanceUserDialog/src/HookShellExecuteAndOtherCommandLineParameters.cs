/*
 * Holds the URL to judge and, when there is one, the hook to replay; setting the hook also copies
 * the hook's URL.
 */
namespace QuadaVia.SecondChance.UserDialog
{
  internal class HookShellExecuteAndOtherCommandLineParameters
  {
    public string Url;
    private IHookShellExecute hookShellExecuteField;
    public IHookShellExecute HookShellExecute
    {
      get
      {
        return hookShellExecuteField;
      }
      set
      {
        hookShellExecuteField = value;
        Url = hookShellExecuteField.Url;
      }
    }
  }
}
