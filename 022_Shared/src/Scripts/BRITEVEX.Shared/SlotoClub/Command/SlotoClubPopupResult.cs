/*
 * Club popup outcome, numbered from Unknown 0 to CloseAndShowRegularLobby 5.
 * BackToClubButtonClicked and ArenaButtonClicked are aliases for 4 and 5.
 */
namespace BRITEVEX.Shared.SlotoClub.Command
{
    public enum SlotoClubPopupResult
    {
        Unknown,
        Close,
        CloseAndContinuePlay,
        CloseAndCollectAndContinuePlay,
        CloseAndShowSlotoClubLobby,
        CloseAndShowRegularLobby,
        BackToClubButtonClicked = CloseAndShowSlotoClubLobby,
        ArenaButtonClicked = CloseAndShowRegularLobby
    }
}
