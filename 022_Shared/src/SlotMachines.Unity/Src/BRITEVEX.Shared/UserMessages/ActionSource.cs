/*
 * Identifies the origin of a user action, such as a lobby banner.
 */
namespace BRITEVEX.Shared.UserMessages
{
    public enum ActionSource
    {
        InApp,
        LobbyBanner,
        HotToday,
        BottomPanelInApp,
        AlbumBanner
    }
}
