using QuadaVia.SecondChance.Rpc;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    /// <summary>
    /// One opened link on its way to the prompt: what the driver reported (SuspensionInfo) and,
    /// once Prompter has asked the web service, what the dialog shows.
    /// </summary>
    public class GenericPromptData
    {
        public SuspensionInfo SuspensionInfo { get; set; }

        public string OriginalURL { get; set; }

        public string UnwrappedURL { get; set; }

        public PromptTypeEnum PromptType { get; set; }

        public int TabId { get; set; }

        public int ParentTabID { get; set; }

        public int ProcessId { get; set; }

        public int ParentProcessId { get; set; }

        public DispositionReply DispositionReply { get; set; }
    }
}
