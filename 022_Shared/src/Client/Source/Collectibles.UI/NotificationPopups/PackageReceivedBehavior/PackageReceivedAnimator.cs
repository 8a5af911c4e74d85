/*
 * Animates a received card pack. Each card is revealed in turn with a sound, then slides along a
 * circle to its slot in a symmetric fan; on close the cards leave one by one from left to right,
 * and then the callback runs. The CircleAnimation objects made while showing are kept in
 * _animations for ShowCloseAnimation to move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Shared.Collectibles.UI.Card;
using Evtero;
using static BRITEVEX.Shared.Collectibles.UI.NotificationPopups.PackageReceivedBehavior.PackageReceivedAnimationUtilities;
using static System.Math;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.PackageReceivedBehavior
{
    public class PackageReceivedAnimator : IPackageReceivedAnimator
    {
        private const double CardShowDelta = 0.02;
        private const int CardDelayTime = 400;
        private const int CardCloseHideDeltaTime = 30;
        private const int DelayTimeBeforeCloseAnimation = 1000;

        private readonly IFramePulse _framePulse;
        private readonly bool _withPackage;

        private readonly List<CircleAnimation> _animations = new List<CircleAnimation>();

        private readonly string[] _cardSounds = 
        {"sound_one_card", "sound_two_card", "sound_three_card", "sound_four_card", "sound_five_card", "sound_six_card"};

        public PackageReceivedAnimator(IFramePulse framePulse, bool withPackage)
        {
            _framePulse = framePulse;
            _withPackage = withPackage;
        }

        public async Task ShowCardsAnimation(SmallCardAnimation[] cardAnimations, int radius, int startPos,
            ControlNode soundNode, Action cardSlidingCallback, Func<Task> allCardsShownCallback)
        {
            var firstCardAnimation = cardAnimations[0];
            // The circle's center lies a radius below the first card's position, at the middle of
            // that card's width; cardAnimations must not be empty.
            var xCenter = (int)firstCardAnimation.TransformModel.Position.X + firstCardAnimation.BoundingRect.Width / 2;
            var yCenter = (int)firstCardAnimation.TransformModel.Position.Y + radius;

            var totalCardsQuantity = cardAnimations.Length;
            var targetPos = GetTargetPositions(totalCardsQuantity, startPos, xCenter);

            for (var i = 0; i < totalCardsQuantity; i++)
            {
                cardAnimations[i].Hidden = false;

                // With a package, card 0 gets no sound or appearance animation of its own; the
                // sounds cycle through six names, so a seventh card reuses the first.
                if (!_withPackage || i != 0)
                {
                    soundNode.PostStateMachineEvent(_cardSounds[i % _cardSounds.Length]);
                    await cardAnimations[i].ShowAppearanceOneCard();
                }

                var animation = new CircleAnimation(cardAnimations[i], xCenter, yCenter, radius, CardShowDelta);
                // Targets are taken in reverse order, so the last card shown gets entry 0, which
                // is the center when the count is odd.
                animation.MoveTo(targetPos[totalCardsQuantity - i - 1]);
                _animations.Add(animation);

                // Fires at most once, and only for an odd card count, because only then is the
                // last index even.
                if (i == totalCardsQuantity - 1 && i % 2 == 0)
                {
                    cardSlidingCallback?.Invoke();
                }

                await Evtero.GameTimer.Wait(CardDelayTime, _framePulse);
            }

            if (allCardsShownCallback != null)
            {
                await allCardsShownCallback();
            }
        }

        public async Task ShowCloseAnimation(NotificationResultPopup result, Action closeCallback)
        {
            // Sorting by current x makes the leftmost card leave first; ToList iterates over a
            // snapshot of the sorted list.
            _animations.Sort((a1, a2) => a1.GetXPos().CompareTo(a2.GetXPos()));
            foreach (var animation in _animations.ToList())
            {
                animation.MoveTo(CardOutsideScreen);
                await Evtero.GameTimer.Wait(CardCloseHideDeltaTime, _framePulse);
            }

            await Evtero.GameTimer.Wait(DelayTimeBeforeCloseAnimation, _framePulse);
            closeCallback?.Invoke();
        }
    }
}
