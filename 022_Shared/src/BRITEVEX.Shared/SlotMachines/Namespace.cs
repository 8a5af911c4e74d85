namespace BRITEVEX.Shared.SlotMachines.Controllers
{
}

namespace BRITEVEX.Shared.SlotMachines.Reels.Info
{
}
