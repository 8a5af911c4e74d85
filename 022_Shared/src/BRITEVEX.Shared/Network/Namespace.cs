// Imported by the arena's BoostersTutorialService, which takes no type from them; declared for the using directives.
namespace BRITEVEX.Shared.Network.Common
{
}

namespace BRITEVEX.Shared.Network.Messages.Spin
{
}
