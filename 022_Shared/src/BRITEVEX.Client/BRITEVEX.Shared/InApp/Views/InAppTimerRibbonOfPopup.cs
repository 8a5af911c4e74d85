/*
 * A scene-backed ribbon that shows a countdown and caption on a coloured frame, used instead of
 * the bottom-strip timer. InitializeComponents finds the TimerRibbon node and its children, which
 * the setters write to. The constructor posts ShowTimerRibbon and builds a plural resolver from
 * the plural_day_{0} template, whose ids match the plural_day_ nodes under setTxtRibbon.
 * Visibility changes go through events on the TimerRibbon state machine.
 */
using System;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets.Layout.Controls;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SM.Localization.API.PluralText;

namespace BRITEVEX.Shared.InApp.Views
{
    [SceneResource("Popups/LobbyPopups/sceneInAppTimerRibbon.object", ScreenConstructor.SharedCM)]
    public class InAppTimerRibbonOfPopup : UIControlV3
    {
        private const string PluralDayTemplate = "plural_day_{0}";
        private readonly IPluralTextResolver _textResolver;

        public InAppTimerRibbonOfPopup(
            ContainerNode rootSceneObject,
            IHierarchicContentManager contentManager,
            IPluralTextResolver textResolver)
            : base(rootSceneObject, contentManager)
        {
            // The ribbon is put in its shown state when built; InAppPopupBase later hides it when
            // no timer applies.
            TimerRibbon_ShowTimerRibbon();
            _textResolver = textResolver.InitFromArt(this, PluralDayTemplate);
        }

        public ControlNode _timerRibbon;
        public SpriteNode _colorFrame;
        public BitmapTextNode _txtTimerRibbon;
        public BitmapTextNode _txtRibbon;
        public ContainerNode _setTxtRibbon;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;

        public void SetTimerDescription(string value)
        {
            _txtRibbon.TextLineRenderer.Text = value;
        }

        public void SetTimerColor(Color value)
        {
            // Only the ColorFrame sprite's transform gets the colour, which comes from the
            // message's RibbonColor.
            _colorFrame.TransformModel.Color = value;
        }

        public void UpdateTimer(TimeSpan seconds)
        {
            // Uses the same formatter call as the bottom strip, so both give the same text for the
            // same span, negative spans included.
            _txtTimerRibbon.TextLineRenderer.Text =
                TimeFormatter.FormatTimeToEndExtendedHoursTextResolver(seconds.Ticks, 48, _textResolver);
        }

        public void TimerRibbon_Hide()
        {
            _timerRibbon.PostStateMachineEvent("hide");
        }

        public void TimerRibbon_ShowTimerRibbon()
        {
            _timerRibbon.PostStateMachineEvent("ShowTimerRibbon");
        }

        protected override void InitializeComponents()
        {
            // Every lookup after the first is scoped to TimerRibbon or setTxtRibbon, so these ids
            // only need to be unique within those nodes.
            _timerRibbon = _sceneObject.FindById<ControlNode>("TimerRibbon");
            _colorFrame = _timerRibbon.FindById<SpriteNode>("ColorFrame");
            _txtTimerRibbon = _timerRibbon.FindById<BitmapTextNode>("txtTimerRibbon");
            _txtRibbon = _timerRibbon.FindById<BitmapTextNode>("txtRibbon");
            _setTxtRibbon = _timerRibbon.FindById<ContainerNode>("setTxtRibbon");
            _plural_day_zero = _setTxtRibbon.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _setTxtRibbon.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _setTxtRibbon.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _setTxtRibbon.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _setTxtRibbon.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _setTxtRibbon.FindById<BitmapTextNode>("plural_day_other");
            base.InitializeComponents();
        }
    }
}
