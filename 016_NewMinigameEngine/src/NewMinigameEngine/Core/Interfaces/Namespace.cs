namespace NewMinigameEngine.Core.Interfaces
{
}
