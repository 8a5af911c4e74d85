/*
 * Runs one draw. Each screen ball gets an AnimatingBall and starts orbiting once its ShowStart
 * enter action finishes, and all balls move for AnimatingTime ms. The winning ball is then told to
 * stop, and when it reaches its crossing point its OnStop swaps in the finish ball. Animate
 * returns after a further WaitingTime ms whether or not the winner has halted, and the other balls
 * move until Stop is called.
 */
using System;
using System.Threading.Tasks;

using Evtero;
using Evtero.Scene;
using System.Collections.Generic;
using Evtero.Events;
using Evtero.Actions;
using Evtero.States;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
    public class LottoBallAnimator
    {
        private const string ShowStartKey = "ShowStart";
        private const string ShowWinKey = "ShowWin";
        private const string ShowFinishKey = "ShowFinish";
        private const string ShowEmptyKey = "ShowEmpty";

        private const string TextAnimationKey = "TextAnimation";
        private const string ShowDynamicKey = "ShowDynamic";

        private const double MinStartAngle = 0;
        private const double MaxStartAngle = 2 * Math.PI;
        private const double TextAnimationDuration = 900;
        private const int AnimatingTime = 6000;
        private const int WaitingTime = 3000;

        private readonly LottoBonusScreen _screen;

        private readonly int _maxC;

        private readonly List<AnimatingBall> _animatingBalls;

        public LottoBallAnimator(LottoBonusScreen screen)
        {
            _screen = screen;
            // Half-width of the path is c√2. With a SphereWidth of 500, _maxC is 152, because
            // Convert rounds 152.5 to even, and the path spans about 430 units.
            _maxC = Convert.ToInt32(_screen.SphereWidth * 0.305f);
            _animatingBalls = new List<AnimatingBall>();
        }

        public async Task Animate(int winBallIndex)
        {
            var random = new Random();

            foreach (var ball in _screen.Balls)
            {
                var animatingBall = new AnimatingBall(ball, _maxC,
                    MinStartAngle + random.NextDouble() * (MaxStartAngle - MinStartAngle), random);
                _animatingBalls.Add(animatingBall);

                var showStartState = ball.StateMachine.FindStateById<AbstractState>((FastString)ShowStartKey);
                // Registered before ShowStart is posted below. The orbit centers on the ball's
                // position when the action finishes.
                showStartState.EnterAction.Done += async () =>
                {
                    animatingBall.Start(ball.Model.Position.X, ball.Model.Position.Y);
                    await
                        GameTimer.Wait(
                            Convert.ToInt32(TextAnimationDuration*random.NextDouble()));

                    var textAnimations = ball.FindAllById<SceneObject>((FastString) TextAnimationKey);

                    // Only the second TextAnimation match, if one exists, gets ShowDynamic, after
                    // a random delay below TextAnimationDuration ms.
                    if (textAnimations.Count > 1)
                        textAnimations[1].StateMachine.PostEvent(new ParamEvent<FastString>((FastString) ShowDynamicKey));
                };

                ball.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)ShowStartKey));
            }

            await GameTimer.Wait(AnimatingTime);

            // Stop only clears a flag, so this handler runs on a later frame. Once ShowWin's enter
            // action is done, the finish ball is drawn on top and ShowFinish is posted.
            _animatingBalls[winBallIndex].OnStop += () =>
            {
                var showWinState = _screen.FinishBall.StateMachine.FindStateById<AbstractState>((FastString)ShowWinKey);
                showWinState.EnterAction.Done += () =>
                {
                    _screen.FinishBall.DrawOrder = int.MaxValue;
                    _screen.FinishBall.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)ShowFinishKey));
                    _screen.SetColorToFinishBall();
                };

                _screen.FinishBall.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)ShowWinKey));
                _screen.Balls[winBallIndex].StateMachine.PostEvent(new ParamEvent<FastString>((FastString)ShowEmptyKey));
            };
            _animatingBalls[winBallIndex].Stop();

            await GameTimer.Wait(WaitingTime);
        }

        public void Stop()
        {
            // Each ball keeps moving until it next passes its crossing point.
            foreach (var animatingBall in _animatingBalls)
            {
                animatingBall.Stop();
            }
        }
    }
}
