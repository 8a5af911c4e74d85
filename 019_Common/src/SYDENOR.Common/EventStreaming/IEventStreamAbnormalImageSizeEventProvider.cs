/*
 * Builds an event reporting an image's height, width and URL, all passed as strings.
 */
namespace SYDENOR.Common.EventStreaming
{
    public interface IEventStreamAbnormalImageSizeEventProvider
    {
        EventStreamEvent CreateAbnormalImageSizeEvent(string height, string width, string url);
    }
}
