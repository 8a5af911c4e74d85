namespace NewMinigameEngine.Models
{
}
