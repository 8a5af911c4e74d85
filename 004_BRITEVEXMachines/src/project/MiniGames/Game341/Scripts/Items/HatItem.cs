/*
 * Extends a selection item with a coin type and two pins used as flight endpoints, and switches
 * the item to its win, dim or static state. Each state name is a prefix plus the integer value of
 * the coin type, so a type whose value is 2 gives "win_2".
 */
using System.Threading.Tasks;
using Evtero.DynamicConfig;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.MinigameEngine;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class HatItem : SelectionItem
    {
        public BonusGameCoinType Type { get; private set; }

        public readonly SceneObject WinPinCenter;

        public SceneObject ItemPinCenter { get; private set; } // Это пин в котором показывается либо выигрыш, либо монета (не пин выигрыша). Нужен для полётов, там из него в winPin (другой пин) летит

        public HatItem(SceneObject item, SceneObject itemPinCenter) : base(item)
        {
            ItemPinCenter = itemPinCenter;
            // The win pin is looked up on Item by id. HatItemsHandler uses it as the start point
            // for coin and dollar flights.
            WinPinCenter = Item.ById("itemWinPin");
        }

        public Task Win(BonusGameCoinType coinType)
        {
            var winState = string.Format("win_{0}", (int)coinType);
            return Item.ToStateAsync(winState);
        }

        public Task Dim(BonusGameCoinType coinType)
        {
            var winState = string.Format("dim_{0}", (int)coinType);
            return Item.ToStateAsync(winState);
        }

        public Task Static(BonusGameCoinType coinType)
        {
            var winState = string.Format("static_{0}", (int)coinType);
            return Item.ToStateAsync(winState);
        }

        public void SetValues(BonusGameCoinType type, long value)
        {
            Type = type;

            // Only the value type shows a number; for other types the text is left as it was.
            if (Type == BonusGameCoinType.value)
            {
                Item.ChangeText(value);
            }
        }
    }
}
