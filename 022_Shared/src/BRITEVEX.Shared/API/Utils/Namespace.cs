// Imported (using BRITEVEX.Shared.API.Utils) by MiniGame290 without using any type of it.
namespace BRITEVEX.Shared.API.Utils { }
