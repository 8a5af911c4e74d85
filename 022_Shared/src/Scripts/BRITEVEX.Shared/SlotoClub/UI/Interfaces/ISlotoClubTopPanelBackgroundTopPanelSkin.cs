/*
 * Top panel background that switches between the club and regular backgrounds and plays the club
 * entering and static animations.
 */
namespace BRITEVEX.Shared.SlotoClub.UI.Interfaces
{
    public interface ISlotoClubTopPanelBackgroundView
    {
        void ShowSlotoClubEnteringAnimation();
        void ShowSlotoClubBackground();
        void ShowRegularBackground();
        void ShowSlotoClubStaticAnimation();
    }
}
