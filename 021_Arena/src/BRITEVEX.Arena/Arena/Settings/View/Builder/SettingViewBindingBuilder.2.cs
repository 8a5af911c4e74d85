using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.Arena.Arena.Settings.View.ListItem;

namespace BRITEVEX.Arena.Arena.Settings.View.Builder
{
    /// <summary>
    /// The rest of SettingViewBindingBuilder: the settings list's binding of each settings model to the list item
    /// that shows it (the items the views registration gives the app), each item made by the UI factory.
    /// </summary>
    public partial class SettingViewBindingBuilder
    {
        public DataViewBindingEx CreateBinding()
        {
            var dataViewBinding = new DataViewBindingEx();

            dataViewBinding.Bind<SettingsModel, SettingsListItemInviteFriends>();
            dataViewBinding.Bind<InviteFriendModel, SettingsListItemInviteFriends>();
            dataViewBinding.Bind<UserInfoModel, UserInfoListItem>();
            dataViewBinding.Bind<OneConnectUserInfoModel, OneConnectUserInfoListItem>();
            dataViewBinding.Bind<PaymentSettingsModel, PaymentSettingsListItem>();

            dataViewBinding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<SettingsListItemInviteFriends>());
            dataViewBinding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<UserInfoListItem>());
            dataViewBinding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<OneConnectUserInfoListItem>());
            dataViewBinding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<PaymentSettingsListItem>());

            return dataViewBinding;
        }
    }
}
