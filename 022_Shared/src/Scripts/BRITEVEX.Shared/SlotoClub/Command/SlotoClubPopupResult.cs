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
        // the names another version's SlotoClubMessagesController gives the pass popups' buttons: back to the club's lobby
        // (EnterTheSlotoClubPopup's "show me the club") and to the arena (LeaveClubPopup's regular lobby)
        BackToClubButtonClicked = CloseAndShowSlotoClubLobby,
        ArenaButtonClicked = CloseAndShowRegularLobby
    }
}
