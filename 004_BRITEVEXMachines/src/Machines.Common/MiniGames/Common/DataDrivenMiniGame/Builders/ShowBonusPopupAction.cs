/*
 * Interval action that shows a bonus popup through an IBonusPopupShowable. Build hands the
 * showable a fresh WaitAction together with the holder id and optional data, and returns that same
 * wait action. As a result, the action lasts until the showable finishes it.
 */
using System;
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame.Contracts;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public class ShowBonusPopupAction : BaseAction
    {
        private readonly string _popupHolderId;
        private readonly IBonusPopupShowable _bonusPopupShowable;
        private object _bonusShowablePopupData;

        public ShowBonusPopupAction(
            string popupHolderId,
            IBonusPopupShowable bonusPopupShowable,
            object bonusShowablePopupData = null)
        {
            // The holder id is required; null or empty text throws at construction rather than
            // when the action runs.
            if (string.IsNullOrEmpty(popupHolderId))
            {
                throw new ArgumentException(string.Format("Parameter '{0}' can't be null or empty.",
                    nameof(popupHolderId)));
            }

            // A null showable also throws here, so Build can call it without a check.
            if (bonusPopupShowable == null)
            {
                throw new ArgumentException(string.Format("Parameter '{0}' can't be null.",
                    nameof(bonusPopupShowable)));
            }

            _popupHolderId = popupHolderId;
            _bonusPopupShowable = bonusPopupShowable;
            _bonusShowablePopupData = bonusShowablePopupData;
        }

        protected override AbstractIntervalAction Build()
        {
            // The showable receives this wait action and controls when it completes; the data may
            // be null.
            var waitAction = new WaitAction();
            _bonusPopupShowable.ShowPopup(_popupHolderId, waitAction, _bonusShowablePopupData);
            return waitAction;
        }
    }
}
