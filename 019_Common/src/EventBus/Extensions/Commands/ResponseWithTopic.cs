namespace EventBus.Extensions.Commands
{
    /// <summary>Where a command publishes its result when it completes.</summary>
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
