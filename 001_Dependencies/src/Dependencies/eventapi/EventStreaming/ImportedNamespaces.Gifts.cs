// 022's CollectAllPopup imports this namespace of another version of the event streaming client but uses none of its types;
// declared for its using directive.
namespace EventStreaming.Events.Client
{
}
