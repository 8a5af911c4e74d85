/*
 * Swaps the start-of-free-spins popup for a promotion version on super spins rounds. When the
 * repository reports super spins and the base class's IsAdditionalFreespins does not flag the
 * current and previous responses, it loads a popup from a fixed content path showing the free spin
 * count. A ContentException is logged as a warning, and the base popup is built instead. The
 * repository comes from the shared promotions repository component.
 */
using System;
using ContentSystem;
using ContentSystem.Scenes;
using Core.Controllers.Infra.Events;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI.Popups;
using AdditionalStartFreespinPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.V3.AdditionalStartFreespinPopupComponent;
using StartFreeSpinPopup = BRITEVEX.Machines.UI.Popups.V3.StartFreeSpinPopup;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperFreeSpins
{
    internal class SuperFreeSpinsPromotionStartPopupComponent : AdditionalStartFreespinPopupComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PromoPopupComponent");

        private readonly SuperFreeSpinsPromotionRepository _repository;

        /// <summary>
        /// Protected, non-readonly content path, so a subclass can replace the scene before
        /// CreatePopup runs.
        /// </summary>
        protected string Path = "slot/popups/promo/start_freespins.object";

        public SuperFreeSpinsPromotionStartPopupComponent(IOverlayFactory loadingOverlayFactory,
            PromotionsRepositoryComponent repositoryComponent) : base(loadingOverlayFactory)
        {
            _repository = repositoryComponent.GetRepository<SuperFreeSpinsPromotionRepository>();
        }

        protected override PopupV3<Evtero.Unit> CreatePopup(Networking.Model.SpinResponseEx current,
            Networking.Model.SpinResponseEx previous)
        {
            // Responses that IsAdditionalFreespins flags keep the base popup even during super
            // spins.
            if (_repository.IsSuperSpins && !IsAdditionalFreespins(current, previous))
            {
                try
                {
                    return
                        MachinesUIFactory.CreateAndInitialize<StartFreeSpinPopup>(Path, SceneVersion.Version_2)
                            .WithFreespinCount(current.FreeSpins.Count);
                }
                catch (ContentException e)
                {
                    // After the warning, control falls through to the base popup, so the free
                    // spins still start with a default popup.
                    Log.Warn(LogCategory.Machine | LogCategory.Resources,
                        string.Format("{0} - Will be created default.", e.Message));
                }
            }

            return base.CreatePopup(current, previous);
        }
    }
}
