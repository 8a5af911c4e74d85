// Namespaces of other versions that first-commit files import although nothing they use comes from them (no file
// of the first commit declares them): declared so those imports stay valid.
namespace BRITEVEX.Shared.Clan.Info
{
}

namespace BRITEVEX.Shared.Common.Localization
{
}

namespace BRITEVEX.Shared.Common.Mute
{
}

namespace BRITEVEX.EventBusExtensions.Activation
{
	// Imported by BRITEVEX.Machines.Tournamania.TournamaniaPanelActivationController, which uses no type of it.
}

namespace BRITEVEX.EventBusExtensions.Attributes
{
	// Imported by BRITEVEX.Machines.Slots.Components.HigherMaxBet.HmbPriorityController, which uses no type of it.
}

namespace BRITEVEX.Contracts.Client.Payments.Model
{
	// Imported by BRITEVEX.Machines.LevelUpModelBuilder, which uses no type of it.
}

namespace BRITEVEX.Contracts.Client.Payments.Model.Model.Products
{
	// Imported by BRITEVEX.Machines.LevelUpModelBuilder, which uses no type of it.
}

namespace BRITEVEX.Payments.API.Service
{
	// Imported by BRITEVEX.Machines.LevelUpModelBuilder, which uses no type of it.
}

// Imported by FreeFallRespinRecoveryComponent (004), which uses no type of it.
namespace BRITEVEX.EventBusExtensions.Model
{
}
