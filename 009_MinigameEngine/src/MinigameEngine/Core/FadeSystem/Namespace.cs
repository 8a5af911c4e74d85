namespace MinigameEngine.Core.FadeSystem
{
}
