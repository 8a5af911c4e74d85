namespace BRITEVEX.Shared.Common.Views.Overlays.Disposable { }
namespace BRITEVEX.Shared.Common.Views.Overlays.OverlayCloseBehaviors { }
namespace BRITEVEX.Shared.Common.Views.Overlays.TrackStateTransitions { }
namespace BRITEVEX.Shared.Crossplatform { }
namespace BRITEVEX.Shared.Audio { }
