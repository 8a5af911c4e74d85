// BRITEVEX.Machines.ModelsDefinition: IRespinsAnimationBuilder imports it but takes no type from it. Declared so the import resolves.
namespace BRITEVEX.Machines.ModelsDefinition { }
