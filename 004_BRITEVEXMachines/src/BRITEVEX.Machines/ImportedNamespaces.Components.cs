// Namespaces of other versions that first-commit files import although nothing they use comes from them (no file
// of the first commit declares them): declared so those imports stay valid.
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

// Imported by BonusGameArtEngineComponent, which uses no type of it.
namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.Events.SlotStateHandlers
{
}

// Imported by CustomFreeSpinsIndicatorComponent, which uses no type of it (its base, FreeSpinsIndicatorComponent, stands in
// BRITEVEX.Machines.Slots.Components).
namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsIndicator
{
}

// Imported by DataDrivenFreeSpinsAnimationComponent, which uses no type of it.
namespace BRITEVEX.Machines.Slots.Events.MachineEvents
{
}

// Imported by DataDrivenScatterAnimationComponent, which uses no type of it.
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

// Imported by the cash slot, multi-engine and fake reels components of other versions, which use no type of them
// (their types stand in the namespaces beside them in this version).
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

// Imported by MultiEngineReelsActionDataBuilderComponent, which uses no type of it.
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

// Imported by JackpotIndicationComponentOld, which uses no type of them.
namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents.TriggerDetector
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Utils
{
}

// Imported by MultiEngineNInRowPopupComponent, which uses no type of it.
namespace BRITEVEX.Machines.Houses.MachineActions
{
}

// Imported by LucyScratchCardPromotionComponent, which uses no type of it.
namespace BRITEVEX.GameSharing.API.Params
{
}

// Imported by LucyScratchCardPromotionComponent, which uses no type of it.
namespace BRITEVEX.Machines.Views.Common
{
}

// Imported by FreeFallRegularSpinAnimationComponent and FreeFallFreeSpinAnimationComponent, which use no type of them.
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

// Imported by FreeFallRegularSpinAnimationComponent, which uses no type of it.
namespace BRITEVEX.Machines.Slots.FreeFallSlot.Spine
{
}

// Imported by FreeFallFreeSpinAnimationComponent, which uses no type of it.
namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall.Rewards
{
}
