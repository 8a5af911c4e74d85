namespace MinigameEngine.Infrastructure.Helpers
{
}
