/*
 * Builds the data-to-view binding for the settings list. Each model type is mapped to the list
 * item view that displays it, and each view type gets a factory that goes through the UI factory.
 */
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.Arena.Arena.Settings.View.ListItem;

namespace BRITEVEX.Arena.Arena.Settings.View.Builder
{
    public partial class SettingViewBindingBuilder
    {
        public DataViewBindingEx CreateBinding()
        {
            var dataViewBinding = new DataViewBindingEx();

            // SettingsModel and InviteFriendModel both map to the invite-friends item, so five
            // bindings need only four view factories.
            dataViewBinding.Bind<SettingsModel, SettingsListItemInviteFriends>();
            dataViewBinding.Bind<InviteFriendModel, SettingsListItemInviteFriends>();
            dataViewBinding.Bind<UserInfoModel, UserInfoListItem>();
            dataViewBinding.Bind<OneConnectUserInfoModel, OneConnectUserInfoListItem>();
            dataViewBinding.Bind<PaymentSettingsModel, PaymentSettingsListItem>();

            // Each lambda calls CreateAndInitialize again whenever the binding invokes it. There
            // is one registration per view type bound above.
            dataViewBinding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<SettingsListItemInviteFriends>());
            dataViewBinding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<UserInfoListItem>());
            dataViewBinding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<OneConnectUserInfoListItem>());
            dataViewBinding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<PaymentSettingsListItem>());

            return dataViewBinding;
        }
    }
}
