/*
 * Get-only bundle of a view context, a game id and two flags, all fixed by the constructor.
 */
using SYDENOR.Common.UI;

namespace SM.WheelOfStarsV2.API.Context
{
    public class WOSContext
    {
        /// <summary>
        /// No argument is checked, so a null view context is stored as given.
        /// </summary>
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
