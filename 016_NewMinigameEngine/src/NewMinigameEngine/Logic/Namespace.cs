namespace NewMinigameEngine.Logic
{
}
