/*
 * Two popup types: Regular is the zero default and Puzzle is 1.
 */
namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups
{
    public enum SetCompletePopupType
    {
        Regular,
        Puzzle
    }
}
