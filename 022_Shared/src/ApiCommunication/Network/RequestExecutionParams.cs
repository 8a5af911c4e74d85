/*
 * Request flags derived from constructor options. NeedSession is true when any of needSession,
 * autoSendRequest or requireUserIdAndSessionId is set, and Retryable when retryable or
 * allowQuerying is. RepeatRequestConveyorStep retries only when Retryable is true.
 */
namespace ApiCommunication.Network
{
    public class RequestExecutionParams
    {
        public readonly bool NeedSession;
        public readonly bool Retryable;
        public readonly bool IsLongTimeRequest;

        // allowQuerying as Retryable chosen: no file of the sources gives it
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
