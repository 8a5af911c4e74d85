/*
 * A facelift bottom-panel factory set up from an optional string-keyed parameter dictionary. Each
 * override checks its own flag and builds a specialized presenter when the flag is set; otherwise
 * it falls back to the default factory. The flags are read only in the constructor, and any flag
 * whose key is missing stays false.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.FeatureBet;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    internal class MultiplierFaceliftBottomPanelPresenterFactory : DefaultFaceliftBottomPanelPresenterFactory
    {
        protected readonly int _waysCount;
        private bool _isTotalWin;
        private string _totalWinRespinAs;
        private bool _isTotalWinIndicator;
        private bool _changingMultiplierPresenter;
        private bool _isWelcome;
        private bool _isFeatureBet;
        private bool _isMaxBetTooltipBlock;
        /// <summary>
        /// This stays null when no parameter dictionary is passed, and empty when the dictionary
        /// has no "title" key.
        /// </summary>
        private readonly string _title;
        private readonly bool _isAmountFs;
        private readonly bool _isNotResetOnRetriger;
        private readonly bool _idAutoSpin;

        /// <summary>
        /// With a null dictionary every flag stays false and the string fields stay null. Flag
        /// values go through Convert.ToBoolean, which accepts bools and strings such as "true" or
        /// "False" in any case, but throws a FormatException on other strings such as "yes". Key
        /// names are matched exactly.
        /// </summary>
        public MultiplierFaceliftBottomPanelPresenterFactory(int waysCount, Dictionary<string, object> presenterParams = null, bool idAutoSpin = false)
        {
            _idAutoSpin = idAutoSpin;
            _waysCount = waysCount;
            if (presenterParams == null) return;

            _isWelcome = presenterParams.ContainsKey("isWelcome") &&
                         Convert.ToBoolean(presenterParams["isWelcome"]);
            _isTotalWin = presenterParams.ContainsKey("isTotalWin") &&
                          Convert.ToBoolean(presenterParams["isTotalWin"]);
            // An empty string stands for a missing key, and it is passed to
            // ShowTotalWinInfoWithInitialPresenter as it is.
            _totalWinRespinAs = presenterParams.ContainsKey("totalWinRespinAs") ? Convert.ToString(presenterParams["totalWinRespinAs"]) : string.Empty;
            _isTotalWinIndicator = presenterParams.ContainsKey("isTotalWinIndicator") &&
                                   Convert.ToBoolean(presenterParams["isTotalWinIndicator"]);
            _changingMultiplierPresenter = presenterParams.ContainsKey("changingMultiplierPresenter") &&
                                           Convert.ToBoolean(presenterParams["changingMultiplierPresenter"]);
            _isFeatureBet = presenterParams.ContainsKey("isFeatureBet") && Convert.ToBoolean(presenterParams["isFeatureBet"]);
            _isMaxBetTooltipBlock = presenterParams.ContainsKey("isMaxBetTooltipBlock") && Convert.ToBoolean(presenterParams["isMaxBetTooltipBlock"]);
            _title = presenterParams.ContainsKey("title") ? Convert.ToString(presenterParams["title"]) : string.Empty;
            _isAmountFs = presenterParams.ContainsKey("isAmountFs") && Convert.ToBoolean(presenterParams["isAmountFs"]);
            _isNotResetOnRetriger = presenterParams.ContainsKey("isNotResetOnRetriger") && Convert.ToBoolean(presenterParams["isNotResetOnRetriger"]);
        }

        public override IBottomPanelButtonsPresenter CreateChangingBetPresenter()
        {
            if (_changingMultiplierPresenter)
            {
                return new ChangingMultiplierPresenter(ItemFactory, BottomPanel, BetManager, BottomPanelSounds);
            }
            return base.CreateChangingBetPresenter();
        }

        public override IBottomPanelPresenter CreateWelcomeTextPresenter()
        {
            // The title chooses both the number shown and the text resource. The match is
            // case-sensitive, so "Ways" falls through to the default.
            if (_isWelcome)
            {
                switch (_title)
                {
                    case "ways":
                        {
                            return new WelcomeTextInTotalWinPresenter(BottomPanel, _waysCount,
                                AppResources.Facelift_Slot_Bottom_Panel_Ways_Count);
                        }
                    // Uses the bet manager's maximum line count rather than the configured ways
                    // count.
                    case "lines":
                        {
                            return new WelcomeTextInTotalWinPresenter(BottomPanel, BetManager.MaxLines,
                                AppResources.Facelift_Slot_Bottom_Panel_Lines_Count);
                        }
                    case "feature":
                        {
                            return new WelcomeTextInTotalWinPresenter(BottomPanel, BetManager.MaxLines,
                                AppResources.Facelift_Slot_Bottom_Panel_Lines_Count_With_Feature);
                        }
                    // Any other title, including an empty one, shows the ways count with the lines
                    // text. For example, the title "paylines" with 243 ways shows 243 under the
                    // lines text.
                    default:
                        {
                            return new WelcomeTextInTotalWinPresenter(BottomPanel, _waysCount,
                                AppResources.Facelift_Slot_Bottom_Panel_Lines_Count);
                        }
                }
            }
            return base.CreateWelcomeTextPresenter();
        }

        public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            // The amount flag takes priority. When isAmountFs and isTotalWin are both true, the
            // free-spin-aware presenter is built. isNotResetOnRetriger has an effect only in this
            // branch.
            if (_isAmountFs)
            {
                return new AliceReturnShowTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, BottomPanel.FramePulse, BetManager, BottomPanelComponent.StateMachine, GameEnvironment.SlotState, _isAmountFs, _isNotResetOnRetriger);
            }
            if (_isTotalWin)
            {
                // The null argument and the respin text (empty when not configured) are passed on
                // as they are, together with the start-game response held by the component at
                // build time.
                return new ShowTotalWinInfoWithInitialPresenter(BottomPanel, BottomPanelComponent, BottomPanel.FramePulse, BetManager, GameEnvironment.SlotState, BottomPanelComponent.StartGameResponse, null, _totalWinRespinAs);
            }
            return base.CreateShowTotalWinInfoPresenter();
        }

        public override IBottomPanelPresenter CreateFreeSpinsIndicatorPresenter()
        {
            if (_isTotalWinIndicator)
            {
                // The bottom panel itself is used as the indicator scene, and this presenter also
                // makes that indicator the primary free-spin indicator.
                return new FreespinIndicatorAtBottomPresenter(GameEnvironment, MachinesEventAggregator, BottomPanel);
            }
            return base.CreateFreeSpinsIndicatorPresenter();
        }

        public override IBottomPanelInfoPresenter CreateShowTotalBetInfoPresenter()
        {
            // The feature-bet total-bet display and the feature-bet tooltip have separate flags,
            // so either one can be enabled without the other.
            if (_isFeatureBet)
            {
                return new FeatureBetTotalBetInfoPresenter(BottomPanel, BetManager, BottomPanelComponent.CompositeTotalBet);
            }
            return base.CreateShowTotalBetInfoPresenter();
        }

        public override MaxBetTooltipBlock CreateMaxBetTooltipBlock()
        {
            if (_isMaxBetTooltipBlock)
            {
                return new FeatureBetMaxBetTooltipBlock(Game, BottomPanelComponent.GetMaxBetTooltip(), BetManager, BottomPanelComponent.CompositeTotalBet);
            }
            return base.CreateMaxBetTooltipBlock();
        }
    }
}
