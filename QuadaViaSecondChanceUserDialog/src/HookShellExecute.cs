/*
 * Replays a ShellExecute call from a serialized record. The constructor decodes the window handle,
 * operation, file, parameters, directory and show command in that fixed order. Execute passes them
 * unchanged to the native ShellExecuteW.
 */
using QuadaVia.SecondChance.Logging.Api;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace QuadaVia.SecondChance.UserDialog
{
  public class HookShellExecute : IHookShellExecute
  {
    private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    [DllImport("Shell32.dll", CharSet = CharSet.Unicode)]
    private static extern int ShellExecuteW(IntPtr window, string operation, string fileName,
            string parameters, string directory, int showCmd);

    private readonly int showCmd;
    private readonly IntPtr window;
    private readonly string operation;
    private readonly string file;
    private readonly string parameters;
    private readonly string directory;

    public HookShellExecute(byte[] data)
    {
      var position = 0;
      window = HookDeserialized.GetPtr(data, ref position);
      operation = HookDeserialized.GetString(data, ref position);
      file = HookDeserialized.GetString(data, ref position);
      parameters = HookDeserialized.GetString(data, ref position);
      directory = HookDeserialized.GetString(data, ref position);
      showCmd = HookDeserialized.GetInt(data, ref position);
      // The file, stripped of double quotes at both ends, doubles as the URL shown to the user;
      // for example, "x" in quotes yields x.
      Url = file.Trim('\"');
      // Leftover bytes after the show command mean the layout doesn't match and are rejected; a
      // buffer that is too short has already thrown inside the readers.
      if (data.Length != position)
      {
        Logger.Debug("Length mismatch " + data.Length + " != " + position + ".");
        throw new InvalidDataException("Buffer corrupted. Input data larger than expected");
      }
    }

    public void Execute()
    {
      Logger.Debug(">>");
      Logger.Debug("ShellExecuteW window '" + window + "' operation '" + operation + "' file '" + file + "' parameters '" + parameters + "' directory '" + directory + "' showCmd '" + showCmd + "'.");
      // The native result is only logged; Execute reports nothing back to its caller.
      var result = ShellExecuteW(window, operation, file, parameters, directory, showCmd);
      Logger.Debug("ShellExecuteW returned " + result + ".");
      Logger.Debug("<<");
    }

    public string Url
    {
      get;
      private set;
    }
  }
}
