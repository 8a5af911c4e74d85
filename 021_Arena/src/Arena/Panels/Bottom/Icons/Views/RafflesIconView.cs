/*
 * Scene-backed view of the raffles icon: a button with up and disabled states, an icon-type node
 * with default and see-result states, and a countdown text inside a timer container. The
 * controller drives it through these methods and listens to Clicked.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using ContentSystem.Scenes;
using Evtero.Events;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneRafflesIcon.object", ScreenConstructor.UIControlV3, SceneVersion.V3)]
    public class RafflesIconView : UIControlV3, IExpirableFeatureIcon
    {
        /// <summary>
        /// Starts with an empty handler so raising it never hits null.
        /// </summary>
        public event Action Clicked = () => { };

        public RafflesIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // Forwards button clicks through Clicked, then starts disabled until ActivateIcon
            // runs; _iconBtn must already be set by InitializeComponents in the base constructor.
            _iconBtn.Clicked += () => { Clicked(); };
            DisableIcon();
        }

        private static string FormatTime(TimeSpan timeSpan)
        {
            // Passes the day and days texts and an hh:mm:ss pattern with escaped colons.
            return TimeFormatter.FormatTimeToEnd(timeSpan.Ticks, BRITEVEX.TextResources.AppResources.Adventures_Lobby_Icon_Timer_Days,
                BRITEVEX.TextResources.AppResources.Adventures_Lobby_Icon_Timer_Day, "hh\\:mm\\:ss");
        }

        public void UpdateTimer(TimeSpan timeLeft)
        {
            // Negative remainders are clamped: a time 3 s past the draw shows as zero.
            _timerTxt.TextRenderer.Text = FormatTime(timeLeft.Ticks < 0 ? TimeSpan.Zero : timeLeft);
        }

        public void ActivateIcon()
        {
            // Clears the Disabled flag before sending the up state; DisableIcon does the reverse
            // in the same order.
            _iconBtn.Disabled = false;
            IconBtn_Up();
        }

        public void DisableIcon()
        {
            _iconBtn.Disabled = true;
            IconBtn_Disable();
        }

        // StateMachine setters

        public void IconBtn_Up()
        {
            _iconBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void IconBtn_Disable()
        {
            _iconBtn.StateMachine.SendEvent(new ParamEvent<string>("disable"));
        }

        public void IconType_Default()
            => _iconType.StateMachine.SendEvent(new ParamEvent<string>("default"));

        public void IconType_SeeResult()
            => _iconType.StateMachine.SendEvent(new ParamEvent<string>("seeResult"));

        public void TimerContainer_ShowTimer()
            => _timerContainer.StateMachine.SendEvent(new ParamEvent<string>("showTimer"));

        public void TimerContainer_HideTimer()
            => _timerContainer.StateMachine.SendEvent(new ParamEvent<string>("hideTimer"));

        // Scene Resources

        public ButtonNode _iconBtn;
        public ControlNode _iconType;
        public ControlNode _timerContainer;
        public BitmapTextNode _timerTxt;
        protected override void InitializeComponents()
        {
            // TimerTxt sits in timerContainer, which sits in IconBtn, so the lookups must keep
            // this order.
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _iconType = _iconBtn.FindById<ControlNode>("IconType");
            _timerContainer = _iconBtn.FindById<ControlNode>("timerContainer");
            _timerTxt = _timerContainer.FindById<BitmapTextNode>("TimerTxt");
            base.InitializeComponents();
        }
    }
}
