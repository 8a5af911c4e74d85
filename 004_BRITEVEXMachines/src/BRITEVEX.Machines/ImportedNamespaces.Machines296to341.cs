namespace BRITEVEX.Machines.Config
{
}

namespace BRITEVEX.Machines.Configuration
{
}

namespace BRITEVEX.Machines.Controllers.Common
{
}

namespace BRITEVEX.Machines.CustomEvents
{
}

namespace BRITEVEX.Machines.Expanding_wilds
{
}

namespace BRITEVEX.Machines.General
{
}

namespace BRITEVEX.Machines.Model
{
}

namespace BRITEVEX.Machines.Networking.Client
{
}

namespace BRITEVEX.Machines.Networking.Services
{
}

namespace BRITEVEX.Machines.RequestArgs
{
}

namespace BRITEVEX.Machines.Services.NRE
{
}

namespace BRITEVEX.Machines.Services.Resources
{
}

namespace BRITEVEX.Machines.Services.Slot.Params.Events
{
}

namespace BRITEVEX.Machines.Services.Slot.Resources
{
}

namespace BRITEVEX.Machines.Services.Sound
{
}

namespace BRITEVEX.Machines.Services.View
{
}

namespace BRITEVEX.Machines.Slots.Animation
{
}

namespace BRITEVEX.Machines.Slots.BoomArmy
{
}

namespace BRITEVEX.Machines.Slots.Common.ActionPlanBuilder
{
}

namespace BRITEVEX.Machines.Slots.Common.Comonents
{
}

namespace BRITEVEX.Machines.Slots.Components.Actions.Animation
{
}

namespace BRITEVEX.Machines.Slots.Components.Animation
{
}

namespace BRITEVEX.Machines.Slots.Components.Animations.BCAnimation
{
}

namespace BRITEVEX.Machines.Slots.Components.Animations.Controllers
{
}

namespace BRITEVEX.Machines.Slots.Components.Animations.FreeSpin
{
}

namespace BRITEVEX.Machines.Slots.Components.Animations.FreeSpin.ProgressPanel
{
}

namespace BRITEVEX.Machines.Slots.Components.Cheating
{
}

namespace BRITEVEX.Machines.Slots.Components.CoinsFlyAnimationComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.Configs
{
}

namespace BRITEVEX.Machines.Slots.Components.CvViewComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds.Animation
{
}

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds.Dto
{
}

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds.LayeringPolicy
{
}

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds.MultiSymbol
{
}

namespace BRITEVEX.Machines.Slots.Components.ExternalGameEvents
{
}

namespace BRITEVEX.Machines.Slots.Components.GameRandomization
{
}

namespace BRITEVEX.Machines.Slots.Components.IconModels
{
}

namespace BRITEVEX.Machines.Slots.Components.Infra.StateMachine
{
}

namespace BRITEVEX.Machines.Slots.Components.Interfaces
{
}

namespace BRITEVEX.Machines.Slots.Components.MiniBonusGames.EventsAndCheats
{
}

namespace BRITEVEX.Machines.Slots.Components.MiniGame
{
}

namespace BRITEVEX.Machines.Slots.Components.MultiLine
{
}

namespace BRITEVEX.Machines.Slots.Components.Navigation.Components
{
}

namespace BRITEVEX.Machines.Slots.Components.Rendering.Deferring
{
}

namespace BRITEVEX.Machines.Slots.Components.Rendering.Sorting
{
}

namespace BRITEVEX.Machines.Slots.Components.Rendering.Stencil
{
}

namespace BRITEVEX.Machines.Slots.Components.SlotComponentHelperComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.SlotComponentHelperComponents.Helpers
{
}

namespace BRITEVEX.Machines.Slots.Components.SlotHotKeyGatewayComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.SpinGameplayComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.StickIcons
{
}

namespace BRITEVEX.Machines.Slots.Components.Swarm
{
}

namespace BRITEVEX.Machines.Slots.Editor
{
}

namespace BRITEVEX.Machines.Slots.Entities.GameConfigs
{
}

namespace BRITEVEX.Machines.Slots.GameFlow
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Plans
{
}

namespace BRITEVEX.Machines.Slots.Games.Game328.Models
{
}

namespace BRITEVEX.Machines.Slots.Games.Game329.Models
{
}

namespace BRITEVEX.Machines.Slots.Games.Game339.Models
{
}

namespace BRITEVEX.Machines.Slots.Games.NoWinLines.Config
{
}

namespace BRITEVEX.Machines.Slots.Generator.Recipes
{
}

namespace BRITEVEX.Machines.Slots.HUD.Components
{
}

namespace BRITEVEX.Machines.Slots.Helpers
{
}

namespace BRITEVEX.Machines.Slots.Interfaces
{
}

namespace BRITEVEX.Machines.Slots.Model
{
}

namespace BRITEVEX.Machines.Slots.Network
{
}

namespace BRITEVEX.Machines.Slots.Observables
{
}

namespace BRITEVEX.Machines.Slots.ReelMachine
{
}

namespace BRITEVEX.Machines.Slots.Reels
{
}

namespace BRITEVEX.Machines.Slots.Resources
{
}

namespace BRITEVEX.Machines.Slots.RuntimeData
{
}

namespace BRITEVEX.Machines.Slots.Scenes.Popups.Lobby
{
}

namespace BRITEVEX.Machines.Slots.Slot
{
}

namespace BRITEVEX.Machines.Slots.Slot.SlotStateMachine
{
}

namespace BRITEVEX.Machines.Slots.Slot.SlotStateMachine.States
{
}

namespace BRITEVEX.Machines.Tools.UI
{
}

namespace BRITEVEX.Machines.UI.Common
{
}

namespace BRITEVEX.Machines.UI.GameBottomPanel
{
}

namespace BRITEVEX.Machines.UI.Screens
{
}

namespace BRITEVEX.Machines.UI.UserInterfaceControlStateComponents
{
}

namespace BRITEVEX.Machines.UI.UserInterfaceControlStateComponents.Containers
{
}

namespace BRITEVEX.Machines.Users
{
}

namespace BRITEVEX.Machines.Utils.Wild
{
}

namespace BRITEVEX.Machines.WinAnimations
{
}

namespace Game335
{
}

namespace BRITEVEX.Machines.Slots.Games.Game266
{
}

namespace BRITEVEX.Machines.Slots.Games.Game97
{
}

namespace Game335.Common
{
}

namespace BRITEVEX.Machines.Tutorials
{
}

namespace BRITEVEX.Machines.Networking.NetworkClient
{
}

namespace BRITEVEX.Machines.Slots.Reels.Model
{
}
