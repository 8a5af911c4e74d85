/*
 * Implements the invite-friends row by adding the WhatsApp button on top of the base row's email
 * and SMS handling.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.Settings.Model;

namespace BRITEVEX.Arena.Arena.Settings.View.ListItem
{
    public class SettingsListItemInviteFriends : SettingsListItem
    {
        #region Initialization

        public SettingsListItemInviteFriends(AbstractNode node, IHierarchicContentManager contentManager) : base(node,
            contentManager)
        {
            // WhatsApp is wired only in this subclass, so only this row type sends WhatsApp
            // actions.
            _inviteWhatsappBtn.Clicked += () => InviteFriendsClicked(InviteFriendActionType.WhatsApp);
        }

        #endregion

        #region Implemented interfaces

        /// <summary>
        /// The base email/SMS setup runs first. The WhatsApp state and Disabled flag then follow
        /// CanSendWhatsApp, and visibility follows IsWhatsAppSupported.
        /// </summary>
        public override void SetData(InviteFriendModel model, int tag)
        {
            base.SetData(model, tag);
            if (model.CanSendWhatsApp)
                InviteWhatsappBtn_Up();
            else
                InviteWhatsappBtn_Disabled();
            _inviteWhatsappBtn.Disabled = !model.CanSendWhatsApp;
            _inviteWhatsappBtn.Visible = model.IsWhatsAppSupported;
        }

        #endregion
    }
}
