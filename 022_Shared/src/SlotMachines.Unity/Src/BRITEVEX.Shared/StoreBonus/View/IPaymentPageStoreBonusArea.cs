/*
 * A payment page area that shows a store bonus amount, optionally with a promo multiplier. It
 * raises an event when collect is clicked and runs an awaitable coins animation.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.StoreBonus.View
{
    public interface IPaymentPageStoreBonusArea
    {
        event Action CollectStoreBonusClicked;
        AbstractNode CollectButton { get; }
        void ShowStoreBonus(double amount);
        void ShowStoreBonusWithPromo(double amount, double multiplier);
        void ShowCollectedState();
        Task StartCollectStoreBonusAnimation(StoreBonusButtonArea.ICoinsAnimation coinsAnimation);
    }
}
