// Namespaces the arena's BottomPanelPromotionController imports from another version although it takes no type from them
// (no file of the first commit declares them): declared so those imports resolve.
namespace BRITEVEX.Shared.Common.Views.Overlays.Disposable { }
namespace BRITEVEX.Shared.Common.Views.Overlays.OverlayCloseBehaviors { }
namespace BRITEVEX.Shared.Common.Views.Overlays.TrackStateTransitions { }
namespace BRITEVEX.Shared.Crossplatform { }
namespace BRITEVEX.Shared.Audio { }
