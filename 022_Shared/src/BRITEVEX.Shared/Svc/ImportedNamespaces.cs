// Namespaces that first-commit files (PostInitConfigurationController and the Arena loading screens) import from
// other versions although nothing they use comes from them (no source of the first commit declares them):
// declared so those imports stay valid.
namespace BRITEVEX.Shared.Entities.VirtualKeys
{
}

namespace BRITEVEX.Shared.Svc.Context
{
}

// Imported by the Arena loading screens (ArenaLoadingScreenController, ClassicRoomLoadingScreenController), which use
// nothing of them; no file of the first commit declares them.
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
