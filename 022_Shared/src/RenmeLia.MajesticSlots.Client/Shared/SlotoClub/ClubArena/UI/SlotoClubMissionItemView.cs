/*
 * Renders one mission row of the club arena list from a rule model and lets spin and level-up rows
 * expand to show a hint. SetData stores the model, restores the row's checked state from it, then
 * picks the icon and fills the texts by rule type. Toggling the hint checkbox writes the new state
 * back into the model, plays an open or close background transition and reports a size whose
 * height is doubled while checked; ItemSize reports the same doubled height. Node fields are found
 * by id in InitializeComponents and driven by posting named state machine events.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Localization;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SM.Localization.API.PluralText;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
    /// <summary>
    /// Binds the view to its scene file; every node id looked up in InitializeComponents and every
    /// event name posted below must exist in that scene.
    /// </summary>
    [SceneResource("SlotoClub/Benefits/sceneClubMissionItem.object", ScreenConstructor.SharedCM, SceneVersion.Version3)]
    public class SlotoClubMissionItemView : ScrollItemResizableNode, IDataView<SlotoClubArenaRule>
    {
        /// <summary>
        /// Unexpanded row size, stored through the ItemSize setter; ItemSize and
        /// OnCheckBoxStateChanged both derive the expanded size from it.
        /// </summary>
        Size _viewSize;
        private SlotoClubArenaRule _modelData;

        private readonly IPluralTextResolver _textResolver;

        public SlotoClubMissionItemView(
            ContainerNode rootNode,
            IHierarchicContentManager contentManager, 
            IPluralTextResolver textResolver) : base(rootNode, contentManager)
        {
            // The hint checkbox starts hidden and only SetItemContentType shows it; because it is
            // used in the constructor body, the node fields must already be filled by then.
            _hintCheckbox.Visible = false;
            // The resolver is bound to the hint container with a key pattern whose {0} matches the
            // suffixes of the hintTxt_In_order_* nodes (zero, one, two, few, many, other);
            // SetRuleInfo later asks it for the template that fits the hint number.
            _textResolver = textResolver.InitFromArt(_hintTextContainer, "hintTxt_In_order_{0}");
        }

        public void SetData(SlotoClubArenaRule model, int tag)
        {
            // The model is kept by reference, so checkbox changes are written into it and the same
            // state comes back when the row is filled again with that model.
            _modelData = model;
            // An unchecked model gets the collapsed look: checkbox hidden, handler removed,
            // regular background. A checked model replays the change handler so the background
            // opens and the doubled height is reported before the checkbox is ticked.
            if (!IsCheckedState)
            {
                DeactivateCheckbox();
            }
            else
            {
                OnCheckBoxStateChanged(_modelData.CheckedState);

                _hintCheckbox.Checked = IsCheckedState;
            }
            // Type-specific setup runs after the checked-state handling, so for spin and level-up
            // rules it shows the checkbox and subscribes the handler again even after
            // DeactivateCheckbox hid it.
            SetItemContentType();
            SetRuleInfo();
        }

        private void SetItemContentType()
        {
            // Spin, level-up and raffle level-up are the only types that get an active checkbox;
            // the other listed types only switch the mission icon, and a type not listed changes
            // nothing here.
            switch (_modelData.Type)
            {
                case SlotoClubArenaRulesType.Spin:
                    ActivateCheckbox();
                    MissionContainer_ShowSpinsIcon();
                    break;

                case SlotoClubArenaRulesType.LevelUp:
                case SlotoClubArenaRulesType.RaffleLevelUp:
                    ActivateCheckbox();
                    MissionContainer_ShowLevelUpIcon();
                    break;

                case SlotoClubArenaRulesType.JackpotWin:
                case SlotoClubArenaRulesType.LottoBonusPremium:
                case SlotoClubArenaRulesType.GoldenSpin:
                case SlotoClubArenaRulesType.PurchasePiggyBank:
                case SlotoClubArenaRulesType.PurchaseWedgeBonanza:
                case SlotoClubArenaRulesType.PurchaseLevelBlast:
                case SlotoClubArenaRulesType.PurchaseDice:
                    MissionContainer_ShowJackpotIcon();
                    break;

                case SlotoClubArenaRulesType.JackpotStage:
                    MissionContainer_ShowJackpotStageIcon();
                    break;

                case SlotoClubArenaRulesType.LottoBonus:
                    MissionContainer_ShowLottoBonusIcon();
                    break;

                case SlotoClubArenaRulesType.MegaBonus:
                    MissionContainer_ShowMegabonusIcon();
                    break;

                case SlotoClubArenaRulesType.SpecialBonus:
                    MissionContainer_ShowSpecialBonusIcon();
                    break;

                case SlotoClubArenaRulesType.StoreBonus:
                    MissionContainer_ShowStoreBonusIcon();
                    break;

                case SlotoClubArenaRulesType.TopWin:
                    MissionContainer_ShowTopWinIcon();
                    break;
            }
        }

        private void ActivateCheckbox()
        {
            _hintCheckbox.Visible = true;
            // Each call adds one subscription; DeactivateCheckbox removes one with the same method
            // group.
            _hintCheckbox.StateChanged += OnCheckBoxStateChanged;
        }

        private void DeactivateCheckbox()
        {
            _hintCheckbox.Visible = false;
            _hintCheckbox.StateChanged -= OnCheckBoxStateChanged;
            Bg_ShowRegularBackground();
        }

        /// <summary>
        /// Only the model state value 4 counts as checked; any other value, or no model yet, reads
        /// as unchecked.
        /// </summary>
        bool IsCheckedState => _modelData?.CheckedState == 4;

        /// <summary>
        /// Called by the checkbox event and directly from SetData. The state is saved first because
        /// IsCheckedState reads it from the model. Example: with a base size of 600 by 120, state 4
        /// plays the opening transition and reports 600 by 240; any other state plays the closing
        /// transition and reports 600 by 120.
        /// </summary>
        private void OnCheckBoxStateChanged(int state)
        {
            _modelData.CheckedState = state;
            var newSize = _viewSize;
            if (IsCheckedState)
            {
                Bg_ShowOpeningTransition();
                newSize.Height = 2 * newSize.Height;
            }
            else
            {
                Bg_ShowClosingTransition();
            }

            // Reports the new size through the base class's size-change method, using the same
            // height rule as the ItemSize getter.
            OnSizeChanged(this, newSize);
        }

        /// <summary>
        /// The setter stores the unexpanded size; the getter doubles its height while checked, so
        /// layout code reading ItemSize sees the same height that OnCheckBoxStateChanged reported.
        /// </summary>
        public override Size ItemSize
        {
            get => new Size(_viewSize.Width, IsCheckedState ? 2 * _viewSize.Height : _viewSize.Height);
            protected set => _viewSize = value;
        }

        /// <summary>
        /// Fills the texts by rule type; level-up and every type not named here fall to the default
        /// branch, which only blanks the jackpot description and shows the reward.
        /// </summary>
        private void SetRuleInfo()
        {

            switch (_modelData.Type)
            {
                case SlotoClubArenaRulesType.Spin:
                    _itemDescriptionEveryEligibleSpinsTxt.TextLineRenderer.Text = _modelData.Threshold.ToCommaSeparatedString();
                    _clubPointsAmountTxt.TextBlockRenderer.Text = _modelData.Reward.ToCommaSeparatedString();
                    // Progress becomes a ratio for the bar, and a threshold at or below
                    // double.Epsilon gives 0 instead of dividing by zero. Example: Progress 30 and
                    // Threshold 120 give 0.25 and the counter text 30/120.
                    var spinProgress = _modelData.Threshold > double.Epsilon ? _modelData.Progress / _modelData.Threshold : 0;
                    SetSpinProgressValue(spinProgress);
                    SetSpinProgressInfo(_modelData.Progress, _modelData.Threshold);
                    // Resolve picks a template for the HintInfo value, then string.Format puts
                    // that same value into the template's {0} slot.
                    _hintTxt.TextBlockRenderer.Text = string.Format(
                        _textResolver.Resolve(_modelData.HintInfo), _modelData.HintInfo);
                    break;

                case SlotoClubArenaRulesType.RaffleLevelUp:
                    _clubPointsAmountTxt.TextBlockRenderer.Text = _modelData.Reward.ToCommaSeparatedString();
                    // The raffle hint is the visible text of a fixed node in the scene, not a
                    // resolved plural template.
                    _hintTxt.TextBlockRenderer.Text = HintTxtASurpriseNumberOfClubPointsAreGivenEveryTimeYouReachLevelsEndingWith5Or0Text;
                    break;

                default:
                    _itemDescriptionWinTheJackpotTxt.TextLineRenderer.Text = string.Empty;
                    _clubPointsAmountTxt.TextBlockRenderer.Text = _modelData.Reward.ToCommaSeparatedString();
                    break;
            }
        }

        /// <summary>
        /// Receives the ratio computed in SetRuleInfo, such as 0.25 for a quarter, not a value out
        /// of 100; it is narrowed to float for the bar.
        /// </summary>
        public void SetSpinProgressValue(double progressPercent)
        {
            _spinsCounterProgress.Numeric.Value = (float)progressPercent;
        }

        /// <summary>
        /// Builds one progress/threshold string, with each number formatted by
        /// ToCommaSeparatedString.
        /// </summary>
        public void SetSpinProgressInfo(double spinValue, double threshold)
        {
            _spinsCounterTxt.TextBlockRenderer.Text = spinValue.ToCommaSeparatedString() + "/" + threshold.ToCommaSeparatedString();
        }

        /// <summary>
        /// Each of these methods posts one named event to a node's state machine, so the scene
        /// decides the resulting look; the Bg_ variants are the ones used for expanding and
        /// collapsing the row.
        /// </summary>
        public void Item_ShowRegularBackground()
        {
            _item.PostStateMachineEvent("ShowRegularBackground");
        }

        public void Item_ShowOpeningTransition()
        {
            _item.PostStateMachineEvent("ShowOpeningTransition");
        }

        public void Item_ShowBigBackground()
        {
            _item.PostStateMachineEvent("ShowBigBackground");
        }

        public void Item_ShowClosingTransition()
        {
            _item.PostStateMachineEvent("ShowClosingTransition");
        }

        public void Bg_ShowRegularBackground()
        {
            _bg.PostStateMachineEvent("ShowRegularBackground");
        }

        public void Bg_ShowOpeningTransition()
        {
            _bg.PostStateMachineEvent("ShowOpeningTransition");
        }

        public void Bg_ShowBigBackground()
        {
            _bg.PostStateMachineEvent("ShowBigBackground");
        }

        public void Bg_ShowClosingTransition()
        {
            _bg.PostStateMachineEvent("ShowClosingTransition");
        }

        /// <summary>
        /// Used by SetItemContentType; each posts one event to the mission container, and that
        /// container's state machine decides which icon is shown.
        /// </summary>
        public void MissionContainer_ShowSpinsIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowSpinsIcon");
        }

        public void MissionContainer_ShowLevelUpIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowLevelUpIcon");
        }

        public void MissionContainer_ShowJackpotIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowJackpotIcon");
        }

        public void MissionContainer_ShowJackpotStageIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowJackpotStageIcon");
        }

        public void MissionContainer_ShowLottoBonusIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowLottoBonusIcon");
        }

        public void MissionContainer_ShowMegabonusIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowMegabonusIcon");
        }

        public void MissionContainer_ShowSpecialBonusIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowSpecialBonusIcon");
        }

        public void MissionContainer_ShowStoreBonusIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowStoreBonusIcon");
        }

        public void MissionContainer_ShowTopWinIcon()
        {
            _missionContainer.PostStateMachineEvent("ShowTopWinIcon");
        }

        public void HintCheckbox_Up()
        {
            _hintCheckbox.PostStateMachineEvent("up");
        }


        /// <summary>
        /// Each lookup searches under a node found earlier, so a parent must be assigned before its
        /// children are looked up; base.InitializeComponents runs last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _item = _sceneObject.FindById<ControlNode>("Item");
            _layoutInterfaceElement = _item.FindById<BoundsLayoutElementNode>("layoutInterfaceElement");
            _elementSize = _layoutInterfaceElement.FindById<ContainerNode>("ElementSize");
            _bg = _elementSize.FindById<ControlNode>("bg");
            _missionContainer = _elementSize.FindById<ControlNode>("MissionContainer");
            // The hint container sits under bg, not under the mission container; its texts child
            // holds the hint template nodes.
            _hintTextContainer = _bg.FindById<ContainerNode>("HintTextContainer");
            _itemDescriptionEveryEligibleSpinsTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionEveryEligibleSpinsTxt");
            _clubPointsAmountTxt = _missionContainer.FindById<MultilineBitmapTextNode>("ClubPointsAmountTxt");
            _txtUpto = _missionContainer.FindById<BitmapTextNode>("txtUpto");
            _hintCheckbox = _missionContainer.FindById<CheckBoxNode>("HintCheckbox");
            _spinsCounterProgress = _missionContainer.FindById<ProgressBarNode>("SpinsCounterProgress");
            _itemDescriptionReachLevelsEndingTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionReachLevelsEndingTxt");
            _txt_Upto = _missionContainer.FindById<BitmapTextNode>("txt_Upto");
            _itemDescriptionWinTheJackpotTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionWinTheJackpotTxt");
            _itemDescriptionReachJackpotStageTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionReachJackpotStageTxt");
            _itemDescriptionCollectLottoBonusTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionCollectLottoBonusTxt");
            _itemDescriptionCollectMegaBonusTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionCollectMegaBonusTxt");
            _itemDescriptionCollectSpecialBonusTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionCollectSpecialBonusTxt");
            _itemDescriptionCollectStoreBonusTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionCollectStoreBonusTxt");
            _itemDescriptionBreakYourTopWinTxt = _missionContainer.FindById<BitmapTextNode>("ItemDescriptionBreakYourTopWinTxt");
            _hintTxt = _hintTextContainer.FindById<MultilineBitmapTextNode>("HintTxt");
            _texts = _hintTextContainer.FindById<ContainerNode>("texts");
            _spinsCounterTxt = _spinsCounterProgress.FindById<MultilineBitmapTextNode>("SpinsCounterTxt");
            _hintTxt_A_surprise_number_of_Club_Points_are_given_every_time_you_reach_levels_ending_with_5_or_0 = _texts.FindById<BitmapTextNode>("hintTxt_A_surprise_number_of_Club_Points_are_given_every_time_you_reach_levels_ending_with_5_or_0");
            _hintTxt_In_order_one = _texts.FindById<BitmapTextNode>("hintTxt_In_order_one");
            _hintTxt_In_order_other = _texts.FindById<BitmapTextNode>("hintTxt_In_order_other");
            _hintTxt_In_order_many = _texts.FindById<BitmapTextNode>("hintTxt_In_order_many");
            _hintTxt_In_order_few = _texts.FindById<BitmapTextNode>("hintTxt_In_order_few");
            _hintTxt_In_order_two = _texts.FindById<BitmapTextNode>("hintTxt_In_order_two");
            _hintTxt_In_order_zero = _texts.FindById<BitmapTextNode>("hintTxt_In_order_zero");
            base.InitializeComponents();
        }
        /// <summary>
        /// Node references filled by InitializeComponents; the nodes under texts hold hint wording
        /// that the properties below read.
        /// </summary>
        public ControlNode _item;
        public BoundsLayoutElementNode _layoutInterfaceElement;
        public ContainerNode _elementSize;
        public ControlNode _bg;
        public ControlNode _missionContainer;
        public ContainerNode _hintTextContainer;
        public BitmapTextNode _itemDescriptionEveryEligibleSpinsTxt;
        public MultilineBitmapTextNode _clubPointsAmountTxt;
        public BitmapTextNode _txtUpto;
        public CheckBoxNode _hintCheckbox;
        public ProgressBarNode _spinsCounterProgress;
        public BitmapTextNode _itemDescriptionReachLevelsEndingTxt;
        public BitmapTextNode _txt_Upto;
        public BitmapTextNode _itemDescriptionWinTheJackpotTxt;
        public BitmapTextNode _itemDescriptionReachJackpotStageTxt;
        public BitmapTextNode _itemDescriptionCollectLottoBonusTxt;
        public BitmapTextNode _itemDescriptionCollectMegaBonusTxt;
        public BitmapTextNode _itemDescriptionCollectSpecialBonusTxt;
        public BitmapTextNode _itemDescriptionCollectStoreBonusTxt;
        public BitmapTextNode _itemDescriptionBreakYourTopWinTxt;
        public MultilineBitmapTextNode _hintTxt;
        public ContainerNode _texts;
        public MultilineBitmapTextNode _spinsCounterTxt;
        public BitmapTextNode _hintTxt_A_surprise_number_of_Club_Points_are_given_every_time_you_reach_levels_ending_with_5_or_0;
        public BitmapTextNode _hintTxt_In_order_one;
        public BitmapTextNode _hintTxt_In_order_other;
        public BitmapTextNode _hintTxt_In_order_many;
        public BitmapTextNode _hintTxt_In_order_few;
        public BitmapTextNode _hintTxt_In_order_two;
        public BitmapTextNode _hintTxt_In_order_zero;
        /// <summary>
        /// Each property returns what its scene node currently displays via GetVisualText;
        /// SetRuleInfo uses the first one for the raffle hint.
        /// </summary>
        public string HintTxtASurpriseNumberOfClubPointsAreGivenEveryTimeYouReachLevelsEndingWith5Or0Text => _hintTxt_A_surprise_number_of_Club_Points_are_given_every_time_you_reach_levels_ending_with_5_or_0.GetVisualText();
        public string HintTxtInOrderOneText => _hintTxt_In_order_one.GetVisualText();
        public string HintTxtInOrderOtherText => _hintTxt_In_order_other.GetVisualText();
        public string HintTxtInOrderManyText => _hintTxt_In_order_many.GetVisualText();
        public string HintTxtInOrderFewText => _hintTxt_In_order_few.GetVisualText();
        public string HintTxtInOrderTwoText => _hintTxt_In_order_two.GetVisualText();
        public string HintTxtInOrderZeroText => _hintTxt_In_order_zero.GetVisualText();
    }
}
