/*
 * Counts up a coin total and a gift count side by side, enables Collect when the count finishes,
 * and then flies a coin effect from the coin text before closing. Two Animators owned by the popup
 * drive the count and are disposed with it. Control runs With → SetValues → gift animation done
 * callback → OnCollect → fly "anim" state finished → DoClose. The back button is ignored, so the
 * Collect button is the only way to close the popup from this code.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Mutators;
using Evtero.Audio;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Hardware;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Mocks.Interfaces;
using SYDENOR.Common.UI;
using SYDENOR.Common.Mocks;
using EventStreaming;
using EventStreaming.Events.Client;
using Evtero.States;
using Evtero.Transforms;
using BRITEVEX.Shared.Common.Views;

namespace BRITEVEX.Shared.Gifts.View
{
    [SceneResource("Popups/CollectAll/scene@.object")]
    public class CollectAllPopup : Popup<Unit>
    {
        /// <summary>
        /// Separate animators let coins and gifts interpolate on their own, and Dispose releases
        /// both.
        /// </summary>
        private readonly Animator _coinsAnimator;
        private readonly Animator _giftsAnimator;

        protected SceneObject _collectButtonSound;
        protected SceneObject _progressEndSound;
        protected SceneObject _halfCoinWidth;
        protected SceneObject _fly;
        protected TextSceneObject _coinsCount;
        protected TextSceneObject _giftsCount;
        protected ProgressBar _progressBar;
        protected Button _collectBtn;
        protected SceneObject _coinAnim;
        protected SceneObject _part;
        protected TextSceneObject _btnName;


        public CollectAllPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _coinsAnimator = new Animator(rootSceneObject.Game);
            _giftsAnimator = new Animator(rootSceneObject.Game);

            // Collect stays disabled and untouchable until the gift animation's done callback, so
            // the player cannot collect before the count ends.
            CollectBtn_Disabled();
            _collectBtn.IsTouchable = false;
            _collectBtn.Clicked += OnCollect;
        }

        /// <summary>
        /// Left empty so the hardware back button does nothing while rewards are counting.
        /// </summary>
        protected override void OnBackButton() { }

        /// <summary>
        /// Sets the bar range to 0..count before animating. For example, With(3, 1500) gives a
        /// range of 0..3, and SetValues then drives the value up from 0.
        /// </summary>
        public CollectAllPopup With(int count, double award)
        {
            _progressBar.Numeric.Min = 0;
            _progressBar.Numeric.Max = count;
            _progressBar.Numeric.Value = count;

            SetValues(count, award);
            return this;
        }

        private void SetValues(int count, double award)
        {
            // The suffix is plural only for more than one gift: count 1 gives "/1 Gift", 3 gives
            // "/3 Gifts", and 0 gives "/0 Gift".
            var giftsPattern = "/" + count + " Gift" + (count > 1 ? "s" : "");

            // Both animations use the same 5000 duration, so the coin text reaches "$" plus the
            // comma-separated award at the same moment the gift count finishes.
            _coinsAnimator.LinearInterpolation(5000, 0.0, award, v => { _coinsCount.Text = "$" + v.ToCommaSeparatedString(); }, MathHelper.LinearInterpolation);
            // The text truncates to a whole number while the bar gets the fractional value, so the
            // bar moves smoothly. For example, v = 2.7 shows "2/3 Gifts". The null easing is cast
            // to pick the overload that takes a done callback.
            _giftsAnimator.LinearInterpolationWithDone(5000, 0, count, v =>
            {
                _giftsCount.Text = ((int) v) + giftsPattern;
                _progressBar.Numeric.Value = v;
            }, (System.Func<float, float>) null, () =>
            {
                // Only the gift animation has a done callback, so enabling Collect and playing the
                // end sound depend on it alone.
                CollectBtn_Up();
                _collectBtn.IsTouchable = true;

                _progressEndSound.GetFirstChild<SoundEffectSceneObject>().Play();
            });
        }


        private void OnCollect()
        {
            // The button is disabled at once so repeated clicks during the fly animation do not
            // start it again.
            CollectBtn_Disabled();
            _collectBtn.IsTouchable = false;

            var txtWidth = _coinsCount.TextLineRenderer.TextBounds.Width;
            // The text is centered in its box, so box X plus half the spare width gives the text's
            // left edge, and HalfCoinWidth shifts further right. For example, X 100, width 200,
            // text 120 and half-coin 20 give 100 + 40 + 20 = 160. Y is the box's vertical middle.
            var x = _coinsCount.Model.Position.X + (_coinsCount.Model.Size.Width - txtWidth) / 2f + _halfCoinWidth.Model.Size.Width;
            var y = _coinsCount.Model.Position.Y + _coinsCount.Model.Size.Height / 2f;
            _fly.Model.Position = new Vector2D(x, y);
            Fly_Anim();
            // Closing is tied to the end of the "anim" state's enter action, so the popup closes
            // only after the fly animation finishes.
            _fly.StateMachine.FindStateById(FastString.Make("anim")).EnterAction.Done += () => DoClose(Unit.Nothing);
            _collectButtonSound.GetFirstChild<SoundEffectSceneObject>().Play();
        }

        protected override void Dispose(bool disposing)
        {
            // Animators are released only on explicit disposal, and the base popup is disposed
            // after them.
            if (disposing)
            {
                _coinsAnimator.Dispose();
                _giftsAnimator.Dispose();
            }
            base.Dispose(disposing);
        }

        public void Fly_Default()
        {
            _fly.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
        }

        public void Fly_Anim()
        {
            _fly.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("anim")));
        }

        public void Part_ShowPaticle()
        {
            _part.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowPaticle")));
        }

        public void Part_HidePaticle()
        {
            _part.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HidePaticle")));
        }

        public void CollectBtn_Disabled()
        {
            _collectBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("disabled")));
        }

        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
        }

        public void CollectBtn_Show()
        {
            _collectBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("show")));
        }

        public void CoinAnim_Default()
        {
            _coinAnim.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
        }

        public void CoinAnim_Finish()
        {
            _coinAnim.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("finish")));
        }

        public void CoinAnim_Loop()
        {
            _coinAnim.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("loop")));
        }

        protected override void InitializeComponents()
        {
            _collectButtonSound = _sceneObject.FindById<SceneObject>(FastString.Make("CollectButtonSound"));
            _progressEndSound = _sceneObject.FindById<SceneObject>(FastString.Make("ProgressEndSound"));
            _halfCoinWidth = _sceneObject.FindById<SceneObject>(FastString.Make("HalfCoinWidth"));
            _fly = _sceneObject.FindById<SceneObject>(FastString.Make("Fly"));
            _coinsCount = _sceneObject.FindById<TextSceneObject>(FastString.Make("CoinsCount"));
            _giftsCount = _sceneObject.FindById<TextSceneObject>(FastString.Make("GiftsCount"));
            _progressBar = _sceneObject.FindById<ProgressBar>(FastString.Make("ProgressBar"));
            _collectBtn = _sceneObject.FindById<Button>(FastString.Make("CollectBtn"));
            _coinAnim = _sceneObject.FindById<SceneObject>(FastString.Make("CoinAnim"));
            // Part is looked up inside the progress bar and BtnName inside the Collect button, and
            // the base call runs after all fields are set.
            _part = _progressBar.FindById<SceneObject>(FastString.Make("Part"));
            _btnName = _collectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
