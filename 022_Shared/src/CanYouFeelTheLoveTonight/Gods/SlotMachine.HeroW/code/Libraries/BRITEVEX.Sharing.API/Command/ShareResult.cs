/*
 * Wraps the ShareOperationResult of a share command in a read-only field set at construction.
 */
namespace BRITEVEX.Sharing.API.Command
{
    public class ShareResult
    {
        public ShareResult(ShareOperationResult shareResultType)
        {
            ResultType = shareResultType;
        }

        public readonly ShareOperationResult ResultType;
    }
}
