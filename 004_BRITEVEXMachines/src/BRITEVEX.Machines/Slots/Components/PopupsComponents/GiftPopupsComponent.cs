/*
 * Shows free-spin and gift-spin count popups when the slot state machine enters the gift-spins
 * start or free-spin recovery states, then resumes the machine. Handlers are attached on start and
 * detached on stop. Each popup first requests its asset package through a command and is only
 * created and shown if that request returns true. Resume is called only after the awaited popup
 * work, so the state machine continues after that.
 */
#region Using Directives

using System.Threading.Tasks;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI.Popups.FreeSpinsGift;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Commands;

#endregion

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    internal class GiftPopupsComponent : SlotComponentBase
    {
        private readonly BRITEVEX.Shared.UIFactory _uiFactory;

        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly CommandFactory _commandFactory;

        #region .ctor

        public GiftPopupsComponent(BRITEVEX.Shared.UIFactory uiFactory, IOverlayFactory loadingOverlayFactory,
                                   CommandFactory commandFactory)
        {
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _commandFactory = commandFactory;
        }


        #endregion

        #region Methods

        protected override void OnStart()
        {
            // These three subscriptions must stay paired with the removals in OnStop so handlers
            // do not fire after the component stops.
            this.StateMachine.BeginGiftSpins.ParamedEntered += OnBeginGiftSpins;
            this.StateMachine.FreeSpinRecovery.ParamedEntered += OnFreeSpinRecovery;
            this.StateMachine.GiftSpinRecovery.ParamedEntered += OnGiftSpinRecovery;
        }

        protected override void OnStop()
        {
            this.StateMachine.BeginGiftSpins.ParamedEntered -= OnBeginGiftSpins;
            this.StateMachine.FreeSpinRecovery.ParamedEntered -= OnFreeSpinRecovery;
            this.StateMachine.GiftSpinRecovery.ParamedEntered -= OnGiftSpinRecovery;
        }

        /// <summary>
        /// Shows only the non-gift part of the free spins, and only when gift spins exist alongside
        /// more free spins; e.g. 10 free spins with 3 gift gives a popup for 7, while 0 gift spins
        /// shows nothing.
        /// </summary>
        protected virtual async void OnFreeSpinRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.FreeSpins.Count > current.GiftFreeSpins && current.GiftFreeSpins > 0)
            {
                await ShowFreeSpinsLeftPopup(current.FreeSpins.Count - current.GiftFreeSpins);
            }
            // Runs whether or not the popup was shown.
            this.StateMachine.Resume();
        }

        protected virtual async void OnBeginGiftSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            await ShowGiftSpinsLeftPopup(current.GiftFreeSpins);
            this.StateMachine.Resume();
        }

        /// <summary>
        /// Shows no popup and only resumes.
        /// </summary>
        protected virtual void OnGiftSpinRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            this.StateMachine.Resume();
        }

        protected virtual async Task ShowFreeSpinsLeftPopup(int count)
        {
            // When the package request returns false, no popup appears and the caller still
            // resumes.
            if (await _commandFactory.Get<RequestPackageCommand>()
                      .For<FreeSpinsGiftPopup>()
                      .Execute(this.StopToken, this.ViewContext))
            {
                // The popup is built by the lambda handed to CreateAndShowPopup together with the
                // overlay factory, not before the call.
                await
                    this.CreateAndShowPopup(_loadingOverlayFactory,
                                            () => _uiFactory.CreateAndInitialize<FreeSpinsGiftPopup>()
                                                            .WithFreeSpinsCount(count));
            }
        }

        /// <summary>
        /// Same flow as ShowFreeSpinsLeftPopup, but the count is passed through WithGiftSpisCount.
        /// </summary>
        protected virtual async Task ShowGiftSpinsLeftPopup(int count)
        {
            if (await _commandFactory.Get<RequestPackageCommand>()
                      .For<FreeSpinsGiftPopup>()
                      .Execute(this.StopToken, this.ViewContext))
            {
                await
                    this.CreateAndShowPopup(_loadingOverlayFactory,
                                            () => _uiFactory.CreateAndInitialize<FreeSpinsGiftPopup>()
                                                            .WithGiftSpisCount(count));
            }
        }

        #endregion
    }
}
