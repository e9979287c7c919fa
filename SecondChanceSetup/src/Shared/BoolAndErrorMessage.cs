namespace Shared
{
    /// <summary>
    /// A yes/no answer with the message that explains a yes.
    /// </summary>
    public class BoolAndErrorMessage
    {
        public bool Bool;

        public string ErrorMessage = string.Empty;
    }
}
