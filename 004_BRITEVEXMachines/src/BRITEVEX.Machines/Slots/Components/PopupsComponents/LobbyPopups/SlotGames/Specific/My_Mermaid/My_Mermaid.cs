// Namespace that GameSessionExtensions imports (with `using`) but from which it takes no type:
// declared so the import resolves. Its types are added beside this file as callers need them.
namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups.SlotGames.Specific.My_Mermaid { }
