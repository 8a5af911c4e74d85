// Imported by the arena's LoadController, which takes no type from it (its BoostersDto is the one of
// BRITEVEX.Shared.API.Model.Payments); declared for the using directive.
namespace BRITEVEX.Shared.API.Model.Boosters
{
}
