namespace NewMinigameEngine.GameSurface
{
}
