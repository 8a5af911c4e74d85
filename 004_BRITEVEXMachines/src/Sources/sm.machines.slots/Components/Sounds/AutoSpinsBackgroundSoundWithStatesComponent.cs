/*
 * Drives the inherited background-sound controls during auto-spins, using the "reels_spin" sound
 * object and silencing it around free spins. Slot-state events hold the sound action before free
 * spins stop and release it when free spins start, but only while auto-spins are active. Event-bus
 * messages about bonus games launched in free-spin mode end and restart the sound. Their
 * subscription handles are kept in a list so OnDispose can dispose them before the base teardown
 * runs.
 */
using System;
using System.Collections.Generic;
using BonusGame.Api.Model.Dto;
using EventBus;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Sounds
{
    public class AutoSpinsBackgroundSoundWithStatesComponent : FreeSpinsSoundWithStatesComponent
    {
        protected readonly IEventBusSubscriber Subscriber;
        /// <summary>
        /// Owns the bus subscription handles made in OnInitialize; OnDispose disposes them and
        /// empties the list.
        /// </summary>
        private readonly List<IDisposable> _subscriptions;

        public AutoSpinsBackgroundSoundWithStatesComponent(IEventBusSubscriber subscriber)
        {
            Subscriber = subscriber;
            _subscriptions = new List<IDisposable>();
        }

        protected override void SubscribeHoldActionOnFreeSpins()
        {
            // The event arguments are ignored; only the current auto-spin flag decides whether
            // anything happens.
            GameEnvironment.SlotState.BeforeStopFreeSpins += _ => SoundHoldOnAutoSpins();
            GameEnvironment.SlotState.StartFreeSpins += _ => SoundReleaseOnAutoSpins();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The bonus-game subscriptions are added after the base setup has run.
            _subscriptions.Add(Subscriber.Subscribe<BonusGameData>("BRITEVEX.BonusGame", "BonusGameStarted", OnStartBonusGame));
            _subscriptions.Add(Subscriber.Subscribe<BonusGameData>("BRITEVEX.BonusGame", "BonusGameEnded", OnEndBonusGame));
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
            base.OnDispose();
        }

        protected override void RestoreBackgroundSound()
        {
            // Free spins take priority: when both flags are set, the sound is ended rather than
            // started.
            if (GameEnvironment.SlotState.IsFreespins)
            {
                EndBgSound();
                return;
            }
            if (GameEnvironment.SlotState.IsAutospins)
            {
                StartBgSound();
            }
        }

        protected override void PlayIconSound()
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                EndBgSound();
            }
        }

        protected override string GetBgSoundObjectId()
        {
            return "reels_spin";
        }

        protected virtual void SoundHoldOnAutoSpins()
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                _soundHoldAction.Hold();
            }
        }
        
        protected virtual void SoundReleaseOnAutoSpins()
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                _soundHoldAction.Release();
            }
        }

        private void OnStartBonusGame(BonusGameData bonusGameData)
        {
            // Only bonuses in free-spin launch mode matter; other launch modes, or a bonus outside
            // auto-spins, leave the sound unchanged.
            if (bonusGameData.LaunchMode == BonusLaunchModes.Fs && GameEnvironment.SlotState.IsAutospins)
            {
                EndBgSound();
            }
        }
        
        private void OnEndBonusGame(BonusGameData bonusGameData)
        {
            if (bonusGameData.LaunchMode == BonusLaunchModes.Fs && GameEnvironment.SlotState.IsAutospins)
            {
                StartBgSound();
            }
        }
    }
}
