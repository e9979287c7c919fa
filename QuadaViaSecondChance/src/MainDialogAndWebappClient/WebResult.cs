namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    /// <summary>
    /// Outcome of one web-service call: the parsed reply in Data, or IsError with the service's
    /// or the transport's message.
    /// </summary>
    public class WebResult
    {
        public bool IsError { get; set; }

        public string Message { get; set; }

        public object Data { get; set; }
    }
}
