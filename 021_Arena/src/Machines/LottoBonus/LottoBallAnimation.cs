/*
 * Controls a ball scene loaded from a scene resource by posting named events to the state machines
 * of three child objects. InitializeComponents finds TextAnimation under the root, then TextColors
 * and BallBase under TextAnimation. Each Show method posts one fixed event string, and what that
 * event does depends on the state machines defined in the scene.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;

using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
	[SceneResource("LottoBonus/sceneBallAnim.object")]
	public class LottoBallAnimation : UIControl
    {
        /// <summary>
        /// Set by InitializeComponents. Every Show method dereferences one of these fields, so it
        /// must have run first.
        /// </summary>
        protected SceneObject _textAnimation;
        protected SceneObject _textColors;
        protected SceneObject _ballBase;

        public LottoBallAnimation(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }

        public void TextAnimation_ShowDynamic()
        {
            // LottoBallAnimator posts this same event string directly to a ball's TextAnimation
            // objects.
            _textAnimation.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowDynamic"));
        }

        public void TextAnimation_ShowStatic()
        {
            _textAnimation.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowStatic"));
        }

        /// <summary>
        /// The TextColors group and the BallBase group use the same eight color event names, each
        /// posted to its own object, so text and base are colored independently.
        /// </summary>
        public void TextColors_ShowGreen()
        {
            _textColors.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowGreen"));
        }

        public void TextColors_ShowPink()
        {
            _textColors.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPink"));
        }

        public void TextColors_ShowBlueViolet()
        {
            _textColors.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowBlueViolet"));
        }

        public void TextColors_ShowGold()
        {
            _textColors.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowGold"));
        }

        public void TextColors_ShowPurple()
        {
            _textColors.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPurple"));
        }

        public void TextColors_ShowPaleGreen()
        {
            _textColors.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPaleGreen"));
        }

        public void TextColors_ShowWhite()
        {
            _textColors.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowWhite"));
        }

        public void TextColors_ShowBlue()
        {
            _textColors.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowBlue"));
        }

        public void BallBase_ShowGreen()
        {
            _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowGreen"));
        }

        public void BallBase_ShowPink()
        {
            _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPink"));
        }

        public void BallBase_ShowBlueViolet()
        {
            _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowBlueViolet"));
        }

        public void BallBase_ShowGold()
        {
            _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowGold"));
        }

        public void BallBase_ShowPurple()
        {
            _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPurple"));
        }

        public void BallBase_ShowPaleGreen()
        {
            _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPaleGreen"));
        }

        public void BallBase_ShowWhite()
        {
            _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowWhite"));
        }

        public void BallBase_ShowBlue()
        {
            _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowBlue"));
        }

        /// <summary>
        /// TextAnimation is looked up first because TextColors and BallBase are searched only
        /// inside it, not from the root.
        /// </summary>
        protected override void InitializeComponents()
        {
            _textAnimation = _sceneObject.FindById<SceneObject>((FastString)"TextAnimation");
            _textColors = _textAnimation.FindById<SceneObject>((FastString)"TextColors");
            _ballBase = _textAnimation.FindById<SceneObject>((FastString)"BallBase");

            // The base call comes after the lookups, so the three fields are already set when it
            // runs.
            base.InitializeComponents();
        }
    }
}
