namespace SYDENOR.Common.Env
{
    /// <summary>Asks the app store to show its in-app review prompt (the platform supplies it).</summary>
    public interface IStoreReviewRequestor
    {
        bool IsAvailable { get; }

        void RequestReview();
    }
}
