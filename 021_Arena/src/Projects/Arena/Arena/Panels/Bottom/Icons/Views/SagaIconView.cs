/*
 * Drives the saga icon in the bottom bar. InitializeComponents binds the scene nodes by id, and
 * the constructor forwards button clicks through Clicked, leaves the button disabled until
 * ActivateIcon, and builds the plural-day resolver that UpdateTimer uses to format the remaining
 * time. A caller that customizes the icon first calls PrepareViewForCustomization, which fills the
 * two handler dictionaries exposed through CustomGraphicAssetsHandlers and
 * CustomTextsAssetsHandlers. The image handler puts a streamed image into the dynamic icon
 * container and switches the icon to its dynamic state. The text handler replaces the title. All
 * other visual changes are made by posting named events to node state machines.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.IO;
using ContentSystem.Scenes;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.View.Customization;
using SYDENOR.Common.Utils;
using BRITEVEX.CommonViews.Widgets;
using BRITEVEX.DynamicAssets.API;
using SM.Localization.API.PluralText;
using SM.Segmentation.API.Components;

#endregion

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views {

    [SceneResource("BottomBar/Icons/sceneSagaIcon.object", ScreenConstructor.DefaultConstructor)]
    public class SagaIconView : UIControlV3, IExpirableFeatureIcon, ICustomizableViewItem {
        #region Variables

        /// <summary>
        /// Built once in the constructor from this view's art and the template below. FormatTime
        /// passes it to TimeFormatter so that day counts in the timer get the matching plural form.
        /// </summary>
        private readonly IPluralTextResolver _pluralDayTextResolver;
        /// <summary>
        /// The {0} slot follows the same naming as the plural_day_zero through plural_day_other
        /// nodes bound in InitializeComponents.
        /// </summary>
        private const string PluralDayTemplate = "plural_day_{0}";

        /// <summary>
        /// Both dictionaries stay null until PrepareViewForCustomization runs, so the properties
        /// that expose them return null before that call.
        /// </summary>
        private Dictionary<string, Action<Stream>> _customGraphicAssetsHandlers;
        private Dictionary<string, Action<string>> _customTextsAssetsHandlers;

        #endregion

        #region Scene Elements

        public ButtonNode _iconBtn;
        public ContainerNode _sagaContainer;
        public ControlNode _sagaIcon;
        public ControlNode _timerContainer;
        public BitmapTextNode _sagaTxt;
        public ContainerNode _sagaIconDynamic;
        public ContainerNode _texts;
        public BitmapTextNode _txtTimer;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;

        #endregion

        #region FSM Events

        /// <summary>
        /// Starts with an empty delegate so Clicked() can be raised without a null check even when
        /// nobody has subscribed.
        /// </summary>
        public event Action Clicked = delegate { };

        #endregion

        /// <summary>
        /// _iconBtn is used right after base(...) returns, so this relies on InitializeComponents
        /// having assigned the scene nodes by then. The icon then starts disabled until
        /// ActivateIcon is called.
        /// </summary>
        public SagaIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, IPluralTextResolver textResolver)
            : base(rootNode, contentManager) {
            _iconBtn.Clicked += () => Clicked();
            DisableIcon();
            _pluralDayTextResolver = textResolver.InitFromArt(this, PluralDayTemplate);
        }

        /// <summary>
        /// Each call replaces both dictionaries with one-entry maps keyed by the given asset names.
        /// A null name makes the dictionary initializer throw ArgumentNullException.
        /// </summary>
        public void PrepareViewForCustomization(string imageAssetName, string titleAssetName) {
            _customTextsAssetsHandlers = new Dictionary<string, Action<string>> {
                { titleAssetName, text => _sagaTxt.ChangeText(text) }
            };
            _customGraphicAssetsHandlers = new Dictionary<string, Action<Stream>> {
                { imageAssetName, s => SetImageToContainer(s) }
            };
        }

        /// <summary>
        /// The image is added first, removing all existing components from _sagaIconDynamic, and
        /// only then is the icon switched to the dynamic state that shows it.
        /// </summary>
        private void SetImageToContainer(Stream imageStream) {
            imageStream.AddCustomImage(_sagaIconDynamic, ComponentRemoveMode.RemoveAll);
            SagaIcon_DynamicIconSaga();
        }

        /// <summary>
        /// Negative remaining time clears the label instead of formatting it. For example,
        /// TimeSpan.FromSeconds(-1) gives an empty string, while TimeSpan.Zero still goes through
        /// FormatTime.
        /// </summary>
        public void UpdateTimer(TimeSpan timeLeft) {
            string txt = timeLeft.Ticks >= 0 ? FormatTime(timeLeft) : string.Empty;
            _txtTimer.ChangeText(txt);
        }

        private string FormatTime(TimeSpan timeSpan) {
            return TimeFormatter.FormatTimeToEnd(timeSpan.Ticks, _pluralDayTextResolver);
        }

        /// <summary>
        /// Clears Disabled and also posts the up event to the button's state machine. This is the
        /// reverse of DisableIcon, which only sets the flag.
        /// </summary>
        public void ActivateIcon() {
            _iconBtn.Disabled = false;
            IconBtn_Up();
        }

        public void HideTimer() {
            TimerContainer_HideTimer();
        }

        private void DisableIcon() {
            _iconBtn.Disabled = true;
        }

        #region Events
        public void IconBtn_Up() {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void SagaIcon_SataticIconSaga() {
            _sagaIcon.PostStateMachineEvent("sataticIconSaga");
        }

        public void SagaIcon_DynamicIconSaga() {
            _sagaIcon.PostStateMachineEvent("dynamicIconSaga");
        }

        public void TimerContainer_ShowTimer() {
            _timerContainer.PostStateMachineEvent("showTimer");
        }

        public void TimerContainer_HideTimer() {
            _timerContainer.PostStateMachineEvent("hideTimer");
        }
    #endregion

    /// <summary>
    /// Each lookup below is scoped to a parent found earlier, so the order matters: _sagaContainer,
    /// _sagaIcon and _timerContainer must be found before their children are searched, and _texts
    /// before the six plural-day nodes.
    /// </summary>
    protected override void InitializeComponents() {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _sagaContainer = _iconBtn.FindById<ContainerNode>("sagaContainer");
            _sagaIcon = _iconBtn.FindById<ControlNode>("sagaIcon");
            _timerContainer = _iconBtn.FindById<ControlNode>("timerContainer");
            _sagaTxt = _sagaContainer.FindById<BitmapTextNode>("sagaTxt");
            _sagaIconDynamic = _sagaIcon.FindById<ContainerNode>("sagaIconDynamic");
            _texts = _timerContainer.FindById<ContainerNode>("texts");
            _txtTimer = _timerContainer.FindById<BitmapTextNode>("txtTimer");
            _plural_day_zero = _texts.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _texts.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _texts.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _texts.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _texts.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _texts.FindById<BitmapTextNode>("plural_day_other");

            base.InitializeComponents();
        }

        #region IFeatureView Members
        public Dictionary<string, Action<Stream>> CustomGraphicAssetsHandlers {
            get {
                return _customGraphicAssetsHandlers;
            }
        }

        public Dictionary<string, Action<string>> CustomTextsAssetsHandlers {
            get {
                return _customTextsAssetsHandlers;
            }
        }
        #endregion

        /// <summary>
        /// Each PluralDay*Text property returns the text currently shown by its plural-day node in
        /// the art; nothing is computed here.
        /// </summary>
        public string PluralDayZeroText {
            get {
                return _plural_day_zero.GetVisualText();
            }
        }

        public string PluralDayOneText {
            get {
                return _plural_day_one.GetVisualText();
            }
        }

        public string PluralDayTwoText {
            get {
                return _plural_day_two.GetVisualText();
            }
        }

        public string PluralDayFewText {
            get {
                return _plural_day_few.GetVisualText();
            }
        }

        public string PluralDayManyText {
            get {
                return _plural_day_many.GetVisualText();
            }
        }

        public string PluralDayOtherText {
            get {
                return _plural_day_other.GetVisualText();
            }
        }
    }
}
