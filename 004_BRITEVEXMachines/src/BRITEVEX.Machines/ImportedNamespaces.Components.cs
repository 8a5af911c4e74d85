namespace BRITEVEX.Machines.Customization.Customizers
{
}

namespace BRITEVEX.Machines.Stats
{
}

namespace BRITEVEX.Machines.Slots.Components.FreespinPopupComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.BonusWheel
{
}

namespace BRITEVEX.Machines.Slots.Components.IconEnumerators
{
}

namespace BRITEVEX.Machines.UI.Events
{
}

namespace BRITEVEX.Machines.SlotEngine.Assemblers.InitData
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.StandardIcons
{
}

namespace BRITEVEX.Machines.Slots.Components.IconReel
{
}

namespace BRITEVEX.Machines.Utilities.Events
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.Events.SlotStateHandlers
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsIndicator
{
}

namespace BRITEVEX.Machines.Slots.Events.MachineEvents
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.CompositeUtils
{
}

namespace BRITEVEX.Machines.Slots.Components.Ebn.Spin.IconEnumerator
{
}

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.SpinBoosters
{
}

namespace BRITEVEX.Machines.Slots.Components.SpinGenerator
{
}

namespace BRITEVEX.Machines.Slots.Components.Sounds.BaseCreators
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.Abstract
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Sets
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.GenericExtensions
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureActionSource
{
}

namespace BRITEVEX.Machines.Slots.Components.DataBuilders
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Components.FeatureComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.FeatureBet
{
}

namespace BRITEVEX.Machines.Slots.Components.Reels
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Components.IconsEnumerator
{
}

namespace BRITEVEX.Machines.Slots.Components.MultiEngineWithWildReels
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.MultiEngine
{
}

namespace BRITEVEX.Machines.Slots.Games.Catalog.Halloween.Components
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Configs
{
}

namespace BRITEVEX.Machines.Slots.Extensions
{
}

namespace BRITEVEX.Machines.Slots.Reels.Model
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.States
{
}

namespace BRITEVEX.Machines.Slots.GameService.Dto
{
}

namespace BRITEVEX.Machines.View.CommonViews
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents.TriggerDetector
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Utils
{
}

namespace BRITEVEX.Machines.Houses.MachineActions
{
}

namespace BRITEVEX.GameSharing.API.Params
{
}

namespace BRITEVEX.Machines.Views.Common
{
}

namespace BRITEVEX.Machines.Feature
{
}

namespace BRITEVEX.Machines.FeatureComponents.Base.Machanic
{
}

namespace BRITEVEX.Machines.FeatureComponents.Base.MachanicComponents
{
}

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Library.Components
{
}

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Spine
{
}

namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall.Rewards
{
}
