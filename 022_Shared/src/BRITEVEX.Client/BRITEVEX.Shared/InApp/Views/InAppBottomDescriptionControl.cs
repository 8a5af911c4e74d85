/*
 * Shows a popup's bottom strip: a fine-print text block and a countdown timer with its caption.
 * InitializeComponents finds the named nodes in the loaded scene. The setters and show/hide
 * helpers write to those nodes, so they only work once it has run. The countdown text goes through
 * a plural resolver built in the constructor from the plural_day_{0} template, whose ids match the
 * plural_day_ nodes under setTxt. Showing and hiding post state-machine events to the Timer and
 * TxtInfo nodes rather than setting visibility.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets.Layout.Controls;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SM.Localization.API.PluralText;
using System;

namespace BRITEVEX.Shared.InApp.Views
{
    [SceneResource("Popups/LobbyPopups/sceneInAppTimer.object", ScreenConstructor.SharedCM)]
    public class InAppBottomDescriptionControl : UIControlV3
    {
        private readonly IPluralTextResolver _textResolver;
        private const string PluralDayTemplate = "plural_day_{0}";

        public InAppBottomDescriptionControl(
            ContainerNode rootSceneObject,
            IHierarchicContentManager contentManager,
            IPluralTextResolver textResolver)
            : base(rootSceneObject, contentManager)
        {
            // The resolver returned by InitFromArt is the one kept, not the injected one; the {0}
            // in the template lines up with the zero, one, two, few, many and other suffixes of
            // the nodes fetched below.
            _textResolver = textResolver.InitFromArt(this, PluralDayTemplate);
        }

        public ControlNode Content => _content;
        public ControlNode _content;
        public ControlNode _timer;
        public ControlNode _txtInfo;
        public BitmapTextNode _txtTimer;
        public ContainerNode _setTxt;
        public BitmapTextNode _timerTxt;
        public BitmapTextNode _txtInfoTxt;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;

        public void SetFinePrint(string value)
        {
            _txtInfoTxt.TextLineRenderer.Text = value;
        }

        public void SetTimerDescription(string value)
        {
            _timerTxt.TextLineRenderer.Text = value;
        }

        public void UpdateTimer(TimeSpan seconds)
        {
            // The whole span is handed over as ticks, so 90 minutes arrives as 54,000,000,000
            // ticks, and a span already past expiry is passed on negative.
            _txtTimer.TextLineRenderer.Text = TimeFormatter.FormatTimeToEndExtendedHoursTextResolver(seconds.Ticks, 48, _textResolver);
        }

        public void Timer_Hide()
        {
            // These event strings must match the state names in the scene's state machine; "hide"
            // is lower-case while the show events are not.
            _timer.PostStateMachineEvent("hide");
        }

        public void Timer_ShowTimer()
        {
            _timer.PostStateMachineEvent("ShowTimer");
        }

        public void TxtInfo_Hide()
        {
            _txtInfo.PostStateMachineEvent("hide");
        }

        public void TxtInfo_ShowText()
        {
            _txtInfo.PostStateMachineEvent("ShowText");
        }

        protected override void InitializeComponents()
        {
            // Lookups run top-down: Content first, then Timer and TxtInfo inside it, then their
            // children. Both text nodes have the id "Txt" and are told apart only by the parent
            // they are searched in.
            _content = _sceneObject.FindById<ControlNode>("Content");
            _timer = _content.FindById<ControlNode>("Timer");
            _txtInfo = _content.FindById<ControlNode>("TxtInfo");
            _txtTimer = _timer.FindById<BitmapTextNode>("txtTimer");
            _setTxt = _timer.FindById<ContainerNode>("setTxt");
            _timerTxt = _timer.FindById<BitmapTextNode>("Txt");
            _txtInfoTxt = _txtInfo.FindById<BitmapTextNode>("Txt");
            _plural_day_zero = _setTxt.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _setTxt.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _setTxt.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _setTxt.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _setTxt.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _setTxt.FindById<BitmapTextNode>("plural_day_other");

            base.InitializeComponents();
        }
    }
}
