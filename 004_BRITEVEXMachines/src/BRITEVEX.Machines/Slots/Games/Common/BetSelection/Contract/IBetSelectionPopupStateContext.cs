/*
 * Supplies the four state names a bet selection popup uses: show, hide, static and game.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection.Contract
{
    public interface IBetSelectionPopupStateContext
    {
        string ShowState { get; }
        string HideState { get; }
        string StaticState { get; }
        string GameState { get; }
    }
}
