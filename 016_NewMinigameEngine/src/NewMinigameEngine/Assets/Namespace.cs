namespace NewMinigameEngine.Assets
{
}
