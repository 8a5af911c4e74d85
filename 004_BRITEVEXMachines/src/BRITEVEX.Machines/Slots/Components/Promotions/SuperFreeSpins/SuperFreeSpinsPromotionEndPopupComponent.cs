/*
 * Replaces the standard end-of-free-spins popup with a promotion popup while the super free spins
 * promotion is active. The repository is fetched once in the constructor from the shared
 * promotions repository component, so it reflects the state set by the latest spin response. When
 * it reports super spins, the popup scene is loaded from a fixed content path and filled from the
 * spin response. A ContentException is only logged, and the base popup is built instead.
 */
using ContentSystem;
using ContentSystem.Scenes;
using Core.Controllers.Infra.Events;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI.Popups;
using EndFreespinPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.V3.EndFreespinPopupComponent;
using EndFreeSpinPopup = BRITEVEX.Machines.UI.Popups.V3.EndFreeSpinPopup;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperFreeSpins
{
    internal class SuperFreeSpinsPromotionEndPopupComponent : EndFreespinPopupComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PromoPopupComponent");

        private readonly SuperFreeSpinsPromotionRepository _repository;

        /// <summary>
        /// Content path of the promotion popup scene. It is a protected, non-readonly field, so a
        /// subclass can point it at another scene before CreatePopup runs.
        /// </summary>
        protected string Path = "slot/popups/promo/freespins.object";

        public SuperFreeSpinsPromotionEndPopupComponent(EndFreespinPopupComponentHolder componentHolder,
            PromotionsRepositoryComponent repositoryComponent) : base(componentHolder)
        {
            _repository = repositoryComponent.GetRepository<SuperFreeSpinsPromotionRepository>();
        }

        protected override PopupV3<Evtero.Unit> CreatePopup(Networking.Model.SpinResponseEx current)
        {
            if (_repository.IsSuperSpins)
            {
                try
                {
                    // Total win is filled from FreeSpinsAmount and the spin count from
                    // TotalFreeSpins of the current response.
                    return
                        MachinesUIFactory.CreateAndInitialize<EndFreeSpinPopup>(Path, SceneVersion.Version_2)
                            .WithTotalWin(current.FreeSpinsAmount)
                            .WithSpinsWin(current.TotalFreeSpins);
                }
                catch (ContentException e)
                {
                    // After the warning, control falls through to the base popup below, so a
                    // missing promotion scene still yields a popup instead of breaking the
                    // end-of-free-spins flow.
                    Log.Warn(LogCategory.Machine | LogCategory.Resources, e.Message + " - Will be created default.");
                }
            }

            return base.CreatePopup(current);
        }
    }
}
