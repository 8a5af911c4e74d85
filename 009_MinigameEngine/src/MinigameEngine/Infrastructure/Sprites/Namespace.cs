namespace MinigameEngine.Infrastructure.Sprites
{
}
