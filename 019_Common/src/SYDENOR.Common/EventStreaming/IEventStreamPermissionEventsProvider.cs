using EventStreaming;

namespace SYDENOR.Common.EventStreaming
{
    // The analytics events of a social network's permission request: shown, approved, declined (the permissions asked, and
    // where the request came from).
    public interface IEventStreamPermissionEventsProvider
    {
        EventStreamEvent CreatePermissionRequestShowEvent(string permissions, string source);

        EventStreamEvent CreatePermissionRequestApproveEvent(string permissions, string source);

        EventStreamEvent CreatePermissionRequestDeclineEvent(string permissions, string source);
    }
}
