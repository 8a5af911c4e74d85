/*
 * A popup base that dims the whole screen with a translucent black layer, swallows touches while
 * enabled, and can run a timed coin-award sequence before closing. The sequence runs through
 * caller-supplied Action fields. It fades the dim layer, starts the money animation and sound,
 * waits, updates the balance, waits for the rest of the common duration, then calls
 * CloseWithResult. The back button starts the same sequence unless one has already begun.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Graphics;
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Common.Views
{
    public class BalanceIndicationPopupBase<T> : Popup<T>
    {
        private bool _disableBackButton;
        private float _fade = 0.8f;
        private bool _enabled = true;
        private RectangleF _rectangle;
        public bool ShowGetCoinsIndication;

        public BalanceIndicationPopupBase(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            var coordinateSystem = Game.GraphicsDevice.CoordinateSystem;
            // Setting Rectangle through the property also sets TouchableArea, so the full-screen
            // rectangle makes touches anywhere land on this popup.
            Rectangle = new RectangleF(coordinateSystem.Left, coordinateSystem.Top, coordinateSystem.Width, coordinateSystem.Height);

            TouchEvent += OnTouchEvent;
            Enabled = true;
            StartBalanceUpdateTime = 1600;
            FadeOutDuration = 1500;
            AnimCommonDuration = 3200;
            BalanceAnimDuration = 1300;
        }

        public float Fade
        {
            get { return _fade; }
            set { _fade = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                // Disabling also clears IsTouchable and stops DrawSelf from drawing the dim layer.
                IsTouchable = value;
            }
        }

        private void OnTouchEvent(SceneObject sceneObject, AbstractTouchEvent e)
        {
            if (Enabled)
                e.Accept();
        }

        public RectangleF Rectangle
        {
            get { return _rectangle; }
            set
            {
                _rectangle = value;
                TouchableArea = new Rectangle((int)value.X, (int)value.Y, (int)value.Width, (int)value.Height);
            }
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            if (Enabled)
            {
                var states = manager.PeekStates();
                states.BlendState = RenderSupport.BlendStatesManager.AlphaBlend;
                states.Effect = null;

                manager.PushStates(states);
                // The alpha byte is 255 * _fade truncated, so the default fade of 0.8 gives 204.
                manager.Draw(null, Rectangle, Evtero.Rectangle.Empty, new Color((byte)0, (byte)0, (byte)0, (byte)(255 * _fade)));
                manager.PopStates();

                return true;
            }

            return false;
        }

        public async Task RunGetCoinsFlow()
        {
            // Without the indication flag or a fade action, the balance updates and the popup
            // closes at once, and the reentry guard below is never reached.
            if (!ShowGetCoinsIndication || FadeOutAction == null)
            {
                UpdateBalance();
                CloseWithResult();
                return;
            }

            // A second call during a running sequence returns without closing, leaving the first
            // call to finish it.
            if (AnimationRuning)
                return;

            AnimationRuning = _disableBackButton = true;
                
            DisableButtons?.Invoke();

            FadeOutAction();

            if (FadeOutDuration != 0)
            {
                var animator = new Animator(FramePulse);
                // Fade goes from 0.8 to 0 over FadeOutDuration, thinning the dim layer while the
                // money animation plays.
                animator.LinearInterpolation(FadeOutDuration, 0.8f, 0f, (f) => Fade = f);
                new DisposableSource(() => animator.Dispose());
            }

            MoneyAnim?.Invoke();
            PlayCoinsSound?.Invoke();

            await GameTimer.Wait(StartBalanceUpdateTime);

            UpdateBalance();
            
            // The close happens AnimCommonDuration after the first wait starts; with the defaults,
            // 1600 plus 1600 gives 3200.
            await GameTimer.Wait(AnimCommonDuration - StartBalanceUpdateTime);

            CloseWithResult();
        }

        public void UpdateBalance()
        {
            RunUpdateBalance?.Invoke();
        }

        public Action FadeOutAction;
        public Action MoneyAnim;
        public Action PlayCoinsSound;

        public Action DisableButtons;
        public Action CloseWithResult;
        public Action RunUpdateBalance;
        public bool AnimationRuning;

        public int FadeOutDuration;
        public int StartBalanceUpdateTime;
        public int AnimCommonDuration;
        public int BalanceAnimDuration;

        protected override async void OnBackButton()
        {
            if (_disableBackButton)
                return;

            // The base back-button handling runs only after the whole sequence has completed.
            await RunGetCoinsFlow();

            base.OnBackButton();
        }
    }
}
