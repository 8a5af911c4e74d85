/*
 * Decides when to offer the starting bet-range popup and applies the player's pick to the bet. A
 * show is attempted when the init-to-idle transition finishes and when
 * ShowStartBetChoosePopupEvent arrives. Each attempt must pass a balance check, an overridable
 * extra check and a shown-state guard. Range data come from BetRange, or from a fixed list in full
 * offline mode, and each range is marked active against the bet limits and the real balance. The
 * chosen index is mapped back to a total bet and passed to BetCalculator, adjusted lower or higher
 * according to SetTotalBetMode. A cancel opens the arena instead.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    using System;
    using System.Collections.Generic;
    using Actions.Builders;
    using Actions.Utils;
    using AutofacExtensions.Controllers;
    using global::BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using Contracts.BetCalculating;
    using EventBusExtensions;
    using Games.Common.BetRanges.Contracts;
    using GameNRE.Contracts.Chips;
    using GameNRE.Contracts.Games;
    using ContentSystem.Scenes;
    using Evtero.Actions;
    using Evtero.Events;
    using Evtero.Ext;
    using Evtero.Fsm;
    using Evtero.Scene.V3;
    using UI;
    using global::SYDENOR.Common.UI;
    using global::SYDENOR.Common.UI.ViewContext;
    using global::SYDENOR.Common.Utils;
    using global::SYDENOR.Common.View;
    using global::SF.Shared.PanelBgColors;
    using global::SF.Shared.Services.Applications.Anr;
    using LeftSideBars.Contracts.Components;
    using MachinesCommon.Model.Contracts;
    using Reels.Contracts.Chips;
    using Sessions.Contracts.Service.Sessions;
    using Shared.ApplicationContextHolder;
    using Shared.ApplicationContextHolder.Extensions.TextValueBindings;
    using Shared.FormatNumber.Contract;
    using Shared.LocalizationContract;
    using Shared.Services.Applications.Anr;
    using SlotsTrs.MachineNameProvider;
    using SlotsTrs.TestGame;
    using SlotsTrs.Utils;
    using Trs.API.Enums;
    using Trs.API.Models;
    using Trs.API.Services;
    using Trs.Core.Model.Projections;
    using Utils;
    using static Shared.FormatNumber.Contract.Utils.NumberExtentions;
    using BRITEVEX.SlotEventDispatcher;
    using global::BRITEVEX.Contracts.Balance;
    using Extensions;
    using SlotEngine;
    using MachinesCommon.Model.Extensions;

    public class DefaultBetSelectionPopupComponent : BaseStartSlotPopupComponent, IFeatureCore
    {
        /// <summary>
        /// Chooses which BetCalculator change applies the picked total bet. LowerOrEqual is the
        /// default; any other value uses the higher-or-equal change.
        /// </summary>
        public SetTotalBetMode SetTotalBetMode = SetTotalBetMode.LowerOrEqual;
        /// <summary>
        /// Selects both the view context set in OnStart and the showing behaviour passed to
        /// CreateAndShowPopup.
        /// </summary>
        public bool UseGlobalViewContext = false;
        public bool WithEndButtonAnim = true;

        protected readonly BetCalculator BetCalculator;
        protected readonly BetManager BetManager;
        protected readonly IBalanceProvider BalanceProvider;
        protected readonly IBetRange BetRange;
        
        /// <summary>
        /// Set to Shown before the await in ProcessShowPopup, so a repeated trigger while the popup
        /// is up returns early. It is reset to Closed only after a pick has been applied.
        /// </summary>
        private PopupState _popupState;
        private bool _withEndAnim = true;
        private bool _enableInactiveButtons;
        private readonly IOverlayFactory _loadingOverlayFactory;

        //DI
        public DefaultBetSelectionPopupComponent(
                                                 IOverlayFactory loadingOverlayFactory,
                                                 BetCalculator betCalculator,
                                                 BetManager betManager,
                                                 IBalanceProvider balanceProvider,
                                                 IBetRange betRange)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            BetCalculator = betCalculator;
            BetManager = betManager;
            BalanceProvider = balanceProvider;
            BetRange = betRange;
        }

        public virtual void InitData(Dictionary<string, object> data)
        {
            // The withEndAnim key must be present, because the dictionary indexer throws
            // KeyNotFoundException without it. The enableInactiveButtons key is optional, and the
            // flag stays false when it is absent.
            _withEndAnim = Convert.ToBoolean(data["withEndAnim"]);
            if (data.ContainsKey("enableInactiveButtons"))
            {
                _enableInactiveButtons = Convert.ToBoolean(data["enableInactiveButtons"]);
            }
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            if (e.IsSimpleEvent("ShowStartBetChoosePopupEvent"))
            {
                ProcessShowPopup();
            }

            return base.HandleEvent(e);
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (UseGlobalViewContext)
            {
                SetViewContext(GlobalViewContext);
            }
            else
            {
                SetViewContext(GameViewContext);
            }

            // A show is attempted each time the state machine finishes its init-to-idle
            // transition. OnStop removes this subscription.
            StateMachine.InitToIdle.Finished += InitToIdleOnFinished;
        }

        protected override void OnStop()
        {
            StateMachine.InitToIdle.Finished -= InitToIdleOnFinished;
            base.OnStop();
        }

        protected virtual DefaultBetSelectionPopup CreateAndInitializePopup()
        {
            var result = GetBetRangeData();
            // StartAnimation is called before the With* setters. UpdateView inside it therefore
            // reads _enableInactiveButtons before WithEnableButtons assigns it.
            return MachinesUIFactory.CreateAndInitialize<DefaultBetSelectionPopup>(
                    "slot/popups/chooseBet/scene.object", SceneVersion.Remote)
                .StartAnimation(result).WithEndAnim(_withEndAnim).WithEndButtonAnim(WithEndButtonAnim)
                .WithEnableButtons(_enableInactiveButtons);
        }

        protected async void ProcessShowPopup()
        {
            // Nothing is shown if the display balance is below the composite minimum total bet, if
            // the extra check fails, or if a popup is already up.
            if (BalanceProvider.Balance.DisplayBalance < GetCompositeMinTotalBet(BetManager.MinTotalBet) ||
                !AdditionalCheckPassed() ||
                _popupState == PopupState.Shown)
            {
                return;
            }

            _popupState = PopupState.Shown;
            var choosePopupResult = await this.CreateAndShowPopup(_loadingOverlayFactory, CreateAndInitializePopup,
                                                             null, GetSceneBehaviour(UseGlobalViewContext));

            // If the component was stopped or disposed while the popup was open, the pick is not
            // applied.
            if (StopToken.IsCancellationRequested || DisposeToken.IsCancellationRequested)
            {
                return;
            }

            if (choosePopupResult.IsCancelled)
            {
                // A cancelled popup changes no bet; it bubbles an open-arena event instead.
                DispatchBubblingEvent(EventBusExtensions.Events.OpenArenaEvent.Default);
                return;
            }

            // The mapped total bet goes to the lower-or-equal or the higher-or-equal change
            // according to SetTotalBetMode. The start-game notification follows in both cases.
            if (SetTotalBetMode == SetTotalBetMode.LowerOrEqual)
            {
                BetCalculator.ChangeTotalBetLowerOrEqualThen(GetTotalBetForSettingViaBetCalculator(choosePopupResult.Result));
            }
            else
            {
                BetCalculator.ChangeTotalBetHigherOrEqualThen(GetTotalBetForSettingViaBetCalculator(choosePopupResult.Result));
            }

            NotifyStartGameAnimationComplete();

            _popupState = PopupState.Closed;
        }

        protected virtual bool AdditionalCheckPassed()
        {
            return true;
        }

        /// <summary>
        /// Returns a fixed list of four totals, all marked active. It is used only when BetRange is
        /// not consulted.
        /// </summary>
        private List<KeyValuePair<double, bool>> FakeGetBetRangeData()
        {
            var listResult = new List<KeyValuePair<double, bool>>();
            var totallBetsList = new List<int> {375000, 37500000, 75000000, 200000000};

            for (var i = 0; i < totallBetsList.Count; i++)
            {
                listResult.Add(new KeyValuePair<double, bool>(totallBetsList[i], true));
            }

            return listResult;
        }

        private List<KeyValuePair<double, bool>> RealGetBetRangeData()
        {
            var listResult = new List<KeyValuePair<double, bool>>();

            // One entry is produced per BetRangeInfos element, in order. Button i therefore maps
            // back to BetRangeInfos[i] in GetTotalBetForSettingViaBetCalculator.
            for (var i = 0; i < BetRange.BetRangeInfos.Count; i++)
            {
                var currentValue = BetRange.BetRangeInfos[i];
                var compositeMinTotalBet = GetCompositeMinTotalBet(currentValue);

                listResult.Add(new KeyValuePair<double, bool>(compositeMinTotalBet,
                     IsActiveBetRange(currentValue,
                                      compositeMinTotalBet)));
            }

            return listResult;
        }
        
        protected IReadOnlyList<KeyValuePair<double, bool>> GetBetRangeData()
        {
            List<KeyValuePair<double, bool>> result;

            // Real ranges are used unless full offline mode is on without full responses.
            if (!OfflineModeOptions.FullOffline || global::BRITEVEX.Shared.GameMode.OfflineModeOptions.IsFullResponse)
            {
                result = RealGetBetRangeData();
            }
            else
            {
                result = FakeGetBetRangeData();
            }

            // When the display balance covers the manager's minimum total bet but not the smallest
            // range, entry 0 is replaced with an active entry. That entry holds the calculator's
            // bet for the balance. Example with the base identity composite: MinTotalBet 100,
            // MinBetRange 1000 and a balance of 500 give entry 0 the value
            // GetLowerOrEqualTotalBetThen(500).
            if (BalanceProvider.Balance.DisplayBalance < GetCompositeMinTotalBet(BetRange.MinBetRange) && 
                BalanceProvider.Balance.DisplayBalance >= BetManager.MinTotalBet)
            {
                result[0] = new KeyValuePair<double, bool>(GetCompositeMinTotalBet(GetMinAvailableTotalBet()), true);
            }

            return result;
        }

        protected virtual double GetMinAvailableTotalBet()
        {
            return BetCalculator.GetLowerOrEqualTotalBetThen(BalanceProvider.Balance.DisplayBalance);
        }

        /// <summary>
        /// A range is active when the manager's max total bet reaches the range minimum and the
        /// real balance, rather than the display balance, covers the composite minimum.
        /// </summary>
        protected virtual bool IsActiveBetRange(double minTotalBet, double compositeMinTotalBet)
        {
            return (BetManager.MaxTotalBet >= minTotalBet) &&
                   (BalanceProvider.Balance.RealBalance >= compositeMinTotalBet);
        }

        /// <summary>
        /// The base version returns its input unchanged. An override alters every guard comparison
        /// and displayed minimum, since each of them goes through here.
        /// </summary>
        protected virtual double GetCompositeMinTotalBet(double totalBet)
        {
            return totalBet;
        }

        protected virtual double GetTotalBetForSettingViaBetCalculator(int selectedButtonIndex)
        {
            // This is the same low-balance case as in GetBetRangeData. In that case any index
            // yields the affordable bet shown on entry 0; otherwise the index selects from
            // BetRangeInfos directly.
            if (BalanceProvider.Balance.DisplayBalance < GetCompositeMinTotalBet(BetRange.MinBetRange))
            {
                return GetMinAvailableTotalBet();
            }

            return BetRange.BetRangeInfos[selectedButtonIndex];
        }

        protected void InitToIdleOnFinished()
        {
            ProcessShowPopup();
        }

        private GenericShowingBehavior<AbstractNode> GetSceneBehaviour(bool isUseGlobalContext)
        {
            // With the global context, the popup uses the snapshot-back behaviour scaled to the
            // game view's X scale. Otherwise null is passed.
            return isUseGlobalContext
                ? ShowingBehaviorHelper.ConfigureScale(ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior(),
                                                        setting => setting.ScaleTo = GameViewContext.View.TransformModel.Scale.X)
                : null;
        }
    }
}
