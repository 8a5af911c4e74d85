/*
 * Top panel identity view: it shows an avatar from a URI, with or without gender, or a Facebook,
 * standalone or OneConnect connect button. It raises ConnectClicked and exposes the avatar size.
 */
namespace BRITEVEX.Arena.Panels.UI.TopPanelViews
{
    using System;

    using Evtero;

    using SocialNetwork.Features;

    public interface IIdentityView
    {
        event Action ConnectClicked;

        Size AvatarSize { get; }

        void ShowUserAvatar(string avatarUri, Gender gender);

        void ShowUserAvatar(string avatarUri);

        void ShowFacebookButton();

        void ShowStandaloneButton();

        void ShowOneConnectButton();
    }
}
