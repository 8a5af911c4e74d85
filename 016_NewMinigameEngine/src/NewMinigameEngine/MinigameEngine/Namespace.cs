namespace NewMinigameEngine.MinigameEngine
{
}
