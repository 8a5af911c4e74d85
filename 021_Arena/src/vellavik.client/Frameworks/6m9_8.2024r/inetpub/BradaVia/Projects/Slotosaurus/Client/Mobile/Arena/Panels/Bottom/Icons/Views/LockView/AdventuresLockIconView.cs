/*
 * Binds the quest bottom-bar icon scene to named node fields and sets its look by posting event
 * strings to node state machines, using the same lock overrides as the daily challenges icon.
 * ShowLock differs in that it also hides the long icon sprite before switching the button to its
 * locked state. OnShowLockTooltip positions the tooltip through a parameterized state event and
 * sets its level text, and HideLockTooltip resets it to default. Every field is filled in
 * InitializeComponents and stays null before that.
 */
using Evtero;
using Evtero.Content;
using Evtero.Core;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using TextHelpers = Evtero.Ext.Utils.TextHelpers;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views.LockView
{
    using Game = Evtero.Game;
    /// <summary>
    /// The ids searched in InitializeComponents are looked up in the scene loaded from this
    /// resource path.
    /// </summary>
    [SceneResource("BottomBar/Icons/sceneSlotoQuestIcon.object")]
    public class AdventuresLockIconView : LockIconViewBase
    {
        /// <summary>
        /// These fields are assigned only in InitializeComponents.
        /// </summary>
        public ButtonNode _iconBtn;
        public ControlNode _newBannerIndication;
        public WidgetNode _slotoQuestTooltip;
        /// <summary>
        /// _defaultIcon and _longSQIcon are both sprites inside the button, and this class only
        /// ever touches _longSQIcon, in ShowLock.
        /// </summary>
        public SpriteNode _defaultIcon;
        public SpriteNode _longSQIcon;
        public ContainerNode _timerContainer;
        public BitmapTextNode _txtSlotoQuest;
        public MultilineBitmapTextNode _txtLevelSlotoQuest;
        public BitmapTextNode _txtTimer;
        public ContainerNode _texts;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;

        public AdventuresLockIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, Game game) : base(rootNode, contentManager, game)
        {
        }

        /// <summary>
        /// The base constructor reads Icon to subscribe to Clicked, so _iconBtn has to be assigned
        /// before that point in construction.
        /// </summary>
        public override ButtonNode Icon => _iconBtn;

        public override void ShowLock()
        {
            // The sprite is hidden through Visible directly rather than by a state event, and
            // nothing in this class makes it visible again.
            _longSQIcon.Visible = false;
            IconBtn_UpLock();
        }

        public override void HideLockTooltip()
        {
            SlotoQuestTooltip_Default();
        }

        /// <summary>
        /// The position state is sent as a parameterized event, and the level text is written to
        /// the multiline node inside the tooltip.
        /// </summary>
        public override void OnShowLockTooltip(string level, string state)
        {
            _slotoQuestTooltip.StateMachine.SendEvent(new ParamEvent<string>(state));
            _txtLevelSlotoQuest.TextBlockRenderer.Text = level;
        }

        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }
        
        public void IconBtn_UpLock()
        {
            _iconBtn.PostStateMachineEvent("upLock");
        }

        /// <summary>
        /// Posts "disabled", while the daily challenges view's matching method posts "disable".
        /// </summary>
        public void IconBtn_Disabled()
        {
            _iconBtn.PostStateMachineEvent("disabled");
        }

        public void NewBannerIndication_Default()
        {
            _newBannerIndication.PostStateMachineEvent("default");
        }

        public void NewBannerIndication_Show()
        {
            _newBannerIndication.PostStateMachineEvent("show");
        }

        public void SlotoQuestTooltip_Default()
        {
            _slotoQuestTooltip.PostStateMachineEvent("default");
        }

        public void SlotoQuestTooltip_Left()
        {
            _slotoQuestTooltip.PostStateMachineEvent("left");
        }

        public void SlotoQuestTooltip_Central()
        {
            _slotoQuestTooltip.PostStateMachineEvent("central");
        }

        public void SlotoQuestTooltip_Right()
        {
            _slotoQuestTooltip.PostStateMachineEvent("right");
        }

        /// <summary>
        /// Unlike the daily challenges view, NewBannerIndication is searched from the scene root
        /// rather than from the button. Each child lookup follows the assignment of its parent: the
        /// button first, then the timer container, then texts.
        /// </summary>
        protected override void InitializeComponents()
        {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _newBannerIndication = _sceneObject.FindById<ControlNode>("NewBannerIndication");
            _slotoQuestTooltip = _sceneObject.FindById<WidgetNode>("SlotoQuestTooltip");
            _defaultIcon = _iconBtn.FindById<SpriteNode>("defaultIcon");
            _longSQIcon = _iconBtn.FindById<SpriteNode>("longSQIcon");
            _timerContainer = _iconBtn.FindById<ContainerNode>("timerContainer");
            _txtSlotoQuest = _iconBtn.FindById<BitmapTextNode>("txtSlotoQuest");
            _txtLevelSlotoQuest = _slotoQuestTooltip.FindById<MultilineBitmapTextNode>("txtLevelSlotoQuest");
            _txtTimer = _timerContainer.FindById<BitmapTextNode>("txtTimer");
            _texts = _timerContainer.FindById<ContainerNode>("texts");
            _plural_day_zero = _texts.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _texts.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _texts.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _texts.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _texts.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _texts.FindById<BitmapTextNode>("plural_day_other");
            base.InitializeComponents();
        }

        /// <summary>
        /// Each property returns the current visual text of one plural-category node on every
        /// access, for example "one" for a count of 1 in English.
        /// </summary>
        public string PluralDayZeroText => TextHelpers.GetVisualText(_plural_day_zero);
        public string PluralDayOneText => TextHelpers.GetVisualText(_plural_day_one);
        public string PluralDayTwoText => TextHelpers.GetVisualText(_plural_day_two);
        public string PluralDayFewText => TextHelpers.GetVisualText(_plural_day_few);
        public string PluralDayManyText => TextHelpers.GetVisualText(_plural_day_many);
        public string PluralDayOtherText => TextHelpers.GetVisualText(_plural_day_other);
    }
}
