namespace MinigameEngine.Infrastructure.Extensions.MiniGameExtenstions
{
}
