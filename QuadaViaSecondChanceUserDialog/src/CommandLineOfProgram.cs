/*
 * Keeps the program's command line and returns the text after "--IE " as a URL.
 */
namespace QuadaVia.SecondChance.UserDialog
{
  internal class CommandLineOfProgram
  {
    private readonly string commandLine;

    public CommandLineOfProgram(string commandLine)
    {
      this.commandLine = commandLine;
    }

    public string GetInternetExplorer_Url()
    {
      // Trim removes double quotes only at either end, so a quoted URL comes back bare.
      return new Shared.ExtractorFromString().GetStringAfter(
        text: commandLine,
        separator: "--IE ").Trim('\"');
    }
  }
}
