namespace EventStreaming.Events.Client
{
}
