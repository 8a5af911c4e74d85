namespace BRITEVEX.Shared.Common.Dispatching { }
namespace BRITEVEX.Shared.Api.ClassicRoom { }
namespace BRITEVEX.Shared.Api.Reward { }
namespace BRITEVEX.Shared.LevelUp.MegaBonus { }
namespace BRITEVEX.Shared.API.EventStreaming { }
namespace BRITEVEX.Shared.BottomPanel.Tutorial { }
