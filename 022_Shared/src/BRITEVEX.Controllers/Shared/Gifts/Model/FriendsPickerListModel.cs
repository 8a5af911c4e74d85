/*
 * Holds one friend row for the gift picker: identity, names, check and limit flags, plus an avatar
 * lookup supplied at construction. GetAvatarUri passes the stored Id and a requested size to that
 * lookup. A separate singleton stands in for separator rows.
 */
using System;
using SYDENOR.Common.SocialNetwork;
using Evtero.Scene;
using Evtero;

namespace BRITEVEX.Shared.Gifts.Model
{
    public class FriendsPickerListModel
    {
        private readonly UserAvatarUriDelegate _avatarUriFunc;

        public FriendsPickerListModel(UserAvatarUriDelegate avatarUriFunc)
        {
            _avatarUriFunc = avatarUriFunc;
        }

        public event Action<bool> OnUserChecked;

        public SceneObject TooltipUi;

        public string FirstName;

        public string LastName;

        public string Id;

        public bool IsOverLimit;

        public bool IsChecked;

        public string GetAvatarUri(Size size)
        {
            // Id is read at call time, so it must be set before avatars are requested.
            return _avatarUriFunc(Id, size.Width, size.Height);
        }

        internal void FireChecked(bool newState)
        {
            // Raising is skipped when no handler is attached.
            if (OnUserChecked != null)
            {
                OnUserChecked(newState);
            }
        }
    }

    public class FriendsPickerSeparatorData
    {
        public static readonly FriendsPickerSeparatorData Instance = new FriendsPickerSeparatorData();

        private FriendsPickerSeparatorData() { }
    }
}
