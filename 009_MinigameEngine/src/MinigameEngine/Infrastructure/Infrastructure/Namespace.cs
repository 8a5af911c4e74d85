namespace MinigameEngine.Infrastructure.Infrastructure
{
}
