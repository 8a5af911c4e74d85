// BRITEVEX.Machines.Slots.Games.SecretGarden: SecretGarden's ActionPlanBuilderComponents imports it but takes no type from it. Declared so the import resolves.
namespace BRITEVEX.Machines.Slots.Games.SecretGarden { }
