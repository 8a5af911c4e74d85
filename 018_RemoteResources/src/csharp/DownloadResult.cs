/*
 * Carries a download's outcome: success and cancellation flags plus any captured exception.
 */
using System;

namespace RemoteResources
{
    public class DownloadResult
    {
        public bool IsSuccess;
        public bool IsCanceled;
        public Exception Error;
    }
}
