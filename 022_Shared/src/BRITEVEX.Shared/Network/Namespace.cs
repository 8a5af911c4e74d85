namespace BRITEVEX.Shared.Network.Common
{
}

namespace BRITEVEX.Shared.Network.Messages.Spin
{
}
