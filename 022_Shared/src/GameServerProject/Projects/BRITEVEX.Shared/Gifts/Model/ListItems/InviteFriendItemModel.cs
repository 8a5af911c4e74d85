/*
 * List-item model for a friend who can be invited. FireProcess records the new invite state before
 * notifying listeners, and Rollback returns the state to Initial.
 */
using System;

namespace BRITEVEX.Shared.Gifts.Model.ListItems
{

    public class InviteFriendItemModel
    {
        public event Action Process = () => {};

        public string PictureUrl;
        public string FriendId;
        public string FriendName;
        public string FriendFullName;

        private InviteFriendState _state;

        internal void FireProcess(InviteFriendState state)
        {
            _state = state;
            Process?.Invoke();
        }

        /// <summary>
        /// Listeners are not notified on rollback.
        /// </summary>
        public void Rollback()
        {
            _state = InviteFriendState.Initial;
        }

        public InviteFriendState GetState()
        {
            return _state;
        }
    }
}
