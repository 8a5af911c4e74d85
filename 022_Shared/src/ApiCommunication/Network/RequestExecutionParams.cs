namespace ApiCommunication.Network
{
    public class RequestExecutionParams
    {
        public readonly bool NeedSession;
        public readonly bool Retryable;
        public readonly bool IsLongTimeRequest;

        public RequestExecutionParams(bool needSession = false, bool retryable = false, bool IsLongTimeRequest = false)
        {
            NeedSession = needSession;
            Retryable = retryable;
            this.IsLongTimeRequest = IsLongTimeRequest;
        }

        public bool IsSessionLess => !NeedSession;
    }
}
