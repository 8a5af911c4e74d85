/*
 * Store review request, with an availability flag to check first.
 */
namespace SYDENOR.Common.Env
{
    public interface IStoreReviewRequestor
    {
        bool IsAvailable { get; }

        void RequestReview();
    }
}
