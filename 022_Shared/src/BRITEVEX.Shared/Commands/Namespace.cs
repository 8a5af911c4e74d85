// Imported by the arena's TopPanelController, which takes no type from it (its commands live in BRITEVEX.Shared,
// BRITEVEX.Shared.LuckySpin and BRITEVEX.Shared.TotalRewardsSocial); declared for the using directive.
namespace BRITEVEX.Shared.Commands
{
}
