namespace MinigameEngine.Infrastructure.Messaging.Feature
{
}
