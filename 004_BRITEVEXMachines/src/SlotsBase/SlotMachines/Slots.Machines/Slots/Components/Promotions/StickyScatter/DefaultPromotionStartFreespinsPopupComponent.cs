/*
 * Replaces the start-of-free-spins popup with a promo scene showing the awarded spin count. This
 * happens only when the promotion is enabled and the spins are not additional ones. Otherwise, or
 * when the scene fails to load, the base component builds its popup. The repository and the
 * condition check are protected so subclasses can reuse them.
 */
using ContentSystem;
using ContentSystem.Scenes;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using Evtero;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Networking.Model;
using AdditionalStartFreespinPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.V3.AdditionalStartFreespinPopupComponent;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    internal class DefaultPromotionStartFreespinsPopupComponent<T> : AdditionalStartFreespinPopupComponent where T : IPromotionRepository
    {
        protected const string DefaultPromoStartFsPopupPath = "slot/popups/promo/start/scene.object";
        protected readonly T Repository;

        public DefaultPromotionStartFreespinsPopupComponent(IOverlayFactory loadingOverlayFactory, PromotionsRepositoryComponent repositoryComponent) : base (loadingOverlayFactory)
        {
            Repository = repositoryComponent.GetRepository<T>();
        }

        protected override PopupV3<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            // Spins that the base IsAdditionalFreespins reports as additional always go to the
            // base popup.
            if (IsPromoStartFreespinsConditions(current, previous))
            {
                try
                {
                    // The count shown is the number of entries in current.FreeSpins.
                    return MachinesUIFactory.CreateAndInitialize<Machines.UI.Popups.V3.StartFreeSpinPopup>(DefaultPromoStartFsPopupPath, SceneVersion.Version3)
                        .WithFreespinCount(current.FreeSpins.Count);
                }
                catch (ContentException ex)
                {
                    PromoPopupUtils.LogPromoPopupResourcesMissing(ex);
                }
            }

            // Fallback after a false condition or after a logged ContentException.
            return base.CreatePopup(current, previous);
        }

        protected bool IsPromoStartFreespinsConditions(SpinResponseEx current, SpinResponseEx previous)
        {
            T promoInfo = Repository;
            return promoInfo.PromoEnabled && !IsAdditionalFreespins(current, previous);
        }
    }
}
