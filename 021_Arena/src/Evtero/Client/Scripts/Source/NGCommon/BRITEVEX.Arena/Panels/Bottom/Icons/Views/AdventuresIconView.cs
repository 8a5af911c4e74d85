/*
 * Bottom-bar icon view for the adventures feature, built from a scene resource whose nodes
 * InitializeComponents looks up by id. The icon starts disabled with its timer hidden, and
 * ActivateIcon enables it and shows the countdown. UpdateTimer then rewrites the countdown, using
 * day words taken from the six plural_day text nodes through the resolver set up in the
 * constructor. SetButtonState swaps to the long-quest sprite when the adventure name matches. The
 * remaining methods post named state-machine events to the button, new-badge and tooltip nodes.
 */
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SM.Localization.API.PluralText;
using BRITEVEX.Tutorial.Api;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using System;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneSlotoQuestIcon.object")]
    public class AdventuresIconView : UIControlV3, IExpirableFeatureIcon, INewBadge
    {
        #region Templates

        /// <summary>
        /// Matched as a substring of the adventure name in SetButtonState. string.Contains compares
        /// ordinally, so a different casing does not match.
        /// </summary>
        private const string LongSlotoQuestTemplate = "Long SQ";

        #endregion

        /// <summary>
        /// Built from this view's plural_day text nodes. Only UpdateTimer uses it, to word the
        /// remaining days.
        /// </summary>
        private readonly IPluralTextResolver _pluralDayTextResolver;

        private const string PluralDayTemplate = "plural_day_{0}";

        public ButtonNode _iconBtn;
        public ControlNode _newBannerIndication;
        public WidgetNode _slotoQuestTooltip;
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

        /// <summary>
        /// Starts with an empty handler, so Invoke never meets a null delegate even with no
        /// subscribers.
        /// </summary>
        public event Action AdventuresIconClicked = () => { };

        public AbstractNode IconNode => this;

        public AdventuresIconView(
             ContainerNode rootNode,
             IHierarchicContentManager contentManager,
             IPluralTextResolver textResolver) : base(rootNode, contentManager)
        {
            // Needs _iconBtn to be found already, so the lookup in InitializeComponents has to
            // happen before this line. Each button click is forwarded as AdventuresIconClicked.
            _iconBtn.Clicked += () =>
            {
                AdventuresIconClicked.Invoke();              
            };

            // Every new icon begins disabled, with the timer and the long-quest sprite hidden,
            // until ActivateIcon is called.
            DisableIcon();

            // Passes this view and the plural_day_{0} template. The PluralDay*Text properties
            // below expose the matching nodes.
            _pluralDayTextResolver = textResolver.InitFromArt(this, PluralDayTemplate);
        }

        public void SetButtonState(string adventureName)
        {
            // This is a one-way switch. A name without the template leaves both sprites as they
            // are, and nothing in this class shows the default icon again.
            if (adventureName.Contains(LongSlotoQuestTemplate))
                ShowLongQuestIcon();
        }

        private void ShowLongQuestIcon()
        {
            _defaultIcon.Visible = false;
            _longSQIcon.Visible = true;
        }

        public void UpdateTimer(TimeSpan timeLeft)
        {
            // Negative time is ignored and the previous text stays. Zero is still formatted, so
            // TimeSpan.FromMinutes(-1) returns here while TimeSpan.Zero does not.
            if (timeLeft.Ticks < 0)
            {
                return;
            }
            _txtTimer.TextLineRenderer.Text = TimeFormatter.FormatTimeToEnd(timeLeft.Ticks, _pluralDayTextResolver);
        }

        public void ActivateIcon()
        {
            IconBtn_Up();
            // Posts 'up' before enabling the button, then shows the timer container so
            // UpdateTimer's text is visible.
            _iconBtn.Disabled = false;
            _timerContainer.Visible = true;
        }

        private void DisableIcon()
        {
            IconBtn_Disabled();
            _iconBtn.Disabled = true;
            _timerContainer.Visible = false;
            _longSQIcon.Visible = false;
        }

        public void ShowNewBadge()
        {
            NewBannerIndication_Show();
        }

        public void HideNewBadge()
        {
            NewBannerIndication_Default();
        }

        protected override void InitializeComponents()
        {
            // Later lookups search inside nodes found on earlier lines: the button, tooltip, timer
            // container and texts container. The order of these lines therefore matters.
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
        /// Each of these six properties returns the visible text of one plural-form node under
        /// texts.
        /// </summary>
        public string PluralDayZeroText => TextHelpers.GetVisualText(_plural_day_zero);

        public string PluralDayOneText => TextHelpers.GetVisualText(_plural_day_one);

        public string PluralDayTwoText => TextHelpers.GetVisualText(_plural_day_two);

        public string PluralDayFewText => TextHelpers.GetVisualText(_plural_day_few);

        public string PluralDayManyText => TextHelpers.GetVisualText(_plural_day_many);

        public string PluralDayOtherText => TextHelpers.GetVisualText(_plural_day_other);

        #region StateMachine Posters

        /// <summary>
        /// Each poster sends one fixed event name to a node's state machine.
        /// </summary>
        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtn_UpLock()
        {
            _iconBtn.PostStateMachineEvent("upLock");
        }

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

        #endregion
    }
}
