// BRITEVEX.Shared.Common.Resources and .Common.Settings: the arena's SettingsPopupController imports them but takes no type
// from them (its resources and settings are BRITEVEX.Shared.Resources' and BRITEVEX.Shared.Settings'). Declared so those
// imports resolve.
namespace BRITEVEX.Shared.Common.Resources { }
namespace BRITEVEX.Shared.Common.Settings { }
