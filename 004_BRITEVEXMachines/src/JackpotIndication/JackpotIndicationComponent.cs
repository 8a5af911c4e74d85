/*
 * Keeps on-screen jackpot texts in step with the accumulated jackpot prizes and hides them during
 * free spins. Configuration arrives through the setters or InitData, and it must come before
 * OnInitialize. OnInitialize validates ids and pattern, collects every text node per id, and
 * writes the initial texts. OnStart hooks state-machine events: entering Stop plays the "Anim Set"
 * in its own channel, a total bet change stops that channel and rewrites the texts, listed bonus
 * transitions rewrite the texts, and free-spin start and end toggle visibility. OnStop removes the
 * same handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using Evtero.Fsm;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.SlotEngine;
using Evtero.Scene.V3;
using Evtero.Ext.Utils;
using SM.TextValueFormatter.Contracts;
using SM.TextValueFormatter.Implementation;
using ReelsEngine.BaseGame.StateMachine.States;
using DefaultReelsEngine = BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication
{
    public class JackpotIndicationComponent : FeatureSlotComponentBase, IFeatureCore
    {
        private readonly IChannelControllable _animationPlayer;
        private readonly ICompositeTotalBet _totalBetComponent;
        private readonly IJackpot _jackpot;
        private readonly DefaultReelsEngine.IReelEngineEvent reelEngineComponent;

        /// <summary>
        /// Default formatter, replaceable through SetRangeFormatContainer; it turns a coin amount
        /// into the displayed text.
        /// </summary>
        private IValueFormatter _rangeFormatContainer;
        private string _indicatorsNamePattern;
        /// <summary>
        /// One node array per entry of _jackpotIds, in the same order. UpdateJackpotText pairs them
        /// by position, so both must keep equal length and order.
        /// </summary>
        private List<AbstractNode[]> _jackpotTxts;
        private int[] _jackpotIds;
        /// <summary>
        /// When true, free-spin begin and recovery hide the jackpot texts.
        /// </summary>
        private bool _shouldHideOnFreeSpins = true;

        public JackpotIndicationComponent(
            ICompositeTotalBet totalBetComponent,
            IJackpot jackpot,
            AnimationPlayerComponent animationPlayerComponent,
            ReelEngineComponent reelEngineComponent,
            ArtEngineComponent artMainEngineComponent = null) : base(reelEngineComponent, artMainEngineComponent)
        {
            _rangeFormatContainer = new SimpleDigitRangeFormatter();
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
            _totalBetComponent = totalBetComponent;
            _jackpot = jackpot;
        }

        public void SetJackpotIds(int[] jackpotIds)
        {
            _jackpotIds = jackpotIds;
        }


        public void SetIndicatorsNamePattern(string indicatorsNamePattern)
        {
            _indicatorsNamePattern = indicatorsNamePattern;
        }

        public void SetRangeFormatContainer(IValueFormatter rangeFormatContainer)
        {
            _rangeFormatContainer = rangeFormatContainer;
        }

        public void SetShouldHideOnFreeSpins(bool hideOnFreeSpins)
        {
            // This value is read in OnStart and OnStop to decide whether the free-spin start
            // handlers are attached and removed.
            _shouldHideOnFreeSpins = hideOnFreeSpins;
        }

        protected override void OnInitialize()
        {
            // Validation runs before base initialization and node collection, so a bad
            // configuration fails before any scene lookup.
            if (_jackpotIds == null || _jackpotIds.Length == 0)
            {
                throw new ArgumentException("Array Jackpot Ids can't be null or empty");
            }

            if (string.IsNullOrEmpty(_indicatorsNamePattern))
            {
                throw new ArgumentException("IndicatorsNamePattern can't be null or empty");
            }

            base.OnInitialize();
            // Nodes must be collected first, because UpdateJackpotText indexes _jackpotTxts.
            CollectJackpotTxts();
            UpdateJackpotText();
        }

        protected override void OnStart()
        {
            base.OnStart();

            GameEnvironment.GameStateMachine.Stop.ParamedEntered += StopOnEntered;
            _totalBetComponent.CompositeTotalBetChanged += OnCompositeTotalBetChanged;
            if (_shouldHideOnFreeSpins)
            {
                SubscribeStartFreeSpins();
            }
            // The end-of-free-spins subscription is unconditional, so the texts are made visible
            // when free spins end even when hiding is off.
            StateMachine.EndOfFreeSpins.Exited += OnStopFreeSpins;

            StateMachine.BonusToEndFreeSpin.Triggered += BuildBonusToFreeSpin;
            StateMachine.BonusToFreeSpin.Triggered += BuildBonusToFreeSpin;
            StateMachine.BonusToIdle.Triggered += BuildBonusToFreeSpin;
            StateMachine.BonusToScatter.Triggered += BuildBonusToFreeSpin;
            StateMachine.BonusToBeginFreeSpin.Triggered += BuildBonusToFreeSpin;
        }

        protected virtual void SubscribeStartFreeSpins()
        {
            StateMachine.BeginFreeSpins.Entering += OnStartFreeSpins;
            StateMachine.FreeSpinRecovery.Entering += OnStartFreeSpins;
        }

        /// <summary>
        /// Each bonus transition hooked in OnStart only refreshes the texts; the event argument is
        /// ignored.
        /// </summary>
        protected void BuildBonusToFreeSpin(Evtero.Events.Event e = null)
        {
            UpdateJackpotText();
        }

        protected override void OnStop()
        {
            _totalBetComponent.CompositeTotalBetChanged -= OnCompositeTotalBetChanged;
            GameEnvironment.GameStateMachine.Stop.ParamedEntered -= StopOnEntered;

            base.OnStop();

            if (_shouldHideOnFreeSpins)
            {
                UnsubscribeStartFreeSpins();
            }
            StateMachine.EndOfFreeSpins.Exited -= OnStopFreeSpins;

            StateMachine.BonusToEndFreeSpin.Triggered -= BuildBonusToFreeSpin;
            StateMachine.BonusToFreeSpin.Triggered -= BuildBonusToFreeSpin;
            StateMachine.BonusToIdle.Triggered -= BuildBonusToFreeSpin;
            StateMachine.BonusToScatter.Triggered -= BuildBonusToFreeSpin;
            StateMachine.BonusToBeginFreeSpin.Triggered -= BuildBonusToFreeSpin;
        }

        protected virtual void UnsubscribeStartFreeSpins()
        {
            StateMachine.BeginFreeSpins.Entering -= OnStartFreeSpins;
            StateMachine.FreeSpinRecovery.Entering -= OnStartFreeSpins;
        }

        /// <summary>
        /// Hides the texts when free spins begin or are recovered.
        /// </summary>
        protected void OnStartFreeSpins()
        {
            ChangeJackpotsVisibility(false);
        }

        void OnStopFreeSpins()
        {
            ChangeJackpotsVisibility(true);
        }

        /// <summary>
        /// Sets visibility on every collected node of every jackpot; subclasses may override it.
        /// </summary>
        protected virtual void ChangeJackpotsVisibility(bool isVisible)
        {
            foreach (var jackpotTxt in _jackpotTxts)
            {
                foreach (var node in jackpotTxt)
                {
                    node.Visible = isVisible;
                }
            }
        }

        /// <summary>
        /// Both responses are ignored. The "Anim Set" is fetched from the current features event
        /// and played only while JackpotIndication is available.
        /// </summary>
        private void StopOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (FeaturesEventDto.IsFeatureAvailable("JackpotIndication"))
            {
                var animation = FeaturesEventDto.GetAnimationById("JackpotIndication", "Anim Set");

                _animationPlayer.AddInChannel("JackpotIndicationChannel", animation);
                _animationPlayer.PlayChannel("JackpotIndicationChannel");
            }
        }

        void CollectJackpotTxts()
        {
            _jackpotTxts = new List<AbstractNode[]>(_jackpotIds.Length);
            for (var i = 0; i < _jackpotIds.Length; i++)
            {
                string nodeId = string.Format(_indicatorsNamePattern, _jackpotIds[i]);
                // Keeps all nodes sharing the formatted id, so duplicated indicators are updated
                // together.
                _jackpotTxts.Add(GameEnvironment.RootScene.FindAllById<AbstractNode>(nodeId).ToArray());
            }
        }

        private void UpdateJackpotText()
        {
            for (int i = 0; i < _jackpotIds.Length; i++)
            {
                var jackpotId = _jackpotIds[i];
                // Only the Coins part of the current accumulated prize is formatted and shown.
                var totalJackpot = _jackpot.GetCurrentAccumulativeJackpotPrize(jackpotId);

                var textPrize = _rangeFormatContainer.Format(totalJackpot.Coins);
                TextHelpers.ChangeText(_jackpotTxts[i], textPrize);
            }
        }

        private void OnCompositeTotalBetChanged()
        {
            // Stops any indication animation still playing before the texts are rewritten for the
            // new bet.
            _animationPlayer.StopChannel("JackpotIndicationChannel");
            UpdateJackpotText();
        }

        public void InitData(Dictionary<string, object> data)
        {
            // All three keys are required; a missing key makes the dictionary indexer throw
            // KeyNotFoundException.
            var jackpotIds = SlotEngineExt.GetIntArr(data["JackpotIds"]);
            SetJackpotIds(jackpotIds);
            SetIndicatorsNamePattern(SlotEngineExt.Str(data["IndicatorsNamePattern"]));
            // Convert.ToBoolean accepts a bool or strings such as "true"/"false", and throws
            // FormatException on other text.
            SetShouldHideOnFreeSpins(System.Convert.ToBoolean(data["SetShouldHideOnFreeSpins"]));
        }
    }
}
