// Imported (using BRITEVEX.Shared.API.Internal.Request) by MiniGame49 without using any type of it.
namespace BRITEVEX.Shared.API.Internal.Request { }
