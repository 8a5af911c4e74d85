// Imported (with `using`) by first-commit files that take no type from it in this version: declared so the import resolves.
namespace BRITEVEX.Machines.Slots.Sound { }
