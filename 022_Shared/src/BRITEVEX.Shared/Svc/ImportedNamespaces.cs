namespace BRITEVEX.Shared.Entities.VirtualKeys
{
}

namespace BRITEVEX.Shared.Svc.Context
{
}

namespace BRITEVEX.Shared.Api.LobbyApi
{
}

namespace BRITEVEX.Shared.Entities.Chat
{
}

namespace BRITEVEX.Shared.Entities.Purchases
{
}

namespace BRITEVEX.Shared.Inbox.QuestModel
{
}
