/*
 * Runs an external bonus game when the slot state machine enters bonus. It raises BonusStart,
 * starts the bonus feature if stored bonus games exist, and plays a StartFeatureAction on its own
 * animation channel. When that channel finishes, it clears the response's bonus flag, dispatches
 * the end-popup event, resumes the state machine and raises BonusEnded. The _isRestore flag is set
 * by the recovery handler and passed on with BonusStart.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.AnimationPlayer;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BonusGame;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.AbstractAction;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Components
{
    public class StartExternalBonusGameComponent : SlotComponentBase, IStartBonusGameHandler, IIgnoreBonusGame
    {
        private readonly MachinesEventAggregator _eventAggregator;
        private readonly BonusGameStorageComponent _bonusGameStorageComponent;
        private readonly IManageableFeatureProvider _manageableFeatureProvider;

        /// <summary>
        /// Set by HandleBonusRecoveryEntered, read by StartBonus, and cleared by HandleBonusEntered
        /// and OnStart. Recovery must therefore be entered before bonus entry for BonusStart to
        /// report a restore.
        /// </summary>
        private bool _isRestore;

        /// <summary>
        /// Looked up on each access, so it returns whatever manager OnInitialize registered under
        /// the bonus id.
        /// </summary>
        private IManageableFeature BonusFeature => _manageableFeatureProvider.GetFeatureById(FeatureKey.BonusManagerId);
        private readonly IChannelControllable _animationPlayer;

        private const string ExternalBonusGameChannelId = "ExternalBonusGameChannelId";

        public StartExternalBonusGameComponent(MachinesEventAggregator eventAggregator, 
            AnimationPlayerComponent animationPlayerHolder,
            BonusGameStorageComponent bonusGameStorageComponent, 
            IManageableFeatureProvider manageableFeatureProvider)
        {
            _eventAggregator = eventAggregator;
            _bonusGameStorageComponent = bonusGameStorageComponent;
            _manageableFeatureProvider = manageableFeatureProvider;
            _animationPlayer = animationPlayerHolder.AnimationPlayer;
        }

        protected override void OnStart()
        {
            _isRestore = false;
            base.OnStart();
        }

        public bool HandleBonusEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsControllerAlive)
            {
                StartBonus();
                // The channel-finished callback is what resumes the state machine and ends the
                // bonus.
                _animationPlayer.RegisterOnChannelFinished(ExternalBonusGameChannelId, OnBonusGameFinished);
                // Cleared after StartBonus has read it, so the next bonus counts as fresh unless
                // recovery runs again.
                _isRestore = false;
            }
            // Returns true whether or not the controller is alive.
            return true;
        }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Installs the external bonus manager and an empty minigame manager, so BonusFeature
            // resolves to the external one.
            _manageableFeatureProvider.SetManager(FeatureKey.BonusManagerId, new ExternalBonusFeatureManagers());
            _manageableFeatureProvider.SetManager(FeatureKey.MinigameManagerId, new EmptyFeatureManagers());
        }

        private void OnBonusGameFinished(string obj)
        {
            // The response is updated before the state machine resumes, so the resumed states see
            // the bonus flag reset.
            CurrentResponse.Modify(new ModifyResponseDto {ResetIsBonusOnExit = true});
            GameEnvironment.SlotEventDispatcher.Dispatch(EndBonusPopupCompleteEvent.Default);
            StateMachine.Resume();
            _eventAggregator.BonusEnded.Raise();
        }

        /// <summary>
        /// async void: the caller does not wait, and HandleBonusEntered returns while the animation
        /// plays. The await ends when the channel finishes or DisposeToken cancels.
        /// </summary>
        protected virtual async void StartBonus()
        {
            _eventAggregator.BonusStart.Raise(_isRestore);
            
            // The feature starts only when stored bonus games exist, but the channel animation
            // plays in either case.
            if (_bonusGameStorageComponent.HasBonusGames)
            {
                BonusFeature.Start();
            }

            await _animationPlayer.PlayAndWaitForChannelFinished(ExternalBonusGameChannelId, new StartFeatureAction("BonusGameFeature", 0, GameEnvironment.SlotEventDispatcher), DisposeToken);
        }
        
        public bool HandleBonusRecoveryEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Only records the restore; the bonus itself starts later in HandleBonusEntered.
            _isRestore = true;
            return true;
        }

        public Task IgnoreBonus()
        {
            return Task.CompletedTask;
        }
    }
}
