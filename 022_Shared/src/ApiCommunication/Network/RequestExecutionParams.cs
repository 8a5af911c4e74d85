namespace ApiCommunication.Network
{
    public class RequestExecutionParams
    {
        public readonly bool NeedSession;
        public readonly bool Retryable;

        public RequestExecutionParams(bool needSession = false, bool retryable = false)
        {
            NeedSession = needSession;
            Retryable = retryable;
        }

        public bool IsSessionLess => !NeedSession;
    }
}
