/*
 * IStoreReviewRequestor that reports itself unavailable and ignores review requests.
 */
namespace SYDENOR.Common.Env
{
    public class StoreReviewRequestorStub : IStoreReviewRequestor
    {
        public bool IsAvailable => false;

        public void RequestReview()
        {
        }
    }
}
