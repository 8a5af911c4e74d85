namespace EventStreaming.ClientRxStuff
{
}

namespace EventStreaming.Evts
{
}

namespace EventStreaming.Unity
{
}
