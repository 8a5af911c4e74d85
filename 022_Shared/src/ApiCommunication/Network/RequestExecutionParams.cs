namespace ApiCommunication.Network
{
    public class RequestExecutionParams
    {
        public readonly bool NeedSession;
        public readonly bool Retryable;
        public readonly bool IsLongTimeRequest;

        // autoSendRequest (PersonalOffersV2Api): the conveyor sends the request again by itself after a lost session's
        // re-login, which it does for the requests that need the session
        public RequestExecutionParams(bool needSession = false, bool retryable = false, bool IsLongTimeRequest = false,
            bool autoSendRequest = false)
        {
            NeedSession = needSession || autoSendRequest;
            Retryable = retryable;
            this.IsLongTimeRequest = IsLongTimeRequest;
        }

        public bool IsSessionLess => !NeedSession;
    }
}
