/*
 * Empty payload type, sent by PublishSimple and PublishSimpleRequestSafe when an event carries no
 * data.
 */
namespace EventBus.Events.Data
{
    public class SimpleData
    {
    }
}
