/*
 * Holds a fixed branch hash string that the log sender writes into its description.
 */
namespace BRITEVEX.Shared.Dev
{
    public class BranchHashInfo
    {
        public static readonly string BranchHash = "a80db943e5c3fd5161ab8ed1fcf73858";
    }
}
