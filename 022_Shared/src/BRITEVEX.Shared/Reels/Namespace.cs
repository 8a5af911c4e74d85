namespace BRITEVEX.Shared.Reels
{
}

namespace BRITEVEX.Shared.Reels.Model
{
}
