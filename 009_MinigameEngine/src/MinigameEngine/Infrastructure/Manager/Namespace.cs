namespace MinigameEngine.Infrastructure.Manager
{
}
