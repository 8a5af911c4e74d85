namespace BRITEVEX.Shared.Boosters.Payment.Scene.Views
{
}

namespace BRITEVEX.Shared.Boosters.Payment.Utils
{
}
