/*
 * Drives a bottom-bar icon scene. It binds named scene nodes to fields and relays the icon
 * button's clicks through its own Clicked event. It switches the button and the timer container by
 * posting named state machine events. The icon starts disabled and is re-enabled through
 * ActivateIcon, while SetTimer writes a countdown whose day wording comes from a plural text
 * resolver set up from this view.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SM.Localization.API.PluralText;
using System;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views {
    [SceneResource("BottomBar/Icons/sceneHiddenObjectIcon.object")]
    public class HiddenObjectIconView : UIControlV3 {
        /// <summary>
        /// Set once in the constructor from InitFromArt and passed to the time formatter on every
        /// SetTimer call.
        /// </summary>
        readonly IPluralTextResolver _pluralDayTextResolver;

        /// <summary>
        /// Name pattern with a placeholder; it matches the ids of the plural_day_ text nodes looked
        /// up in InitializeComponents.
        /// </summary>
        const string PluralDayTemplate = "plural_day_{0}";

        #region Components

        public ButtonNode _iconBtn;
        public BitmapTextNode _txtPrivateEye;
        public ControlNode _timerContainer;
        public BitmapTextNode _txtTimer;

        public ContainerNode _texts;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;

        #endregion

        #region Events

        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check even when nothing
        /// has subscribed.
        /// </summary>
        public event Action Clicked = () => { };

        #endregion

        #region Ctor

        /// <summary>
        /// Subscribing here relies on _iconBtn having been assigned by InitializeComponents before
        /// this body runs; the view then starts in the disabled state.
        /// </summary>
        public HiddenObjectIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, IPluralTextResolver textResolver)
            : base(rootNode, contentManager) {
            _iconBtn.Clicked += delegate {
                Clicked();
            };

            DisableIcon();
            _pluralDayTextResolver = textResolver.InitFromArt(this, PluralDayTemplate);
        }

        #endregion

        public void ActivateIcon() {
            _iconBtn.Disabled = false;
            IconBtn_Up();
        }

        public void DisableIcon() {
            _iconBtn.Disabled = true;
            IconBtn_Disable();
        }

        public void SetTimer(TimeSpan timeLeft) {
            // Negative spans are ignored and the previous text stays on screen; a zero span still
            // passes through and is formatted.
            if (timeLeft.Ticks < 0)
                return;

            _txtTimer.TextRenderer.Text = TimeFormatter.FormatTimeToEnd(timeLeft.Ticks, _pluralDayTextResolver);
        }

        public void IconBtn_Up() {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtn_Disable() {
            _iconBtn.PostStateMachineEvent("disable");
        }

        public void TimerContainer_ShowTimer() {
            _timerContainer.PostStateMachineEvent("showTimer");
        }

        public void TimerContainer_HideTimer() {
            _timerContainer.PostStateMachineEvent("hideTimer");
        }

        /// <summary>
        /// Lookups are nested, so each parent field must be assigned before its children are
        /// searched under it, for example _timerContainer before _txtTimer and _texts.
        /// </summary>
        protected override void InitializeComponents() {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _txtPrivateEye = _iconBtn.FindById<BitmapTextNode>("txtPrivateEye");
            _timerContainer = _iconBtn.FindById<ControlNode>("timerContainer");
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
        /// Each of these getters returns the text currently shown by one plural category node.
        /// </summary>
        public string PluralDayZeroText => _plural_day_zero.GetVisualText();

        public string PluralDayOneText => _plural_day_one.GetVisualText();

        public string PluralDayTwoText => _plural_day_two.GetVisualText();

        public string PluralDayFewText => _plural_day_few.GetVisualText();

        public string PluralDayManyText => _plural_day_many.GetVisualText();

        public string PluralDayOtherText => _plural_day_other.GetVisualText();
    }
}
