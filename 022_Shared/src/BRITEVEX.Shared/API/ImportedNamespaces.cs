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

namespace BRITEVEX.Shared.API.Launch
{
}

namespace ApiCommunication.API.Infra.Parsing
{
}

namespace ApiCommunication.API.Infra.Validators
{
}

namespace BRITEVEX.Shared.API.Model.Game.BonusGames
{
}
