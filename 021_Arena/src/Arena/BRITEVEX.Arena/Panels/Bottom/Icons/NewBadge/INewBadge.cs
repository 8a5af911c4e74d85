/*
 * Shows or hides the New badge on a bottom panel icon.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge
{
    public interface INewBadge
    {
        void ShowNewBadge();
        void HideNewBadge();
    }
}
