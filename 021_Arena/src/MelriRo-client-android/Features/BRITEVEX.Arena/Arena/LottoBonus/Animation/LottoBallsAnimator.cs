/*
 * Runs a lotto draw animation over a set of ball nodes. Each ball's TextAnimation child gets an
 * AnimatingBall. That physics starts when the ball's ShowStart state finishes entering, and a
 * random delay later it switches a second TextAnimation to ShowDynamic. After six seconds the
 * winning balls are stopped. Each one sends ShowEmpty to its node when it lands, and the first
 * winner also starts the finish sequence on the finish ball. Animate then waits three more
 * seconds. _balls and _animatingBalls share indexes, which the stop handlers depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Fsm;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Arena.LottoBonus.Animation
{
    public class LottoBallsAnimator
    {
        private const string ShowStartKey = "ShowStart";
        private const string ShowWinKey = "ShowWin";
        private const string ShowFinishKey = "ShowFinish";
        private const string ShowFinishWithPanelsKey = "ShowFinishWithPanel"; 
        private const string ShowEmptyKey = "ShowEmpty";
        private const string TextAnimationKey = "TextAnimation";
        private const string ShowDynamicKey = "ShowDynamic";
        private const double TextAnimationDuration = 900;
        private const int WaitingTime = 3000;
        private const int AnimationTime = 6000;

        private readonly List<ControlNode> _animatingBalls;
        private readonly AnimatorConfiguration _configuration;
        private readonly ControlNode _finishBall;
        private readonly bool _withPanels;
        private readonly float _scale;
        private readonly float _sphereR;
        private readonly float _worldSphereX;
        private readonly float _worldSphereY;

        /// <summary>
        /// Filled in the same order as _animatingBalls, so an index picks the same ball in both
        /// lists.
        /// </summary>
        private readonly List<AnimatingBall> _balls;

        public LottoBallsAnimator(List<ControlNode> animatingBalls, AnimatorConfiguration configuration, ControlNode finishBall, bool withPanels, float scale, float sphereR, float worldSphereX, float worldSphereY)
        {
            _animatingBalls = animatingBalls;
            _configuration = configuration;
            _finishBall = finishBall;
            _withPanels = withPanels;
            _scale = scale;
            _sphereR = sphereR;
            _worldSphereX = worldSphereX;
            _worldSphereY = worldSphereY;

            _balls = new List<AnimatingBall>();
        }

        public async Task Animate(List<int> winBallIndexes)
        {
            var random = new Random();
            foreach (var ball in _animatingBalls)
            {
                var textAnimation = ball.FindById<ControlNode>(TextAnimationKey);
                // The radius is half the larger side of the text node, times the scale.
                var ballRadius = 0.5f * _scale * Math.Max(textAnimation.BoundingRect.Width, textAnimation.BoundingRect.Height);
                var animatingBall = new AnimatingBall(textAnimation, _configuration, _worldSphereX, _worldSphereY, _sphereR, ballRadius, random);

                // The handler is an async lambda, so Done does not wait for the delay; the handler
                // is attached before ShowStart is sent, so it sees this entry.
                ball.StateMachine.FindStateById<AbstractState>(ShowStartKey).EnterAction.Done +=
                    async () =>
                    {
                        animatingBall.Start();
                        // Each ball waits a random 0 to 900 ms, rounded by Convert.ToInt32, before
                        // switching to ShowDynamic.
                        await GameTimer.Wait(Convert.ToInt32(TextAnimationDuration * random.NextDouble()), ball.FramePulse);
                        var textAnimationControlNodes = ball.FindAllById<ControlNode>(TextAnimationKey);
                        if (textAnimationControlNodes.Count > 1)
                        {
                            textAnimationControlNodes[1].StateMachine.SendEvent(new ParamEvent<string>(ShowDynamicKey));
                        }
                    };

                ball.StateMachine.SendEvent(new ParamEvent<string>(ShowStartKey));

                _balls.Add(animatingBall);
            }
            // Needs at least one ball; an empty list throws at _animatingBalls[0].
            await GameTimer.Wait(AnimationTime, _animatingBalls[0].FramePulse);

            // Each win index must be valid in _balls. The handler is added before Stop, and a
            // stopped ball keeps bouncing until it next reaches the floor.
            foreach (var winBallIndex in winBallIndexes)
            {
                _balls[winBallIndex].OnStop +=
                    animate =>
                    {
                        var index = _balls.IndexOf(animate);
                        _animatingBalls[index].StateMachine.SendEvent(new ParamEvent<string>(ShowEmptyKey));
                        // Only the first listed winner plays the finish, and it does so when that
                        // ball lands, whatever order the other winners land in.
                        if (index == winBallIndexes[0])
                        {
                            PlayFinish(_finishBall);
                        }
                    };
                _balls[winBallIndex].Stop();
            }

            // This is a fixed wait, so Animate can return before a winner lands; its handler then
            // still runs later.
            await GameTimer.Wait(WaitingTime, _animatingBalls[0].FramePulse);
        }

        private void PlayFinish(ControlNode finishBall)
        {
            // Takes the first TextAnimation node that has a state machine; if there is none, only
            // the container gets the events.
            var textAnimation = finishBall.FindAllById<ControlNode>(TextAnimationKey).FirstOrDefault(so => so.StateMachine != null);
            // The handler is attached before ShowWin is sent, so it runs when this ShowWin entry
            // completes. It then raises the finish ball above everything else and sends the finish
            // events.
            finishBall.StateMachine.FindStateById<AbstractState>(ShowWinKey).EnterAction.Done += () =>
            {
                finishBall.DrawOrder = int.MaxValue;
                var finish = new ParamEvent<string>(ShowFinishKey);
                textAnimation?.StateMachine.SendEvent(finish);
                // With panels, the container gets ShowFinishWithPanel while the text still gets
                // ShowFinish.
                var finishContainer = _withPanels ? new ParamEvent<string>(ShowFinishWithPanelsKey) : finish;
                finishBall.StateMachine.SendEvent(finishContainer);
            };
            var showWin = new ParamEvent<string>(ShowWinKey);
            textAnimation?.StateMachine.SendEvent(showWin);
            finishBall.StateMachine.SendEvent(showWin);
        }

        /// <summary>
        /// Each ball detaches at its next floor hit instead of at once.
        /// </summary>
        public void Stop()
        {
            foreach (var ball in _balls)
            {
                ball.Stop();
            }
        }
    }
}
