/*
 * SlotoClub bottom panel background: an entering animation, a static background and a static
 * animation.
 */
namespace BRITEVEX.Arena.Panels.Bottom
{
    public interface ISlotoClubBottomPanelBackgroundView
    {
        void ShowSlotoClubEnteringAnimation();

        void ShowSlotoClubBackground();

        void ShowSlotoClubStaticAnimation();
    }
}
