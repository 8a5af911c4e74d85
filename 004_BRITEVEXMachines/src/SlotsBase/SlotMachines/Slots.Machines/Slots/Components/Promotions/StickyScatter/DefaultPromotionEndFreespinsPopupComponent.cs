/*
 * Chooses the end-of-free-spins popup while a promotion is active. A promo win or lose scene is
 * loaded from content. If that scene cannot be created, the warning is logged and the base
 * component's popup is used instead. The repository is resolved once in the constructor and read
 * on every popup request.
 */
using ContentSystem;
using ContentSystem.Scenes;
using SYDENOR.Common.UI;
using Evtero;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Networking.Model;
using EndFreespinPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.V3.EndFreespinPopupComponent;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    internal class DefaultPromotionEndFreespinsPopupComponent<T> : EndFreespinPopupComponent where T : IPromotionRepository
    {
        private const string DefaultPromoEndFsWinPopupPath = "slot/popups/promo/win/scene.object";
        private const string DefaultPromoEndFsLosePopupPath = "slot/popups/promo/lose/scene.object";

        private readonly T _repository;

        public DefaultPromotionEndFreespinsPopupComponent(EndFreespinPopupComponentHolder componentHolder, PromotionsRepositoryComponent repositoryComponent) : base(componentHolder)
        {
            _repository = repositoryComponent.GetRepository<T>();
        }

        protected override PopupV3<Unit> CreatePopup(SpinResponseEx current)
        {
            T promoInfo = _repository;
            if (promoInfo.PromoEnabled)
            {
                // Amounts above 0.01 take the win scene, and 0.01 or less, zero included, takes
                // the lose scene. For example, 12.5 won picks the win path.
                string path = current.FreeSpinsAmount > 0.01 ? DefaultPromoEndFsWinPopupPath : DefaultPromoEndFsLosePopupPath;
                try
                {
                    // The total win shown is FreeSpinsAmount and the spin count is TotalFreeSpins,
                    // both taken from the current response.
                    return MachinesUIFactory.CreateAndInitialize<Machines.UI.Popups.V3.EndFreeSpinPopup>(path, SceneVersion.Version3)
                        .WithTotalWin(current.FreeSpinsAmount)
                        .WithSpinsWin(current.TotalFreeSpins);
                }
                catch (ContentException ex)
                {
                    PromoPopupUtils.LogPromoPopupResourcesMissing(ex);
                }
            }

            // Reached when the promotion is off or the promo scene failed with a ContentException.
            // Other exception types are not caught here.
            return base.CreatePopup(current);
        }
    }
}
