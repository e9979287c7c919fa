/*
 * Common shape of a replayable shell call: its URL and a method that performs the call.
 */
namespace QuadaVia.SecondChance.UserDialog
{
  public interface IHookShellExecute
  {
    void Execute();

    string Url
    {
      get;
    }
  }
}
