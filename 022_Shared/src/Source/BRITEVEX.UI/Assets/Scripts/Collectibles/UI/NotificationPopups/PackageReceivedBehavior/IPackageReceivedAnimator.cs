/*
 * Animator contract with two awaited animations. The card show takes card animations, a radius, a
 * start position and a sound node, and receives a sliding callback and an async all-shown
 * callback. The close animation receives the NotificationResultPopup flags and a close callback.
 */
using Evtero.Scene.V3;
using BRITEVEX.Shared.Collectibles.UI.Card;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.PackageReceivedBehavior
{
    public interface IPackageReceivedAnimator
    {
        Task ShowCardsAnimation(
            SmallCardAnimation[] cardAnimations,
            int radius,
            int startPos,
            ControlNode soundNode,
            Action cardSlidingCallback,
            Func<Task> allCardsShownCallback);

        Task ShowCloseAnimation(NotificationResultPopup result, Action closeCallback);
    }
}
