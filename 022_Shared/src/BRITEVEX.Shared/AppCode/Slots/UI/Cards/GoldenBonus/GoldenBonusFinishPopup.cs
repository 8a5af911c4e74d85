/*
 * Shows the golden bonus finish popup, whose one button raises StartGoldenSpinClicked and then
 * closes the popup with Unit.Nothing. The nodes are found in InitializeComponents, and the
 * remaining methods post named events to their state machines.
 */
using System;
using System.Runtime.CompilerServices;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Content;
using Evtero.Ext;

namespace BRITEVEX.Shared.Slots.UI.Cards.GoldenBonus
{
    [SceneResource(@"SlotoCards/Popups/GoldenBonus/sceneGoldenBonusFinishPopup.object", ScreenConstructor.SharedCM)]
    public class GoldenBonusFinishPopup : PopupV3<Unit>
    {
        public ControlNode _popup;
        public ButtonNode _awesomeBtn;

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event Action StartGoldenSpinClicked = () => { };

        public GoldenBonusFinishPopup(ContainerNode node, IHierarchicContentManager contentManager, WebImageLoader webImageLoader)
            : base(node, contentManager)
        {
            _awesomeBtn.Clicked += () => OnStartGoldenSpinClick();
            HandleCloseButton(_awesomeBtn);
        }

        /// <summary>
        /// Listeners run before DoClose is called, so they see the popup still open.
        /// </summary>
        private void OnStartGoldenSpinClick()
        {
            StartGoldenSpinClicked();
            DoClose(Unit.Nothing);
        }

        public void Popup_ShowFadeIn()
        { _popup.PostStateMachineEvent("showFadeIn"); }

        public void Popup_ShowFadeOut()
        { _popup.PostStateMachineEvent("showFadeOut"); }

        public void AwesomeBtn_NoSoundHover()
        { _awesomeBtn.PostStateMachineEvent("noSoundHover"); }

        public void AwesomeBtn_YesSoundHover()
        { _awesomeBtn.PostStateMachineEvent("yesSoundHover"); }

        public void AwesomeBtn_Intro()
        { _awesomeBtn.PostStateMachineEvent("intro"); }

        public void AwesomeBtn_Up()
        { _awesomeBtn.PostStateMachineEvent("up"); }

        /// <summary>
        /// Finds the popup node first because the button is looked up inside it; the base call
        /// follows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeComponents()
        {
            _popup =  _sceneObject.FindById<ControlNode>("popup");
            _awesomeBtn =  _popup.FindById<ButtonNode>("awesomeBtn");

            base.InitializeComponents();
        }
    }
}
