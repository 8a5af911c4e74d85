using SYDENOR.Common.UI;

namespace SM.WheelOfStarsV2.API.Context
{
    /// <summary>
    /// What the Wheel of Stars is opened with (the "SM.WheelOfStarsV2"/"OpenWOS" command's argument): where to show it,
    /// the game it is played for, and two switches (OpenWOSUserAction gives both false).
    /// </summary>
    public class WOSContext
    {
        public WOSContext(IViewContext viewContext, int gameId, bool isFromPurchase, bool isFree)
        {
            ViewContext = viewContext;
            GameId = gameId;
            IsFromPurchase = isFromPurchase;
            IsFree = isFree;
        }

        public IViewContext ViewContext { get; }

        public int GameId { get; }

        public bool IsFromPurchase { get; }

        public bool IsFree { get; }
    }
}
