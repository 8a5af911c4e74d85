/*
 * Settings list row with a WhatsApp invite button. Clicking the button starts the invite with the
 * WhatsApp action type. Each SetData call sets the button's look, its enabled state and its
 * visibility from the model.
 */
using System;


using Evtero.Content;
using Evtero.Scene.V3;

using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.Arena.Arena.Settings.View.ListItem;

namespace BRITEVEX.Arena.Arena.Settings
{
    [SceneResource("Popups/sceneContainerTextFieldItem.object", ScreenConstructor.DoNotTransit)]
    public class SettingsListItemInviteFriends : SettingsListItem
    {
        public SettingsListItemInviteFriends(AbstractNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _inviteWhatsappBtn.Clicked += () => InviteFriendsClicked(InviteFriendActionType.WhatsApp);
        }

        public override void SetData(InviteFriendModel model, Int32 tag)
        {
            base.SetData(model, tag);

            // Enabled state follows CanSendWhatsApp and visibility follows IsWhatsAppSupported, so
            // a supported but unsendable case shows a visible, disabled button.
            if (model.CanSendWhatsApp)
            {
                InviteWhatsappBtn_Up();
            }
            else
            {
                InviteWhatsappBtn_Disabled();
            }

            _inviteWhatsappBtn.Disabled = !model.CanSendWhatsApp;
            _inviteWhatsappBtn.Visible = model.IsWhatsAppSupported;
        }
    }
}
