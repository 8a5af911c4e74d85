// MiniGameBase imports this namespace but uses none of its types in this version (its fade is
// BRITEVEX.Machines.MiniGames.Infra.MinigameFadeElement over Infrastructure.Interface.IFadeElement); declared for the using directive.
namespace MinigameEngine.Core.FadeSystem
{
}
