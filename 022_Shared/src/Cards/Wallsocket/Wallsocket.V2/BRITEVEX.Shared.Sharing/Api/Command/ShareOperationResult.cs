/*
 * Result codes of a share operation. Numbering starts at 1, so the default value 0 has no name.
 */
namespace BRITEVEX.Sharing.API.Command
{
    public enum ShareOperationResult
    {
        Failed = 1,
        Successful = 2,
        Cancelled = 3,
        Unavailable = 4,
        Unsupported = 5,
        /// <summary>
        /// Success and Completed both equal Successful (2). They compare equal, and ToString may
        /// print any of the three names.
        /// </summary>
        Success = Successful,
        Completed = Successful
    }
}
