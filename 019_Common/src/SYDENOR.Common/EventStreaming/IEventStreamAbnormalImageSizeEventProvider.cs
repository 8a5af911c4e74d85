using EventStreaming;

namespace SYDENOR.Common.EventStreaming
{
    // The analytics event of a downloaded image far larger than the screen needs (its height, width and address).
    public interface IEventStreamAbnormalImageSizeEventProvider
    {
        EventStreamEvent CreateAbnormalImageSizeEvent(string height, string width, string url);
    }
}
