/*
 * Ask states where AskOff is 0 and the four trade wall states are 1 to 4.
 */
namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    public enum CardAskState
    {
        AskOff = 0,
        TradeWallAskAvailable,
        TradeWallRequestSent,        
        TradeWallTimerShown,
        TradeWallAskNotAvailable
    }
}
