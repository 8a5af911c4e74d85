namespace NewMinigameEngine.Scenes
{
}
