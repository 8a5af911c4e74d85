namespace BRITEVEX.Gaming.Commands
{
}

namespace BRITEVEX.Machines.Common.Extensions
{
}

namespace BRITEVEX.Machines.CommonSlots
{
}

namespace BRITEVEX.Machines.Controllers.Popups.BeginBonusPopups
{
}

namespace BRITEVEX.Machines.Controllers.Slots
{
}

namespace BRITEVEX.Machines.Domain
{
}

namespace BRITEVEX.Machines.Exceptions
{
}

namespace BRITEVEX.Machines.GameDescriptors
{
}

namespace BRITEVEX.Machines.Infrastructure
{
}

namespace BRITEVEX.Machines.Networking.Model.Events
{
}

namespace BRITEVEX.Machines.Networking.Requests
{
}

namespace BRITEVEX.Machines.Networking.Serialization
{
}

namespace BRITEVEX.Machines.Networking.Shared
{
}

namespace BRITEVEX.Machines.Slots.Common.Sounds
{
}

namespace BRITEVEX.Machines.Slots.Components.Animations.Strategies
{
}

namespace BRITEVEX.Machines.Slots.Components.Assets
{
}

namespace BRITEVEX.Machines.Slots.Components.Info
{
}

namespace BRITEVEX.Machines.Slots.Components.Infra.Characters
{
}

namespace BRITEVEX.Machines.Slots.Components.Infra.MachinesEventAggregator
{
}

namespace BRITEVEX.Machines.Slots.Components.Infra.Sound
{
}

namespace BRITEVEX.Machines.Slots.Components.Infra.SpinController
{
}

namespace BRITEVEX.Machines.Slots.Components.Infra.States
{
}

namespace BRITEVEX.Machines.Slots.Components.Initializers
{
}

namespace BRITEVEX.Machines.Slots.Components.Params
{
}

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.PopupFactories
{
}

namespace BRITEVEX.Machines.Slots.Components.SpinAreaComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.WorldBosses
{
}

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Engine.Steps
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Scatters
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.WildsBox
{
}

namespace BRITEVEX.Machines.Slots.Games.Game246
{
}

namespace BRITEVEX.Machines.Slots.Games.Game290.Animations
{
}

namespace BRITEVEX.Machines.Slots.Games.Game40.IconModels
{
}

namespace BRITEVEX.Machines.Slots.Games.Game86
{
}

namespace BRITEVEX.Machines.Slots.ReelsEngineEvtero
{
}

namespace BRITEVEX.Machines.UI.LobbyControllers
{
}

namespace BRITEVEX.Machines.UI.SlotPlatform
{
}

namespace BRITEVEX.Machines.Infrastructure.UIFactories
{
}

namespace BRITEVEX.Machines.CommonSlots.Components
{
}

namespace BRITEVEX.Machines.GameDescriptors.Holders
{
}

namespace BRITEVEX.Machines.Networking.Requests.Request
{
}

namespace BRITEVEX.Machines.Domain.StateMachine
{
}

namespace BRITEVEX.Machines.GameDescriptors.Holders.OneWay
{
}

namespace BRITEVEX.Machines.Networking.Requests.Request.MultiplyWin
{
}

namespace BRITEVEX.Machines.Domain.StateMachine.States
{
}

namespace BRITEVEX.Machines.Slots.Games.Game49.Animation
{
}

namespace BRITEVEX.Machines.Controllers.Commands
{
}

namespace BRITEVEX.Machines.Slots.Controls
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.BonusComponentStrategies
{
}

namespace BRITEVEX.Machines.Slots.Games.Game201
{
}

namespace BRITEVEX.Machines.Slots.Controls.Components
{
}

namespace BRITEVEX.Machines.Slots.Controls.Components.BonusComponents
{
}
