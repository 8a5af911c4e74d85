namespace BRITEVEX.Shared.Common.Resources { }
namespace BRITEVEX.Shared.Common.Settings { }
