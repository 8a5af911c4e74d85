/*
 * Topic and event name on which a command publishes its completion. The proxy builds it from the
 * call's topic and the binding's response event.
 */
namespace EventBus.Extensions.Commands
{
    public class ResponseWithTopic
    {
        public ResponseWithTopic(string topicResponseName, string responseEventName)
        {
            TopicResponseName = topicResponseName;
            ResponseEventName = responseEventName;
        }

        public string TopicResponseName { get; }
        public string ResponseEventName { get; }
    }
}
