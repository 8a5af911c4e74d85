// Imported (with `using`) by first-commit files that take no type from it (the animation components); the sound actions of
// this namespace (PCL/ServerMachines/.../Actions/_new/Sounds) are not in the build yet: declared so the import resolves.
namespace BRITEVEX.Machines.Slots.Components.Actions.Sounds { }
