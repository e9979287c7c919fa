/*
 * Replays a ShellExecuteEx call from a serialized record. The constructor decodes two pointers,
 * five strings, three unsigned values and the show command in fixed order, checks that the buffer
 * is fully consumed, and derives the URL from the file. Execute starts the file through the shell
 * with the recorded verb, arguments and directory. When an opennew attempt fails, it retries once
 * with the open verb.
 */
using QuadaVia.SecondChance.Logging.Api;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace QuadaVia.SecondChance.UserDialog
{
  internal class HookShellExecuteEx : IHookShellExecute
  {
    private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly uint size;
    private readonly uint mask;
    private readonly uint hotKey;
    private readonly int showCmd;

    private readonly IntPtr window;
    private readonly IntPtr instance;

    private readonly string classType;
    private readonly string verb;
    private readonly string file;
    private readonly string parameters;
    private readonly string directory;

    public HookShellExecuteEx(byte[] data)
    {
      var position = 0;
      // Every field is read, including those Execute does not use, because each read advances
      // position and the final length check needs the whole layout consumed.
      window = HookDeserialized.GetPtr(data, ref position);
      instance = HookDeserialized.GetPtr(data, ref position);
      classType = HookDeserialized.GetString(data, ref position);
      verb = HookDeserialized.GetString(data, ref position);
      file = HookDeserialized.GetString(data, ref position);
      parameters = HookDeserialized.GetString(data, ref position);
      directory = HookDeserialized.GetString(data, ref position);
      size = HookDeserialized.GetUInt(data, ref position);
      mask = HookDeserialized.GetUInt(data, ref position);
      hotKey = HookDeserialized.GetUInt(data, ref position);
      showCmd = HookDeserialized.GetInt(data, ref position);

      Url = file.Trim('\"');
      // Extra trailing bytes mean a layout mismatch and are rejected.
      if (data.Length != position)
      {
        Logger.Debug("Length mismatch " + data.Length + " != " + position + ".");

        throw new InvalidDataException("Buffer corrupted. Input data larger than expected");
      }
    }

    public string Url
    {
      get;
      private set;
    }

    public void Execute()
    {
      Logger.Debug(">>");

      bool openFailed = false;

      try
      {
        using (var process = new Process())
        {
          process.StartInfo.FileName = file;
          process.StartInfo.Arguments = parameters;
          process.StartInfo.WorkingDirectory = directory;
          process.StartInfo.Verb = verb;
          process.StartInfo.UseShellExecute = true;
          Logger.Debug("FileName '" + file + "' Arguments '" + parameters + "' WorkingDirectory '" + directory + "' Verb '" + verb + "'.");
          // With UseShellExecute, the shell resolves the file by its association and verb. A false
          // result means no new process was started, which is only logged. Disposing the Process
          // object leaves any started process running.
          var result = process.Start();
          Logger.Debug("Process.Start returned " + result + ".");
        }
      }
      catch (System.ComponentModel.Win32Exception exception)
      {
        Logger.Error("NativeErrorCode " + exception.NativeErrorCode + ".", exc: exception);
        openFailed = true;
      }

      // Only the opennew verb, compared case-sensitively, gets a second attempt; a failure there
      // is not caught and propagates to the caller.
      if (openFailed && verb == "opennew")
      {
        using (var process = new Process())
        {
          var verbToUse_IfTheVerbWas_NotIntentionallyRed = "open";
          process.StartInfo.FileName = file;
          process.StartInfo.Arguments = parameters;
          process.StartInfo.WorkingDirectory = directory;
          process.StartInfo.Verb = verbToUse_IfTheVerbWas_NotIntentionallyRed;
          process.StartInfo.UseShellExecute = true;
          Logger.Debug("FileName '" + file + "' Arguments '" + parameters + "' WorkingDirectory '" + directory + "' Verb '" + verbToUse_IfTheVerbWas_NotIntentionallyRed + "'.");
          var result = process.Start();
          Logger.Debug("Process.Start returned " + result + ".");
        }
      }

      Logger.Debug("<<");
    }
  }
}
