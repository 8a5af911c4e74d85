// Imported (with `using`) by MaxBetPresenter and DoublePresenter, which take no type from it in this version: declared so the import resolves.
namespace BRITEVEX.Machines.Networking.Actions { }
