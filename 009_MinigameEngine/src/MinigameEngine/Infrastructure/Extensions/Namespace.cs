namespace MinigameEngine.Infrastructure.Extensions
{
}
