// Namespaces of other BRITEVEX.Machines versions that files import (with `using`) although nothing the built
// code takes from them lives there in this one: declared so those imports resolve. Types are added beside
// the files of a namespace as callers need them.
namespace BRITEVEX.Machines.Controllers.DynamicConfig { }
namespace BRITEVEX.Machines.Controllers.SSEvents { }
namespace BRITEVEX.Machines.Slots.Components.Symbols { }
namespace BRITEVEX.Machines.Slots.Components.UI { }
namespace BRITEVEX.Machines.Services { }
namespace BRITEVEX.Machines.Slots.Common { }
namespace BRITEVEX.Machines.Slots.States { }
namespace BRITEVEX.Machines.UI.Popups.Common { }
namespace BRITEVEX.Machines.Sound.Modules { }
namespace BRITEVEX.Machines.Slots.Errors { }
namespace BRITEVEX.Machines.UI.Errors { }
