// Sources/MiniGames/MiniGame46.cs imports this namespace but uses none of its types; declared for the using directive.
namespace MinigameEngine.Infrastructure.Messaging.Feature
{
}
