/*
 * Implements ISettingViewBindingBuilder around a single UIFactory supplied at construction. This
 * partial class keeps that factory in a read-only field for its members to use when creating
 * views.
 */
using SYDENOR.Common.Alerts;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.View;
using Evtero.Scene.V3;
using Evtero.Utils;
using ModelView = SYDENOR.Common.UI.ModelView.V3;
using BRITEVEX.Arena.Arena.AboutGame.Model;
using BRITEVEX.Arena.Arena.AboutGame.View.ListItem;
using BRITEVEX.Arena.Arena.ApperanceChanging.Model;
using BRITEVEX.Arena.Arena.ApperanceChanging.View.ListItem;
using BRITEVEX.Arena.Arena.Model.Awards;
using BRITEVEX.Arena.Arena.Model.Common;
using BRITEVEX.Arena.Arena.Model.CommonPlayerData;
using BRITEVEX.Arena.Arena.Model.ContactUs;
using BRITEVEX.Arena.Arena.Model.Clans;
using BRITEVEX.Arena.Arena.Model.Enums;
using BRITEVEX.Arena.Arena.Model.GameFlow;
using BRITEVEX.Arena.Arena.Model.History;
using BRITEVEX.Arena.Arena.Model.ListItems;
using BRITEVEX.Arena.Arena.Model.ListItems.ClanLeaders;
using BRITEVEX.Arena.Arena.Model.ListItems.Groups;
using BRITEVEX.Arena.Arena.Model.ListItems.Rating;
using BRITEVEX.Arena.Arena.Model.LoyaltyProgram;
using BRITEVEX.Arena.Arena.Model.PlayerData;
using BRITEVEX.Arena.Arena.Model.Contracts;
using BRITEVEX.Arena.Arena.Model.SideMenu;
using BRITEVEX.Arena.Arena.Model.TopPlayers;
using BRITEVEX.Arena.Arena.Rating.Manager;
using BRITEVEX.Arena.Arena.Settings.Model;
using BRITEVEX.Arena.Arena.Settings.View.ListItem;
using BRITEVEX.Arena.Arena.Settings.View.ListItem.Internal;
using BRITEVEX.Arena.Arena.View.ListItem;
using BRITEVEX.Arena.Arena.View.ListItem.Awards;
using BRITEVEX.Arena.Arena.View.ListItem.Awards.Section;
using BRITEVEX.Arena.Arena.View.ListItem.ClanLeaders;
using BRITEVEX.Arena.Arena.View.ListItem.Common;
using BRITEVEX.Arena.Arena.View.ListItem.ContactUs;
using BRITEVEX.Arena.Arena.View.ListItem.Groups;
using BRITEVEX.Arena.Arena.View.ListItem.History;
using BRITEVEX.Arena.Arena.View.ListItem.Internal;
using BRITEVEX.Arena.Arena.View.ListItem.PlayerData;
using BRITEVEX.Arena.Arena.View.ListItem.Rating.Scrolling;
using BRITEVEX.Arena.Arena.View.ListItem.Rating.Scrolling.Section;
using BRITEVEX.Arena.Arena.View.ListItem.SideMenu;
using BRITEVEX.Arena.Common;
using BRITEVEX.CommonViews.Popups.Social;

namespace BRITEVEX.Arena.Arena.Settings.View.Builder
{
    public partial class SettingViewBindingBuilder : ISettingViewBindingBuilder
    {
        /// <summary>
        /// Read-only, so it stays the exact factory passed to the constructor for the builder's
        /// whole lifetime.
        /// </summary>
        private readonly UIFactory _uiFactory;

        /// <summary>
        /// Only stores the factory; no views are created or bound during construction.
        /// </summary>
        public SettingViewBindingBuilder(UIFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }
    }

}
