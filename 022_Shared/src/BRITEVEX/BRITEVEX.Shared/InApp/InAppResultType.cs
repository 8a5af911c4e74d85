/*
 * Outcome of an in-app action: None 0, CollectFreeSpins 1, OpenTournamania 2.
 */
namespace BRITEVEX.Shared.InApp
{
    public enum InAppResultType
    {
        None,
        CollectFreeSpins,
        OpenTournamania
    }
}
