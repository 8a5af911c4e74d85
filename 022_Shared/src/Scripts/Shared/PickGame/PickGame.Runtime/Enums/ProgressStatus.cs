/*
 * Progress states; Unknown at 0 is what an unset value reads as.
 */
namespace BRITEVEX.PickGame.API.Enum
{
    public enum ProgressStatus
    {
        Unknown,
        Started,
        Completed
    }
}
