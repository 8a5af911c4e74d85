namespace BRITEVEX.Arena.Arena.AboutGame.Model
{
}

namespace BRITEVEX.Arena.Arena.AboutGame.View.ListItem
{
}

namespace BRITEVEX.Arena.Arena.ApperanceChanging.Model
{
}

namespace BRITEVEX.Arena.Arena.ApperanceChanging.View.ListItem
{
}

namespace BRITEVEX.Arena.Arena.Model.Awards
{
}

namespace BRITEVEX.Arena.Arena.Model.Common
{
}

namespace BRITEVEX.Arena.Arena.Model.CommonPlayerData
{
}

namespace BRITEVEX.Arena.Arena.Model.ContactUs
{
}

namespace BRITEVEX.Arena.Arena.Model.Clans
{
}

namespace BRITEVEX.Arena.Arena.Model.Enums
{
}

namespace BRITEVEX.Arena.Arena.Model.GameFlow
{
}

namespace BRITEVEX.Arena.Arena.Model.History
{
}

namespace BRITEVEX.Arena.Arena.Model.ListItems
{
}

namespace BRITEVEX.Arena.Arena.Model.ListItems.ClanLeaders
{
}

namespace BRITEVEX.Arena.Arena.Model.ListItems.Groups
{
}

namespace BRITEVEX.Arena.Arena.Model.ListItems.Rating
{
}

namespace BRITEVEX.Arena.Arena.Model.LoyaltyProgram
{
}

namespace BRITEVEX.Arena.Arena.Model.PlayerData
{
}

namespace BRITEVEX.Arena.Arena.Model.Contracts
{
}

namespace BRITEVEX.Arena.Arena.Model.SideMenu
{
}

namespace BRITEVEX.Arena.Arena.Model.TopPlayers
{
}

namespace BRITEVEX.Arena.Arena.Rating.Manager
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.Awards
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.Awards.Section
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.ClanLeaders
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.Common
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.ContactUs
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.Groups
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.History
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.Internal
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.PlayerData
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.Rating.Scrolling
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.Rating.Scrolling.Section
{
}

namespace BRITEVEX.Arena.Arena.View.ListItem.SideMenu
{
}

namespace BRITEVEX.Arena.Common
{
}
