/*
 * Replaces the base welcome sound trigger with an event bus subscription to the bonus game's
 * no-bonus-started topic. The welcome sound plays only when the current spin is a start-game spin
 * and the reported bonus type is one of those passed to SetBonusGameTypes. That list must be set
 * before the event arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Utils;
using EventBus;
using BonusGame.Api.Model.Dto;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Analytics;
using BRITEVEX.CommonViews.Contracts;

namespace BRITEVEX.Machines.Slots.Components
{
    public class SkippableWelcomeSoundComponent : WelcomeSoundComponent
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly List<IDisposable> _subscriptions;
        private string[] _bonusTypes;

        public SkippableWelcomeSoundComponent(IEventBusSubscriber eventBusSubscriber)
        {
            _eventBusSubscriber = eventBusSubscriber;
            _subscriptions = new List<IDisposable>();
        }

        public void SetBonusGameTypes(string[] types)
        {
            _bonusTypes = types;
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
            base.OnDispose();
        }

        protected override void SubscribePlayWelcomeSoundTrigger()
        {
            _subscriptions.Add(_eventBusSubscriber.Subscribe<BonusGameData>("SM.BonusGame", "NoBonusGameStarted",
                NoOneClickMiniGameStartedByType));
        }

        private void NoOneClickMiniGameStartedByType(BonusGameData obj)
        {
            // Both conditions must hold. For example, on a start-game spin, an event whose Type
            // matches none of the configured types is ignored.
            if (CurrentResponse.Spin.IsStartGame && _bonusTypes.Contains( obj.Type))
            {
                PlayWelcomeSound(null);
            }
        }
    }
}
