// Namespaces that first-commit API files import from other versions although nothing they use comes from them
// (no source of the first commit declares them): declared so those imports stay valid.
namespace BRITEVEX.Shared.API.Contests
{
}

namespace BRITEVEX.Shared.API.Model.User
{
}

namespace BRITEVEX.Shared.API.Model.UserSegmentation
{
}

namespace BRITEVEX.Shared.API.Config
{
}

namespace BRITEVEX.Shared.API.Model.Infra
{
}

namespace BRITEVEX.Shared.API.Model.Lobby.Generated
{
}

namespace BRITEVEX.Shared.API.Dto.TeamTournaments
{
}

namespace BRITEVEX.Shared.API.Model.BurstSale
{
}

namespace BRITEVEX.Shared.API.Model.DynamicConfig.BattlePass
{
}

namespace BRITEVEX.Shared.API.Model.DynamicConfig.PremiumPass
{
}

namespace BRITEVEX.Shared.API.Model.Events.RadioFrenzy
{
}

namespace BRITEVEX.Shared.API.Model.Events.SantaMemoMinigame
{
}

namespace BRITEVEX.Shared.API.Model.Events.TriviaFiesta
{
}

namespace BRITEVEX.Shared.API.Model.Promo
{
}

// LobbyApi's two halves import these from other versions; nothing they name comes from them.
namespace BRITEVEX.Shared.API.Model.Lobby.INBox
{
}

namespace BRITEVEX.Shared.API.Model.InitialScreens
{
}

namespace BRITEVEX.Shared.API.Model.Promotions
{
}

namespace BRITEVEX.Shared.API.Model.Tournaments
{
}

namespace BRITEVEX.Shared.API.Model.Withdrawal
{
}

namespace BRITEVEX.Shared.API.Model.Giveaway
{
}

namespace BRITEVEX.Shared.API.Model.Inbox
{
}

namespace BRITEVEX.Shared.API.Monitor
{
}

namespace BRITEVEX.Shared.Paging
{
}

namespace BRITEVEX.Shared.Offerwalls
{
}

namespace BRITEVEX.Shared.ShareAndGet.Model
{
}

namespace BRITEVEX.Shared.Tournaments.Model
{
}

namespace SG.Protocol
{
}

// TournamaniaPopupController imports it; nothing it names comes from it.
namespace BRITEVEX.Shared.API.Launch
{
}

// WelcomeBonusApi and the BonusGameService V1/V2 APIs import this namespace (another version's response parsers)
// but use none of its types.
namespace ApiCommunication.API.Infra.Parsing
{
}

// VipChatApi imports this namespace (another version's response validators) but uses none of its types.
namespace ApiCommunication.API.Infra.Validators
{
}

// SpecificCheatConfigs imports this namespace (another version's bonus game models) but uses none of its types.
namespace BRITEVEX.Shared.API.Model.Game.BonusGames
{
}
