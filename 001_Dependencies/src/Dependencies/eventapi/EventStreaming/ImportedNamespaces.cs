// MiniGame32 imports this namespace of another version of the event streaming client but uses none of its types;
// declared for its using directive.
namespace EventStreaming.ClientRxStuff
{
}

// 022's AppsFlyerBase imports this namespace (another version's event names) but uses none of its types.
namespace EventStreaming.Evts
{
}

// 022's HandleDeeplinkOnFirstLoginController imports this namespace (another version's Unity client) but uses none of its types.
namespace EventStreaming.Unity
{
}
