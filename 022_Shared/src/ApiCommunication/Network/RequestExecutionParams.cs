namespace ApiCommunication.Network
{
    public class RequestExecutionParams
    {
        public readonly bool NeedSession;
        public readonly bool Retryable;
        public readonly bool IsLongTimeRequest;

        // autoSendRequest (PersonalOffersV2Api): the conveyor sends the request again by itself after a lost session's
        // re-login, which it does for the requests that need the session
        // requireUserIdAndSessionId (JackpotApi): the request carries the user's id and session, as those that need the session;
        // allowQuerying (LegacyUserBonusApi): the request may be sent again, as a retryable one (our reading: no file of the
        // first commit says more)
        public RequestExecutionParams(bool needSession = false, bool retryable = false, bool IsLongTimeRequest = false,
            bool autoSendRequest = false, bool requireUserIdAndSessionId = false, bool allowQuerying = false)
        {
            NeedSession = needSession || autoSendRequest || requireUserIdAndSessionId;
            Retryable = retryable || allowQuerying;
            this.IsLongTimeRequest = IsLongTimeRequest;
        }

        public bool IsSessionLess => !NeedSession;
    }
}
